/*
 * Shows a splash page without a navigation bar, then makes a new LoginPage the app's main page
 * when its finish handler runs.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashPage : ContentPage {
        public SplashPage() {
            this.InitializeComponent();
            // This only takes effect while the page sits inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }
        
        private void SplashView_OnFinish(object sender, System.EventArgs e) {
            // Replacing MainPage drops the splash page.
            Application.Current.MainPage = new LoginPage();
        }
    }
}
