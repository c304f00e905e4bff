// Stand-in for the phone that hosts the app (Android or iOS can't run here): the platform services
// Xamarin.Forms needs, and one main loop on which BeginInvokeOnMainThread, timer callbacks and
// await continuations run. Nothing is drawn or measured; Screen shows the pages as text.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public class Platform : SynchronizationContext, IPlatformServices, ISystemResourcesProvider
    {
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        readonly HashSet<Timer> timers = new HashSet<Timer>();
        Thread thread;
        volatile bool quit;

        /// <summary>Raised on the main loop each time it has nothing left to do.</summary>
        public event Action Idle;

        public Platform()
        {
            Device.PlatformServices = this;
            Device.Info = new PhoneInfo { CurrentOrientation = DeviceOrientation.Portrait };
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(this);
        }

        public void Run()
        {
            thread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            try
            {
                while (!quit)
                {
                    if (!queue.TryTake(out var action))
                    {
                        Idle?.Invoke();
                        action = queue.Take();
                    }
                    action();
                }
            }
            finally
            {
                quit = true;
                lock (timers)
                    foreach (var timer in timers)
                        timer.Dispose();
            }
        }

        public void Quit()
        {
            quit = true;
            Post(() => { });
        }

        public void Post(Action action) => queue.Add(action);

        public override void Post(SendOrPostCallback callback, object state) => Post(() => callback(state));

        public bool IsInvokeRequired => Thread.CurrentThread != thread;

        public void BeginInvokeOnMainThread(Action action) => Post(action);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                if (!quit && callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    lock (timers)
                        timers.Remove(timer);
            }));
            lock (timers)
                timers.Add(timer);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker() => new LoopTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: case NamedSize.Body: return 16;
                case NamedSize.Large: case NamedSize.Header: return 20;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// Device.RuntimePlatform is "Phone", which equals neither Device.Android nor Device.iOS,
        /// so app code that switches on those constants takes neither of those branches here.
        /// </summary>
        public string RuntimePlatform => "Phone";

        /// <summary>
        /// Every view measures as Size.Zero, unlike Android and iOS, which size a view from its
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
            new SizeRequest(Size.Zero);

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            throw new NotSupportedException("The phone stand-in has no network.");

        public IIsolatedStorageFile GetUserStoreForApplication() =>
            throw new NotSupportedException("The phone stand-in has no isolated storage.");

        public void OpenUriAction(Uri uri) => throw new NotSupportedException("The phone stand-in has no browser.");

        public void QuitApplication() => Quit();

        public IResourceDictionary GetSystemResources() => new ResourceDictionary();

        class PhoneInfo : DeviceInfo
        {
            /// <summary>
            /// Fixed sizes: 1080 × 1920 pixels at a factor of 3 give 360 × 640 units, where a real
            /// device reports its own screen.
            /// </summary>
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class LoopTicker : Ticker
        {
            bool enabled;

            protected override void EnableTimer()
            {
                enabled = true;
                Device.StartTimer(TimeSpan.FromMilliseconds(16), () =>
                {
                    if (enabled)
                        SendSignals();
                    return enabled;
                });
            }

            protected override void DisableTimer() => enabled = false;
        }
    }
}
