using System;
using MELNELIN.Vievs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        /// <summary>
        /// The one connection string every page opens: MELNELIN_DB where it is set.
        /// </summary>
        public static string ConnectionString =>
            Environment.GetEnvironmentVariable("MELNELIN_DB")
            ?? "server=db.example;Port=3308;database=app_db;User Id=DB_USER;Password=DB_PASSWORD;charset=utf8";

        public App()
        {
            InitializeComponent();
            MainPage = new NavigationPage(new SplashPage());
        }
    }
}
