/*
 * Sets up a Xamarin.Forms master-detail shell. The constructor builds the XAML UI, fills the
 * bayi_adi label from LoginUsers.Firma and opens Bayi_Yönetim_Paneli_Page. Each menu handler
 * replaces Detail with a new NavigationPage around a fresh page, then closes the menu. Cıkıs asks
 * for confirmation before calling the platform ICloseApplication service.
 */
using MELNELIN.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        public MasterPage()
        {
            // This must run first, because Init reads the XAML-named bayi_adi label, which is null
            // until it does.
            InitializeComponent();
            Init();
            Detail = new NavigationPage(new Bayi_Yönetim_Paneli_Page());
            // Keeps the menu closed at launch, with the same start page that AnaSayfa restores.
            IsPresented = false;
        }

        void Init()
        {
            bayi_adi.Text = LoginUsers.Firma;
        }

        void AnaSayfa(object sender, EventArgs e)
        {
            // The spinner starts now, while the page swap is queued on the main thread; the
            // finally turns it off even if building the page throws.
            ai.IsRunning = true;
            Device.BeginInvokeOnMainThread(() => {
                try
                {
                    Detail = new NavigationPage(new Bayi_Yönetim_Paneli_Page());
                }
                finally
                {
                    ai.IsRunning = false;
                    IsPresented = false;
                }
            
            });
            
        }

        void ToplamPuan(object sender, EventArgs e)
        {
            ai.IsRunning = true;
            Device.BeginInvokeOnMainThread(() => {
                try
                {
                    Detail = new NavigationPage(new ToplamPuanPage());
                }
                finally
                {
                    ai.IsRunning = false;
                }
            });
            // Unlike AnaSayfa, this closes the menu before the queued swap runs.
            IsPresented = false;
        }

        void Hediye(object sender, EventArgs e)
        {
            // A new page and NavigationPage replace the old ones, so the previous navigation stack
            // and page state are dropped.
            Detail = new NavigationPage(new HediyePage());
            IsPresented = false;
        }

        void Uyelik(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new UyelikBigileriPage());
            IsPresented = false;
        }

        void SistemNasıl(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new SistemNasilCalisirPage());
            IsPresented = false;
        }

        void PuanEkle(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new PuanEkleMainPage());
            IsPresented = false;
        }

        void Sss(object sender, EventArgs e)
        {
            Detail = new NavigationPage(new SssPage());
            IsPresented = false;
        }

        void Cıkıs(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => {
                // Awaited inside the queued lambda, so the handler itself returns before the user
                // answers.
                var answer = await DisplayAlert("Uyarı!", "Çıkmak İstiyor musunuz?", "Evet", "Hayır");
                if (answer == true)
                {
                    var closer = DependencyService.Get<ICloseApplication>();
                    // Nothing happens if no platform service is registered for ICloseApplication.
                    closer?.CloseApplication();
                }

            });
            
        }
    }
}
