using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SplashPage : global::Xamarin.Forms.ContentPage {
        /// <summary>
        /// Hides the navigation bar so the animation fills the screen while the page is shown
        /// inside a NavigationPage.
        /// </summary>
        public SplashPage() {
            this.InitializeComponent();
            global::Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
        }
        
        private void SplashView_OnFinish(object sender, System.EventArgs e) {
            // Replacing MainPage drops the splash page.
            Xamarin.Forms.Application.Current.MainPage = new Vievs.LoginPage();
        }
    }
}
