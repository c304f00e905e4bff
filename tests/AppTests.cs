/*
 * Drives the whole app end to end through Handset. Each test seeds rows in the shared MySQL
 * database with Handset.Member and Handset.Product, starts the app, then taps, types and sends
 * keys while waiting for text on the printed screen. Results are checked both against Screen.Text
 * through WaitFor and against the database through Handset.Sql. Every test reads and writes the
 * same database and environment variables, so the assembly attribute turns off parallel runs. The
 * member count and the MELNELIN_DB and MELNELIN_CAMERA changes rely on that.
 */
using System;
using System.IO;
using Xunit;
using ZXing;
using ZXing.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MELNELIN.Tests
{
    public class AppTests
    {
        /// <summary>
        /// Header that Screen prints for a ContentPage as ==== Title ====; WaitFor matches it
        /// anywhere in the screen text.
        /// </summary>
        const string Panel = "==== Bayi Yönetim Paneli ====";

        /// <summary>On the product's Puan Durumu page: adds its points, back to the panel, the product is this member's.</summary>
        static void AddPoints(Handset phone, long id, string urunno)
        {
            // Callers arrive with an unclaimed product (null uyeid, onay 1). After the two alerts,
            // the row must read onay 0 with this member's id, for example "0 42" for id 42.
            phone.Tap("puanimiekle.png");
            phone.Tap("TAMAM");
            phone.WaitFor("!!!! TEBRİKLER Puanınız Başarı ile Eklendi");
            phone.Tap("TAMAM");
            phone.WaitFor(Panel);
            Assert.Equal($"0 {id}", Handset.Sql("SELECT CONCAT(onay, ' ', uyeid) FROM urunler WHERE urunno=@p0", urunno));
        }

        [Fact]
        public void StartShowsTheLoginPageAfterTheAnimation()
        {
            using (var phone = new Handset())
            {
                // Empty entries print their placeholder in parentheses, so this text means both
                // login fields are blank. WaitFor polls for up to 15 s (300 × 50 ms), and the
                // splash must end within that time.
                phone.WaitFor("<e1> (Kullanıcı Adı)\n<e2> (Şifre)\n[1] Giriş Yap");
            }
        }

        [Fact]
        public void LoginShowsThePanelOfThatDealer()
        {
            var id = Handset.Member("Şahin Ticaret", out var name);
            Handset.Product(id, 0, "Kombi", 10);
            Handset.Product(id, 0, "Radyatör", 5);
            Handset.Product(null, 1, "Termostat", 7);
            // Counted before login so the panel's member total can be matched; the count holds
            // only while no other test adds members at the same time.
            var dealers = Handset.Sql("SELECT COUNT(*) FROM uyeler");
            using (var phone = Handset.LogIn(name))
            {
                // The expected 15 is 10 + 5 from this member's two onay 0 rows, and 2 is their
                // count; the Termostat row has no member and is left out.
                phone.WaitFor($"{Panel}\nŞahin Ticaret\n[1] puanekle.png\n15\n{dealers}\n2\n");
            }
        }

        [Fact]
        public void WrongOrEmptyLoginAlertsAndClearsTheFields()
        {
            using (var phone = new Handset())
            {
                phone.SignIn("nobody", "wrong");
                phone.WaitFor("!!!! UYARI! Oturum Açma Başarısız");
                phone.Tap("TAMAM");
                // The placeholders show again, so both fields were emptied. The next tap therefore
                // sends empty credentials, which must give the same alert.
                phone.WaitFor("<e1> (Kullanıcı Adı)\n<e2> (Şifre)");
                phone.Tap("Giriş Yap");
                phone.WaitFor("!!!! UYARI! Oturum Açma Başarısız");
            }
        }

        [Fact]
        public void LoginWithoutTheDatabaseAlertsItsError()
        {
            var setting = Environment.GetEnvironmentVariable("MELNELIN_DB");
            // Needs MELNELIN_DB to be set and to contain Port=3308. With port 1 the login's
            // connect is expected to fail, and the MySQL error text then shows in the alert.
            Environment.SetEnvironmentVariable("MELNELIN_DB", setting.Replace("Port=3308", "Port=1"));
            try
            {
                using (var phone = new Handset())
                {
                    phone.Tap("Giriş Yap");
                    phone.WaitFor("!!!! uyarı! Unable to connect");
                }
            }
            finally
            {
                // Restored in finally, since App.ConnectionString reads the variable on each use
                // and later tests would otherwise connect to port 1.
                Environment.SetEnvironmentVariable("MELNELIN_DB", setting);
            }
        }

        [Fact]
        public void ProductNumberAddsItsPointsOnce()
        {
            var id = Handset.Member("Yıldız Yapı", out var name);
            var urunno = Handset.Product(null, 1, "Kombi", 50);
            using (var phone = Handset.LogIn(name))
            {
                phone.Tap("puanekle.png");
                phone.Tap("numara.png");
                phone.Type(1, urunno);
                phone.Tap("kontrol.png");
                phone.WaitFor($"Yıldız Yapı\n50\nÜrün adı:\nKombi\nÜrün Numarası:\n{urunno}\n");
                AddPoints(phone, id, urunno);

                // The same number must now be refused: AddPoints left its row at onay 0, and the
                // placeholder shown after the alert means the entry was cleared.
                phone.Tap("puanekle.png");
                phone.Tap("numara.png");
                phone.Type(1, urunno);
                phone.Tap("kontrol.png");
                phone.WaitFor("!!!! UYARI! Kontrol Başarısız");
                phone.Tap("TAMAM");
                phone.WaitFor("<e1> (örnek=00016756)");
                phone.Tap("iptal.png");
                phone.WaitFor(Panel);
            }
        }

        [Fact]
        public void QrCodeAddsItsPoints()
        {
            var id = Handset.Member("Deniz Isı", out var name);
            var urunno = Handset.Product(null, 1, "Radyatör", 20);
            // The product number is written as a 200 × 200 QR image. The camera stub reads this
            // file as every frame, so the scanner finds the number once its page is shown.
            var image = Path.Combine(Path.GetTempPath(), urunno + ".png");
            var writer = new BarcodeWriter { Format = BarcodeFormat.QR_CODE, Options = new EncodingOptions { Width = 200, Height = 200 } };
            using (var code = writer.Write(urunno))
                code.Save(image);
            Environment.SetEnvironmentVariable("MELNELIN_CAMERA", image);
            try
            {
                using (var phone = Handset.LogIn(name))
                {
                    phone.Tap("puanekle.png");
                    phone.Tap("qr.png");
                    phone.Tap("DEVAM ET");
                    phone.WaitFor($"Deniz Isı\n20\nÜrün adı:\nRadyatör\nÜrün Numarası:\n{urunno}\n");
                    AddPoints(phone, id, urunno);
                }
            }
            finally
            {
                // Cleared so that later scanner pages get no frame; the image file is then
                // removed.
                Environment.SetEnvironmentVariable("MELNELIN_CAMERA", null);
                File.Delete(image);
            }
        }

        [Fact]
        public void HistoryListsTheDealersProducts()
        {
            var id = Handset.Member("Kaya Elektrik", out var name);
            var kombi = Handset.Product(id, 0, "Kombi", 50);
            var radyator = Handset.Product(id, 0, "Radyatör", 20);
            using (var phone = Handset.LogIn(name))
            {
                phone.Send("menu");
                phone.Tap("total_p.png");
                phone.WaitFor("==== Hareketler Dökümü ====\nKaya Elektrik\n2\n70\nTarih\nÜrün No\nÜrün Adı\nPuan\n");
                // Product inserts every row with tarih 2026-11-03, and the page is expected to
                // print it as DateTime.ToString() does in the current culture. The cells then
                // follow column by column.
                var date = new DateTime(2026, 11, 3).ToString();
                phone.WaitFor($"Puan\n{date}\n{date}\n{kombi}\n{radyator}\nKombi\nRadyatör\n50\n20\n");
            }
        }

        [Fact]
        public void MenuOpensEachPageAndTheWebPagesKeepTheBackButton()
        {
            Handset.Member("Ay Tesisat", out var name);
            using (var phone = Handset.LogIn(name))
            {
                foreach (var page in new[]
                {
                    ("hediye.png", "http://gifts-portal.example/melnelin/hediyeler"),
                    ("sistemnasil.png", "http://helpsite.example/app/sistem-nasil-calisir"),
                    ("sss.png", "http://helpsite.example/app/sikca-sorulan-sorular"),
                })
                {
                    phone.Send("menu");
                    phone.Tap(page.Item1);
                    phone.WaitFor("WebView " + page.Item2);
                    // The web page must take the back key itself. If it didn't, Screen would quit
                    // the main loop and the next WaitFor would fail.
                    phone.Send("back");
                }
                phone.Send("menu");
                phone.Tap("p_add.png");
                phone.WaitFor("==== Puan Ekleme Paneli ====");
                phone.Send("menu");
                phone.Tap("main.png");
                phone.WaitFor(Panel);
            }
        }

        [Fact]
        public void ExitAsksAndClosesOnlyOnEvet()
        {
            Handset.Member("Gül Yapı", out var name);
            using (var phone = Handset.LogIn(name))
            {
                phone.Send("back");
                phone.WaitFor("Çıkmak İstiyor musunuz?");
                phone.Tap("Hayır");
                phone.Send("menu");
                phone.Tap("exit.png");
                phone.Tap("Evet");
                // Closed waits up to 10 s for the main loop thread to end, which happens once
                // Platform.Run has returned, as it does after Platform.Quit.
                Assert.True(phone.Closed);
            }
        }

        [Fact]
        public void MembershipUpdateSavesOnTamamOnly()
        {
            var id = Handset.Member("Eski Firma", out var name);
            using (var phone = Handset.LogIn(name))
            {
                phone.Send("menu");
                phone.Tap("uyebilgi.png");
                // Entry handles count in screen order; on this form e6 holds the firm and e7 the
                // city, as the database checks below show.
                phone.Type(6, "Yeni Firma");
                phone.Type(7, "Ankara");
                phone.WaitFor("<e7> Ankara");
                phone.Tap("GÜNCELLE");
                phone.Tap("İPTAL");
                // Waiting for the menu's exit.png makes sure the cancel has been handled before
                // the database is read.
                phone.Send("menu");
                phone.WaitFor("exit.png");
                Assert.Equal("Eski Firma İzmir", Handset.Sql("SELECT CONCAT(firma, ' ', sehir) FROM uyeler WHERE id=@p0", id));

                phone.Tap("GÜNCELLE");
                phone.Tap("TAMAM");
                phone.WaitFor("!!!! TEBRİKLER Bilgileriniz Güncellendi");
                phone.Tap("TAMAM");
                phone.WaitFor($"{Panel}\nYeni Firma\n");
                Assert.Equal("Yeni Firma Ankara", Handset.Sql("SELECT CONCAT(firma, ' ', sehir) FROM uyeler WHERE id=@p0", id));
                phone.Send("menu");
                phone.WaitFor("==== menü ====\nYeni Firma\n");
            }
        }
    }
}
