/*
 * Shows the logged-in member's firm name, Kus value and ToplamP total from the static LoginUsers
 * fields. It then loads that member's rows from the urunler table and shows four of its columns as
 * white labels in four grids. The hardware back button is swallowed so the page cannot be left
 * that way.
 */
using System.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MySql.Data.MySqlClient;

namespace MELNELIN.Vievs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ToplamPuanPage : ContentPage
    {
        public ToplamPuanPage()
        {
            InitializeComponent();
            bayi_adi.Text = LoginUsers.Firma;
            küs.Text = LoginUsers.Kus.ToString();
            tp.Text = LoginUsers.ToplamP.ToString();
            Connection();
        }

        /// <summary>
        /// Called from the constructor without being awaited. Open and Fill are synchronous, so the
        /// query runs while the page is being built; only the error alert is awaited.
        /// </summary>
        protected async void Connection()
        {
            // The created object is not kept; constructing it is its only effect.
            new I18N.West.CP1250();
            MySqlConnection sqlconn = null;
            try
            {
                sqlconn = new MySqlConnection(App.ConnectionString);
                sqlconn.Open();

                MySqlCommand comm = sqlconn.CreateCommand();//veri tabanı ile ilişki kurmak için gereklidir.
                comm.CommandText = "SELECT * FROM urunler WHERE uyeid=@uyeid";
                // The member id is bound as a parameter rather than written into the SQL text.
                comm.Parameters.AddWithValue("@uyeid", LoginUsers.Id);
                MySqlDataAdapter da = new MySqlDataAdapter();
                da.SelectCommand = comm;
                DataTable dt = new DataTable("urunler");
                da.Fill(dt);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        innerG.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                        // Each label goes in the grid column whose index equals its source column
                        // (3, 4, 6, 7), on grid row i.
                        innerG.Children.Add(new Label() { Text = dt.Rows[i][3].ToString(), TextColor = Color.White }, 3, i);
                        innerG2.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                        innerG2.Children.Add(new Label() { Text = dt.Rows[i][4].ToString(), TextColor = Color.White }, 4, i);
                        innerG3.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                        innerG3.Children.Add(new Label() { Text = dt.Rows[i][6].ToString(), TextColor = Color.White }, 6, i);
                        innerG4.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
                        innerG4.Children.Add(new Label() { Text = dt.Rows[i][7].ToString(), TextColor = Color.White }, 7, i);
                    }
                }
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                await DisplayAlert("uyarı!", ex.Message, "tamam");
            }
            finally
            {
                // Runs after a successful fill and also after the error alert.
                sqlconn.Close();
            }
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so it does not leave the page.
            return true;
        }
    }
}
