/*
 * Loads a remote web page into a WebView that replaces the page's content, and swallows the
 * hardware back button so this page stays on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SistemNasilCalisirPage : ContentPage {

        public SistemNasilCalisirPage() {
            this.InitializeComponent();
            var webView = new WebView();
            webView.Source = "http://helpsite.example/app/sistem-nasil-calisir";
            Content = webView;

        }


        /// <summary>
        /// Returning true marks the press as handled, so the page is never popped.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
