// Stand-in for the Lottie.Forms package, which is not served here. It draws nothing: it reads the
// named Lottie animation (JSON: frame rate "fr", first frame "ip", last frame "op") from the app's
// folder and raises OnFinish once that length has run, as the real view does when it ends.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using Xamarin.Forms;

namespace Lottie.Forms
{
    public class AnimationView : View
    {
        string animation;
        bool autoPlay, isPlaying, started;

        public event EventHandler OnFinish;

        public bool Loop { get; set; }

        public string Animation
        {
            get => animation;
            set { animation = value; Play(); }
        }

        public bool AutoPlay
        {
            get => autoPlay;
            set { autoPlay = value; Play(); }
        }

        public bool IsPlaying
        {
            get => isPlaying;
            set { isPlaying = value; Play(); }
        }

        void Play()
        {
            if (started || animation == null || !(autoPlay || isPlaying))
                return;
            started = isPlaying = true;
            Device.StartTimer(Length(), () =>
            {
                if (isPlaying)
                    OnFinish?.Invoke(this, EventArgs.Empty);
                started = isPlaying = isPlaying && Loop;
                return started;
            });
        }

        TimeSpan Length()
        {
            using (var file = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, animation)))
            {
                var frames = (Frames)new DataContractJsonSerializer(typeof(Frames)).ReadObject(file);
                return TimeSpan.FromSeconds((frames.op - frames.ip) / frames.fr);
            }
        }

        [DataContract]
        class Frames
        {
            [DataMember] public double fr, ip, op;
        }
    }
}
