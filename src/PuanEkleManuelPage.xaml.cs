/*
 * Looks up a product by the number typed into entry_urunno in the MySQL urunler table, matching
 * only rows whose onay column equals the page's onay field. On a match, the first row's values are
 * copied into static LoginUsers fields and PuanGoruntulemePage is pushed. Otherwise an alert is
 * shown and the entry is cleared. Cancel returns to the navigation root.
 */
using I18N.West;
using MySql.Data.MySqlClient;
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PuanEkleManuelPage : ContentPage
    {

        public int onay = 1;

        public PuanEkleManuelPage()
        {
            InitializeComponent();
            bayi_adi.Text = LoginUsers.Firma;
        }
        protected void Control(object sender, EventArgs e)
        {
            // The spinner is started here and stopped in the finally block, so it also stops after
            // a MySqlException.
            ai.IsRunning = true;
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () => {

                new CP1250();
                MySqlConnection sqlconn = null;
                try
                {
                    sqlconn = new MySqlConnection(App.ConnectionString);
                    sqlconn.Open();

                    MySqlCommand command = sqlconn.CreateCommand();
                    command.CommandText = "SELECT * FROM  urunler WHERE urunno=@urunno AND onay=@onay";
                    command.Parameters.AddWithValue("@urunno", entry_urunno.Text);
                    command.Parameters.AddWithValue("@onay", onay.ToString());
                    MySqlDataReader Reader;
                    Reader = command.ExecuteReader();


                    if (Reader.HasRows == true)
                    {
                        // Only the first matching row is read, and its columns are stored as
                        // strings in static LoginUsers fields before navigation.
                        Reader.Read();
                        LoginUsers.Onay = Reader["onay"].ToString();
                        LoginUsers.Puan = Reader["puan"].ToString();
                        LoginUsers.Urunadi = Reader["urunadi"].ToString();
                        LoginUsers.Urunno = Reader["urunno"].ToString();
                        LoginUsers.UrunId = Reader["ID"].ToString();
                        LoginUsers.Tarih = Reader["tarih"].ToString();


                        await Navigation.PushAsync(new PuanGoruntulemePage());
                       
                    }
                    else
                    {
                        await DisplayAlert("UYARI!", "Kontrol Başarısız\nBelirtilen Ürün Yok yada Daha Önce Eklenmiş", "TAMAM");
                        // Clears the typed number so the user can enter another one.
                        entry_urunno.Text = "";
                    }
                    Reader.Close();
                }
                catch (MySqlException se)
                {
                    // Only MySqlException is caught here, and its message is shown as is.
                    await DisplayAlert("uyarı!", se.Message, "tamam");
                }
                finally
                {

                    ai.IsRunning = false;

                    sqlconn.Close();
                }
            });

        }
        private void Cancel(object sender, EventArgs e)
        {   
            // Pops every page above the root, not just this one.
            Navigation.PopToRootAsync();
        }
    }
}
