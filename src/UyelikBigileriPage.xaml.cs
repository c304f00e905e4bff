using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MySql.Data;
using MySql.Data.MySqlClient;
using I18N.West;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UyelikBigileriPage : ContentPage
    {
        public UyelikBigileriPage()
        {
            InitializeComponent();
            ka.Text = LoginUsers.KullaniciAdi.ToString();
            ep.Text = LoginUsers.Eposta.ToString();
            sf.Text = LoginUsers.Sifre.ToString();
            ads.Text = LoginUsers.Adres.ToString();
            ad.Text = LoginUsers.Ad.ToString();
            soyad.Text = LoginUsers.Soyad.ToString();
            ct.Text = LoginUsers.Cep.ToString();
            it.Text =LoginUsers.Is.ToString();
            city.Text = LoginUsers.Sehir.ToString();
            firma.Text = LoginUsers.Firma.ToString();
        }
        protected async void Button_Clicked_Add(object sender, EventArgs e)
        {
            new CP1250();
            MySqlConnection sqlconn = null;
            try
            {
                string sqlconnstr = string.Format("server=db.example;Port=3308;database=example_melnelin;User Id=<db-user>;Password=<db-password>;charset=utf8");
                sqlconn = new MySqlConnection(sqlconnstr);
                //Open Connection    
                sqlconn.Open();
                //Prepare Update Statement    
                MySqlCommand command = sqlconn.CreateCommand();
                var MyMessage = await DisplayAlert("TEBRİKLER", "Bilgileriniz Güncellendi", "TAMAM","İPTAL");
                if (MyMessage == true)
                {
                    command.ExecuteNonQuery();
                    Application.Current.MainPage = new MasterPage();
                    MasterPage eklePage = new MasterPage();
                    await Navigation.PopToRootAsync();
                    NavigationPage.SetHasBackButton(eklePage, false);
                }
            }
            catch (MySqlException se)
            {
                await DisplayAlert("uyarı!", se.Message, "tamam");
            }
            finally
            {
                sqlconn.Close();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
