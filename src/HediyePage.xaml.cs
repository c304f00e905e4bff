/*
 * Shows a full-page web view of a fixed remote address and stops the hardware back button from
 * leaving the page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HediyePage : ContentPage
    {
        public HediyePage()
        {
            InitializeComponent();
            WebView webview = new WebView
            {
                Source = "http://gifts-portal.example/melnelin/hediyeler"
            };
            // Replaces any content the XAML set.
            this.Content = webview;
        }


        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the press as handled, so the page is not popped.
            return true;
        }
    }
}
