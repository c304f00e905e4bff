/*
 * Lets the signed-in user confirm adding points. On confirmation it writes the page's onay value
 * and the user's id into the urunler row whose ID is LoginUsers.UrunId, then returns to the root
 * page. The data comes from static LoginUsers values and the public onay field. Cancel returns to
 * the root page without touching the database.
 */
using MySql.Data.MySqlClient;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using I18N.West;
using System;

namespace MELNELIN.Vievs 
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PuanGoruntulemePageQr : ContentPage
    {
        /// <summary>
        /// Sent as text for the onay column, and 0 unless it is set before the button is pressed.
        /// </summary>
        public int onay;
        public PuanGoruntulemePageQr()
        {
            InitializeComponent();
            bayi_adi_qr.Text = LoginUsers.Firma;
        }

        protected void Button_Clicked_Add(object sender, EventArgs e)
        {
            // The spinner starts before the queued work runs and is stopped in the finally block,
            // whatever the outcome.
            ai.IsRunning = true;
            Device.BeginInvokeOnMainThread(async () =>
            {
                
                new CP1250();
                MySqlConnection sqlconn = null;
                try
                {
                    sqlconn = new MySqlConnection(App.ConnectionString);
                    sqlconn.Open();
                    MySqlCommand command = sqlconn.CreateCommand();

                    command.CommandText = "UPDATE urunler " +
                        "SET onay=@onay, uyeid=@uyeid " +
                        "WHERE ID=@urunId ;";
                    command.Parameters.AddWithValue("@onay", this.onay.ToString());
                    command.Parameters.AddWithValue("@uyeid", LoginUsers.Id);
                    command.Parameters.AddWithValue("@urunId", LoginUsers.UrunId);
                    // The prompt is shown before the LoginUsers.Onay check, so when Onay is not
                    // "1" the user still answers it but nothing is written and no message follows.
                    bool result = await DisplayAlert("Uyarı!", "Puanınızı Eklemek İstiyor musunuz?", "TAMAM", "İPTAL");
                    
                    if (LoginUsers.Onay == "1")
                    {
                        if (result)
                        {

                            command.ExecuteNonQuery();
                            await DisplayAlert("TEBRİKLER", "Puanınız Başarı ile Eklendi", "TAMAM");
                            MasterPage masterPage = new MasterPage();
                            await Navigation.PopToRootAsync();
                            NavigationPage.SetHasBackButton(masterPage, false);
                        }
                    }
                }
                catch (MySqlException ex)
                {
                    // Only MySQL errors are caught and shown, and the finally block still runs
                    // afterwards.
                    await DisplayAlert("uyarı!", ex.Message, "tamam");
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
            Navigation.PopToRootAsync();
        }
    }
}
