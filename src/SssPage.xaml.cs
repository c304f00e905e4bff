/*
 * Shows a remote web page as this page's whole content and keeps the hardware back button from
 * leaving it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SssPage : ContentPage {

        public SssPage() {
            this.InitializeComponent();
            var webView = new WebView();
            webView.Source = "http://helpsite.example/app/sikca-sorulan-sorular";
            Content = webView;
        }

        /// <summary>
        /// True tells Xamarin.Forms the press is handled, so no back navigation happens.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
