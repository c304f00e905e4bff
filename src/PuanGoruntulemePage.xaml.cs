/*
 * Shows the score, dealer, and scanned product name and number taken from the static LoginUsers
 * values. The Add button asks for confirmation. If LoginUsers.Onay is "1" and the user agrees, it
 * updates the urunler row for LoginUsers.UrunId, setting onay and uyeid, and returns to the root
 * page. Cancel returns to the root page without writing anything.
 */
using System;
using I18N.West;
using MySql.Data.MySqlClient;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PuanGoruntulemePage : ContentPage
    {
        
        private int onay;
        public PuanGoruntulemePage()
        {
            InitializeComponent();
            // The labels are filled once, at construction, so later changes to LoginUsers are not
            // reflected on the page.
            _puan.Text = LoginUsers.Puan;
            bayi_adi.Text = LoginUsers.Firma;
            okunan_urun_adi.Text = LoginUsers.Urunadi;
            okunan_urun_numarasi.Text = LoginUsers.Urunno;
            
        }
        
        protected void Button_Clicked_Add(object sender, EventArgs e)
        {
            ai.IsRunning = true;
            
            
            // The whole body runs on the main thread, including the synchronous Open and
            // ExecuteNonQuery calls.
            Device.BeginInvokeOnMainThread(async () =>
            {
                new CP1250();
                MySqlConnection sqlconn = null;
                try
                {
                    sqlconn = new MySqlConnection(App.ConnectionString);
                    sqlconn.Open();
                    var command = sqlconn.CreateCommand();
                    command.CommandText = "UPDATE urunler SET onay=@onay, uyeid=@uyeid WHERE ID=@id ;";
                    command.Parameters.AddWithValue("@onay", onay.ToString());
                    command.Parameters.AddWithValue("@uyeid", LoginUsers.Id);
                    command.Parameters.AddWithValue("@id", LoginUsers.UrunId);
                    // The question is shown before the Onay check, so it appears even when no
                    // update will follow.
                    bool answer = await DisplayAlert("Uyarı!", "Puanınızı Eklemek İstiyor musunuz?", "TAMAM", "İPTAL");
                    // The update runs only when Onay is "1" and the user confirmed; in every other
                    // case nothing is written.
                    if (LoginUsers.Onay == "1")
                    {
                        if (answer == true)
                        {
                            command.ExecuteNonQuery();
                            await DisplayAlert("TEBRİKLER", "Puanınız Başarı ile Eklendi", "TAMAM");
                            MasterPage masterPage = new MasterPage();                     
                            await Navigation.PopToRootAsync(); NavigationPage.SetHasBackButton(masterPage, false);                        
                        }
                        else
                        {
                            // Returning here still runs the finally block, which stops the
                            // indicator and closes the connection.
                            return;
                        }
                    }

                }
                catch (MySqlException ex)
                {
                    // Only MySqlException is caught and displayed; any other exception leaves the
                    // lambda.
                    await DisplayAlert("uyarı!", ex.Message, "tamam");
                }
                finally { ai.IsRunning = false; sqlconn.Close(); }
               


            });

            
        }
        private void Button_Clicked_Cancel(object sender, EventArgs e)
        {

            // The returned task is not awaited, so this handler finishes before the navigation
            // does.
            Navigation.PopToRootAsync();

        }
    }

}
