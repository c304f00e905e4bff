/*
 * Shows a dealer panel: the logged-in firm name plus three figures read from MySQL, namely the
 * total member count, the user's product count and the sum of the user's points. The constructor
 * builds the controls, then runs Init and TakeData in that order. Each query opens its own
 * connection, shows a MySqlException message as an alert, and closes the connection in finally.
 * The product count and point total are also written back into LoginUsers.
 */
using System;
using MELNELIN.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MELNELIN.Vievs
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Bayi_Yönetim_Paneli_Page : ContentPage
	{

        public Bayi_Yönetim_Paneli_Page ()
		{
			InitializeComponent ();
            // Init and TakeData write to named controls, so they must run after
            // InitializeComponent creates them.
            Init();
            TakeData();
		}


        void Init()
        {
            bayi_adi.Text = LoginUsers.Firma;
        }

        /// <summary>
        /// The constructor cannot await this, but ExecuteScalar is synchronous, so all three
        /// queries finish before construction returns unless an error alert is awaited.
        /// </summary>
        protected async  void TakeData()
        {
            new I18N.West.CP1250();

            MySql.Data.MySqlClient.MySqlConnection sqlconn = null;
            try
            {

                sqlconn = new MySql.Data.MySqlClient.MySqlConnection(App.ConnectionString);
                Int32 Count = 0;
                sqlconn.Open();
                MySql.Data.MySqlClient.MySqlCommand cmd = sqlconn.CreateCommand();
                // Counts every row in uyeler, not only rows for the logged-in user.
                cmd.CommandText = "SELECT COUNT(*) FROM uyeler";
                Count = System.Convert.ToInt32(cmd.ExecuteScalar());
                kbs.Text = Count.ToString();

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                await DisplayAlert("uyarı!", ex.Message, "tamam");
            }
            finally
            {
                sqlconn.Close();
            }

            try
            {

                sqlconn = new MySql.Data.MySqlClient.MySqlConnection(App.ConnectionString);
                Int32 Count = 0;
                sqlconn.Open();
                MySql.Data.MySqlClient.MySqlCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = "SELECT COUNT(*) FROM urunler WHERE uyeid=@uyeid";
                cmd.Parameters.AddWithValue("@uyeid", LoginUsers.Id);
                Count = System.Convert.ToInt32(cmd.ExecuteScalar());
                küs.Text = Count.ToString();
                // Saving the count in LoginUsers lets other code read it without querying again.
                LoginUsers.Kus = Count;
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                await DisplayAlert("uyarı!", ex.Message, "tamam");
            }
            finally
            {
                sqlconn.Close();
            }

            try
            {

                sqlconn = new MySql.Data.MySqlClient.MySqlConnection(App.ConnectionString);
                Int32 Count = 0;
                sqlconn.Open();
                MySql.Data.MySqlClient.MySqlCommand cmd = sqlconn.CreateCommand();
                cmd.CommandText = "SELECT SUM(puan) FROM urunler WHERE uyeid=@uyeid";
                cmd.Parameters.AddWithValue("@uyeid", LoginUsers.Id);
                object sum = cmd.ExecuteScalar();
                // SUM yields NULL when the user has no rows in urunler, so a user with no products
                // gets 0 instead of a conversion failure.
                Count = (sum == null || sum == DBNull.Value) ? 0 : System.Convert.ToInt32(sum);
                tp.Text = Count.ToString();
                LoginUsers.ToplamP = Count;

            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                await DisplayAlert("uyarı!", ex.Message, "tamam");
            }
            finally
            {
                sqlconn.Close();
            }
        }

        void Button_Clicked(object sender, EventArgs e)
        {
            // PushAsync is not awaited, so the handler returns before navigation completes.
            Navigation.PushAsync(new PuanEkleMainPage());
        }


        protected override bool OnBackButtonPressed()
        {
            // DisplayAlert cannot be awaited in this synchronous override, so the prompt is queued
            // on the main thread.
            Device.BeginInvokeOnMainThread(async () => {
                var answer = await DisplayAlert("Uyarı!", "Çıkmak İstiyor musunuz?", "Evet", "Hayır");
                if (answer)
                {
                    var closer = DependencyService.Get<ICloseApplication>();
                    if (closer != null)
                    {
                        closer.CloseApplication();
                    }
                }
            });
            // Returning true always cancels the default back navigation. Answering "Hayır", or
            // having no ICloseApplication registered, leaves the page open.
            return true;
        }
    }
}
