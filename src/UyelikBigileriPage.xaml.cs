/*
 * Shows the logged-in member's stored details in editable fields and, after the user confirms,
 * writes them back to the uyeler row whose id matches LoginUsers.Id. The static LoginUsers values
 * fill the fields when the page is built. They are overwritten with the field text only after the
 * update runs, so other pages reading LoginUsers see the new values. Once the update succeeds, the
 * app's main page is replaced with a new MasterPage. Database errors are shown in an alert.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MySql.Data.MySqlClient;
using I18N.West;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UyelikBigileriPage : ContentPage
    {
        public UyelikBigileriPage()
        {
            // InitializeComponent must run before the assignments below, because it creates the
            // named controls they write to.
            InitializeComponent();
            ka.Text = LoginUsers.KullaniciAdi;
            ep.Text = LoginUsers.Eposta;
            sf.Text = LoginUsers.Sifre;
            ads.Text = LoginUsers.Adres;
            ad.Text = LoginUsers.Ad;
            soyad.Text = LoginUsers.Soyad;
            ct.Text = LoginUsers.Cep;
            it.Text =LoginUsers.Is;
            city.Text = LoginUsers.Sehir;
            firma.Text = LoginUsers.Firma;
        }
        protected async void Button_Clicked_Add(object sender, EventArgs e)
        {
            new CP1250();
            MySqlConnection sqlconn = null;
            try
            {
                sqlconn = new MySqlConnection(App.ConnectionString);
                //Open Connection    
                sqlconn.Open();
                //Prepare Update Statement    
                MySqlCommand command = sqlconn.CreateCommand();
                // Field text is bound through parameters, not joined into the SQL, so it is sent
                // as data; the WHERE on @id limits the change to the logged-in member's row.
                command.CommandText = "UPDATE uyeler SET kullaniciAdi=@kullaniciAdi, eposta=@eposta, sifre=@sifre, isim=@isim, soyisim=@soyisim, " +
                    "firma=@firma, sehir=@sehir, cepTelefon=@cepTelefon, isTelefon=@isTelefon, adres=@adres WHERE id=@id";
                command.Parameters.AddWithValue("@kullaniciAdi", ka.Text);
                command.Parameters.AddWithValue("@eposta", ep.Text);
                command.Parameters.AddWithValue("@sifre", sf.Text);
                command.Parameters.AddWithValue("@isim", ad.Text);
                command.Parameters.AddWithValue("@soyisim", soyad.Text);
                command.Parameters.AddWithValue("@firma", firma.Text);
                command.Parameters.AddWithValue("@sehir", city.Text);
                command.Parameters.AddWithValue("@cepTelefon", ct.Text);
                command.Parameters.AddWithValue("@isTelefon", it.Text);
                command.Parameters.AddWithValue("@adres", ads.Text);
                command.Parameters.AddWithValue("@id", LoginUsers.Id);
                // The command is fully built before the prompt; if the user picks İPTAL, nothing
                // is executed and the connection is closed in finally.
                var answer = await DisplayAlert("Uyarı!", "Bilgilerinizi Güncellemek İstiyor musunuz?", "TAMAM","İPTAL");
                if (answer == true)
                {
                    command.ExecuteNonQuery();
                    await DisplayAlert("TEBRİKLER", "Bilgileriniz Güncellendi", "TAMAM");
                    // LoginUsers is updated only after ExecuteNonQuery returns, so an update that
                    // throws MySqlException leaves the in-memory values unchanged.
                    LoginUsers.KullaniciAdi = ka.Text;
                    LoginUsers.Eposta = ep.Text;
                    LoginUsers.Sifre = sf.Text;
                    LoginUsers.Ad = ad.Text;
                    LoginUsers.Soyad = soyad.Text;
                    LoginUsers.Firma = firma.Text;
                    LoginUsers.Sehir = city.Text;
                    LoginUsers.Cep = ct.Text;
                    LoginUsers.Is = it.Text;
                    LoginUsers.Adres = ads.Text;
                    // Replacing MainPage starts the app again from a fresh MasterPage.
                    Application.Current.MainPage = new MasterPage();
                    MasterPage masterPage = new MasterPage();
                    await Navigation.PopToRootAsync();
                    NavigationPage.SetHasBackButton(masterPage, false);
                }
            }
            catch (MySqlException se)
            {
                // Only MySqlException is caught, and its message is shown as it is.
                await DisplayAlert("uyarı!", se.Message, "tamam");
            }
            finally
            {
                sqlconn.Close();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so this page can only be left
            // through the app's own navigation.
            return true;
        }
    }
}
