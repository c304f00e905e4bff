// Stand-in for the phone's camera: each frame is the image file named by the MELNELIN_CAMERA
// environment variable, and there is no frame while it is unset or the file is missing.
using System;
using System.Drawing;
using System.IO;

namespace ZXing.Mobile
{
    public static class Camera
    {
        public static Bitmap GrabFrame()
        {
            var path = Environment.GetEnvironmentVariable("MELNELIN_CAMERA");
            return File.Exists(path) ? new Bitmap(path) : null;
        }
    }
}
