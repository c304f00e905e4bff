using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using MELNELIN.Host;
using MySql.Data.MySqlClient;
using Xunit;

namespace MELNELIN.Tests
{
    /// <summary>The app started as the host starts it, its main loop on a thread of its own.</summary>
    sealed class Handset : IDisposable
    {
        readonly global::Phone.Screen screen = Program.Start(TextWriter.Null);
        readonly Thread loop;
        Exception crash;

        public Handset()
        {
            loop = new Thread(() =>
            {
                try { screen.Platform.Run(); }
                catch (Exception e) { crash = e; }
            });
            loop.Start();
        }

        public bool Closed => loop.Join(TimeSpan.FromSeconds(10));

        public void WaitFor(string text)
        {
            for (var i = 0; i < 300 && !screen.Text.Contains(text) && crash == null && loop.IsAlive; i++)
                Thread.Sleep(50);
            Assert.Null(crash);
            Assert.True(screen.Text.Contains(text), $"'{text}' not on the screen:\n{screen.Text}");
        }

        /// <summary>Taps the button (or alert button) shown with this text or image.</summary>
        public void Tap(string label)
        {
            WaitFor(label);
            var number = Regex.Match(screen.Text, @"\[(\d+)\] " + Regex.Escape(label) + "(  |$)", RegexOptions.Multiline);
            Assert.True(number.Success, $"no button '{label}':\n{screen.Text}");
            screen.Send(number.Groups[1].Value);
        }

        public void Type(int handle, string text)
        {
            WaitFor($"<e{handle}>");
            screen.Send($"e{handle} {text}");
        }

        public void Send(string line) => screen.Send(line);

        /// <summary>Types the user name and password on the login page and taps Giriş Yap.</summary>
        public void SignIn(string name, string password)
        {
            Type(1, name);
            Type(2, password);
            WaitFor("<e2> " + new string('*', password.Length));
            Tap("Giriş Yap");
        }

        /// <summary>Adds a member of this firm with the password "gizli"; returns the member's id.</summary>
        public static long Member(string firm, out string name)
        {
            name = "bayi" + Guid.NewGuid().ToString("N").Substring(0, 8);
            return Convert.ToInt64(Sql("INSERT INTO uyeler (kullaniciAdi, sifre, firma, isim, soyisim, sehir) " +
                "VALUES (@p0, 'gizli', @p1, 'Ayşe', 'Şahin', 'İzmir'); SELECT LAST_INSERT_ID()", name, firm));
        }

        /// <summary>Adds a product (claimed by uyeid when onay is 0); returns its product number.</summary>
        public static string Product(long? uyeid, int onay, string urunadi, int puan)
        {
            var urunno = Guid.NewGuid().ToString("N").Substring(0, 10);
            Sql("INSERT INTO urunler (uyeid, onay, tarih, urunno, urunadi, puan) VALUES (@p0, @p1, '2026-11-03', @p2, @p3, @p4)",
                uyeid, onay, urunno, urunadi, puan);
            return urunno;
        }

        /// <summary>Starts the app and logs in; the dealer panel is shown.</summary>
        public static Handset LogIn(string name)
        {
            var phone = new Handset();
            phone.SignIn(name, "gizli");
            phone.WaitFor("==== Bayi Yönetim Paneli ====");
            return phone;
        }

        /// <summary>Runs SQL on the app's database with @p0, @p1, ... as parameters; returns the first value it selects.</summary>
        public static object Sql(string sql, params object[] values)
        {
            using (var connection = new MySqlConnection(App.ConnectionString))
            {
                connection.Open();
                var command = new MySqlCommand(sql, connection);
                for (var i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                return command.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            screen.Platform.Quit();
            loop.Join();
        }
    }
}
