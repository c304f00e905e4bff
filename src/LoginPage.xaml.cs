using System;
using MySql.Data.MySqlClient;
using I18N.West;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();
            // Init runs after InitializeComponent, because the entries exist only once the XAML is
            // loaded.
            Init();
        }
        void Init()
        {

            entry_kullanıcı_adı.Focus();//Fokus uygulama açılınca kullanıcı adı Entry'sine odaklazıyor.|Focus openning the app to focus on the username entry.




            entry_kullanıcı_adı.Completed += ((s, e) =>
            { entry_Şifre.Focus(); });//Kullanıcı adı giriliyorken enter girilirse şifre Entry'sine geçer.| If the user enters the username, enter the password to go to the Entry.
        }
        protected void Connection(object sender, EventArgs e)
        {   
            //Giri Yap button click event| Login buton click event
            ai.IsRunning= true;//Yükleniyor göstergesi çalışır | start the loading indicator
            // The alerts, entry changes and MainPage swap below all run inside this main-thread
            // block.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The instance is discarded; constructing it only makes this code depend on
                // I18N.West.
                new CP1250();
                MySqlConnection sqlconn = null;//Database baglantisi| Database Connection
               try
               {
              
                sqlconn = new MySqlConnection(App.ConnectionString);//Database'e baglanir.| Connects to the database.
                sqlconn.Open();//Database Open

                MySqlCommand cmd = sqlconn.CreateCommand();

                cmd.CommandText = ("SELECT * FROM  uyeler WHERE kullaniciAdi=@kullaniciAdi and sifre=@sifre");//Database de Kullanıcı adı ve Şifre aranır.|Search for a username and password in the database.
                // An empty entry is sent as an empty string rather than null.
                cmd.Parameters.AddWithValue("@kullaniciAdi", entry_kullanıcı_adı.Text ?? "");
                cmd.Parameters.AddWithValue("@sifre", entry_Şifre.Text ?? "");
                MySqlDataReader rd = cmd.ExecuteReader();
                if (rd.HasRows)
                {
                    // Only the first matching row is read; any further rows with the same username
                    // and password are ignored.
                    rd.Read();

                    // A row whose kullaniciAdi is NULL sets nothing, navigates nowhere and shows
                    // no alert, so the login page stays as it is.
                    if (rd["kullaniciAdi"] != DBNull.Value)
                    {
                        LoginUsers.KullaniciAdi = rd["kullaniciAdi"].ToString();
                        LoginUsers.Id = rd["id"].ToString();
                        LoginUsers.Firma = rd["firma"].ToString();
                        LoginUsers.Ad = rd["isim"].ToString();//KullaniciAdlarıyla ilgili LoginUsers Calasine degerleri atiyoruz.| KullaniciAdlar giving values to the LoginUsers Class associated with the usernames.
                        LoginUsers.Soyad = rd["soyisim"].ToString();
                        LoginUsers.Sehir = rd["sehir"].ToString();
                        LoginUsers.Cep = rd["cepTelefon"].ToString();
                        LoginUsers.Is = rd["isTelefon"].ToString();
                        LoginUsers.Sifre = rd["sifre"].ToString();
                        LoginUsers.Eposta = rd["eposta"].ToString();
                        LoginUsers.Adres = rd["adres"].ToString();

                            Xamarin.Forms.Application.Current.MainPage = new MasterPage();//MasterPage'e geçeriz.| will transition to MasterPage.

                    }
                }
                else
                {
                    await DisplayAlert("UYARI!", "Oturum Açma Başarısız\nKullanıcı Adı veya Şifre Eksik yada Yanlış", "TAMAM");
                    entry_kullanıcı_adı.Text = "";
                    entry_Şifre.Text = "";//Hatalı Kullanıcı adı ve Şifre girildiginde alanlar temizlenir.| Clears the fields when a wrong username and password is entered.


                }

                rd.Close();//Reader Kapandi| Reader closed

            }
            catch (MySqlException mysqlException)
            {
                 // The entries keep what was typed after a database error.
                 await DisplayAlert("uyarı!", mysqlException.Message, "tamam");
            }
            finally
            {
                        // The indicator stops after success, a failed match or a database error
                        // alike.
                        ai.IsRunning = false;
                sqlconn.Close();
            }
            });
        }
    }
    /// <summary>
    /// These values are static, so they last for the app's lifetime; members not set at login
    /// (Onay, Puan, Kus and the rest) keep whatever they held before.
    /// </summary>
    public static class LoginUsers
    {
        public static string KullaniciAdi { get; set; }
        public static string Sifre { get; set; }
        public static string Id { get; set; }
        public static string Firma { get; set; }
        public static string Onay { get; set; }
        public static string Puan { get; set; }
        public static string Urunadi { get; set; }
        public static string Urunno { get; set; }
        public static string UrunId { get; set; }
        public static string Tarih { get; set; }
        public static string Eposta { get; set; }
        public static string Adres { get; set; }
        public static string Ad { get; set; }
        public static string Soyad { get; set; }
        public static string Sehir { get; set; }
        public static string Cep { get; set; }
        public static string Is { get; set; }
        public static int Kus { get; set; }
        public static int ToplamP { get; set; }
    }
}
