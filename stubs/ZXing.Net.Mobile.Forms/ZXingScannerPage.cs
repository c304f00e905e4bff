// Stand-in for the ZXing.Net.Mobile.Forms package, which is not served here. While the page is shown
// and scanning it grabs a frame from the camera stand-in every quarter second, decodes it with
// ZXing.Net's BarcodeReader and raises OnScanResult when a code is found.
using System;
using Xamarin.Forms;
using ZXing.Mobile;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingScannerPage : ContentPage
    {
        readonly BarcodeReader reader = new BarcodeReader();

        public event Action<Result> OnScanResult;

        public bool IsScanning { get; set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            IsScanning = true;
            Device.StartTimer(TimeSpan.FromMilliseconds(250), () =>
            {
                if (!IsScanning)
                    return false;
                using (var frame = Camera.GrabFrame())
                {
                    var result = frame == null ? null : reader.Decode(frame);
                    if (result != null)
                        OnScanResult?.Invoke(result);
                }
                return IsScanning;
            });
        }

        protected override void OnDisappearing()
        {
            IsScanning = false;
            base.OnDisappearing();
        }
    }
}
