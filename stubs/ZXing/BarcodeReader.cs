// Stands in for the Unity build of ZXing.Net's BarcodeReader: a thin adapter that hands Unity's Color32 pixels to
// the served ZXing.Net package's generic reader.
using UnityEngine;

namespace ZXing
{
    public class BarcodeReader : BarcodeReaderGeneric
    {
        /// <summary>Decodes the barcode in width x height pixels (rows in the order given); null when none is found.</summary>
        public Result Decode(Color32[] rawColor32, int width, int height)
        {
            byte[] rgba = new byte[width * height * 4];
            for (int i = 0; i < width * height; i++)
            {
                Color32 c = rawColor32[i];
                rgba[i * 4] = c.r;
                rgba[i * 4 + 1] = c.g;
                rgba[i * 4 + 2] = c.b;
                rgba[i * 4 + 3] = c.a;
            }
            return Decode(rgba, width, height, RGBLuminanceSource.BitmapFormat.RGBA32);
        }
    }
}
