/*
 * Lets the user add points either through a manual-entry page or by scanning a QR code. The scan
 * path opens a ZXing scanner. On a result it stops scanning, pops the scanner and asks the user to
 * continue. It then looks up the scanned code in the urunler table, filtered by onay. A match
 * fills the shared LoginUsers fields and the labels of a result page built for this scan, then
 * pushes that page. No match, or a MySQL error, shows an alert instead.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;
using MySql.Data.MySqlClient;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PuanEkleMainPage : ContentPage
    {
        ZXingScannerPage scanPage;
        /// <summary>
        /// Sent to the query as a string, so with the default 1 only rows whose onay column matches
        /// "1" are found; other rows end in the no-product alert.
        /// </summary>
        public int onay=1;
        public string info;
        PuanGoruntulemePageQr goruntulemePage;
        public PuanEkleMainPage()
        {
            InitializeComponent();
        }
        private void Numara(object sender, EventArgs e)
        {
            Navigation.PushAsync(new PuanEkleManuelPage());
        }
        protected async void Qrcode(object sender,EventArgs e)
        {
             scanPage = new ZXingScannerPage();
             // Scanner and result page are rebuilt on every tap, so the labels looked up below
             // belong to the page that will be shown for this scan.
             goruntulemePage = new PuanGoruntulemePageQr();

             Label urunadi = goruntulemePage.FindByName<Label>("okunan_urun_adi_qr");
             Label puan = goruntulemePage.FindByName<Label>("_puan_qr");
           
            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                // Stops further results from firing the handler again while the first one is being
                // handled.
                scanPage.IsScanning = false;

                // Navigation and alerts run on the main thread, so the result is handled there.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    Label numara = goruntulemePage.FindByName<Label>("okunan_urun_numarasi_qr");
                    numara.Text = result.Text;
                    if (await DisplayAlert("",  "Tarama Başarılı", "DEVAM ET", "İPTAL"))
                    {
                        new I18N.West.CP1250();
                        MySqlConnection sqlconn = null;
                        try
                        {

                            sqlconn = new MySqlConnection(App.ConnectionString);
                            sqlconn.Open();

                            MySqlCommand sqlcomm = sqlconn.CreateCommand();
                            sqlcomm.CommandText = ("SELECT * FROM  urunler WHERE urunno=@urunno AND onay=@onay");
                            sqlcomm.Parameters.AddWithValue("@urunno", result.Text);
                            sqlcomm.Parameters.AddWithValue("@onay", onay.ToString());
                            MySqlDataReader reader = sqlcomm.ExecuteReader();
                            if (reader.HasRows)
                            {
                                // Only the first matching row is read.
                                reader.Read();
                                LoginUsers.Onay = reader["onay"].ToString();
                                LoginUsers.Puan = reader["puan"].ToString();
                                LoginUsers.Urunadi = reader["urunadi"].ToString();
                                LoginUsers.Urunno = reader["urunno"].ToString();
                                LoginUsers.UrunId = reader["ID"].ToString();
                                urunadi.Text = LoginUsers.Urunadi;
                                puan.Text = LoginUsers.Puan;
                                await Navigation.PushAsync(goruntulemePage);
                            }
                            else
                            {
                               await DisplayAlert("UYARI!", "Kontrol Başarısız\nBelirtilen Ürün Yok yada Daha Önce Eklenmiş", "TAMAM");
                            }
                            // The reader is closed before the connection is closed in finally.
                            reader.Close();
                        }

                        catch (MySqlException ex)
                        {
                            await DisplayAlert("uyarı!", ex.Message, "tamam");
                        }
                        finally
                        {
                            sqlconn.Close();
                        }
                    }
                });
            };
        }
    }
}
