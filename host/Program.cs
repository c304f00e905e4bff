using System;
using System.IO;
using System.Text;
using System.Threading;
using MELNELIN.Services;
using Phone;
using Xamarin.Forms;

namespace MELNELIN.Host
{
    /// <summary>
    /// The app's platform project for this machine: it starts the app on the phone stand-in, whose
    /// screen is text on the console.
    /// </summary>
    public class Program : ICloseApplication
    {
        readonly Platform platform;

        Program(Platform platform)
        {
            this.platform = platform;
        }

        public void CloseApplication() => platform.Quit();

        /// <summary>Sets up the phone and queues the app's start on its main loop; Platform.Run runs it.</summary>
        public static Screen Start(TextWriter output)
        {
            var platform = new Platform();
            DependencyService.RegisterSingleton<ICloseApplication>(new Program(platform));
            var screen = new Screen(platform, output);
            platform.Post(() => new App());
            return screen;
        }

        static void Main()
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            var screen = Start(Console.Out);
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    screen.Send(line);
                screen.Platform.Quit();
            }) { IsBackground = true }.Start();
            screen.Platform.Run();
        }
    }
}
