using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class SssPage : global::Xamarin.Forms.ContentPage {

        public SssPage() {
            this.InitializeComponent();
            var webView = new WebView();
            webView.Source = "http://helpsite.example/app/sikca-sorulan-sorular";
            // Overwrites the XAML StackLayout, so it must follow InitializeComponent.
            Content = webView;
        }

        /// <summary>
        /// True consumes the back press, leaving this page open.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
