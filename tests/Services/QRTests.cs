/*
 * Checks QRUtil in both directions. A generated QR texture decodes back to its text. A camera
 * device set to such a texture delivers the text to a registered scan callback. An all-white image
 * decodes to an empty string.
 */
using MUGame;
using UnityEngine;
using Xunit;

namespace Tests.Services
{
    public class QRTests
    {
        [Fact]
        public void QRTextureOfAStringDecodesBackToIt()
        {
            Texture2D tex = QRUtil.GetQRTexture("mu://login?uuid=U1", 200, 2);
            // The width asserted matches the second argument passed to GetQRTexture.
            Assert.Equal(200, tex.width);
            Assert.Equal("mu://login?uuid=U1", QRUtil.Decode(tex));
        }

        [Fact]
        public void ACodeHeldBeforeTheCameraReachesTheScanCallback()
        {
            string seen = null;
            System.Action<string> onCode = text => seen = text;
            // The scan is expected to need webcam permission. The finally block resets it to 0 so
            // other tests are not affected.
            Application.SetUserAuthorization(UserAuthorization.WebCam);
            WebCamTexture.SetDevice("back", QRUtil.GetQRTexture("mu://scan?id=7", 200, 2));
            QRUtil.Instance.AddDecoderCallBack(onCode);
            try
            {
                QRUtil.Instance.SetBaseInfo(null, new Vector2(200, 200), new Vector2(200, 200));
                QRUtil.Instance.StartScan();
                // Thirty engine frames give the scanner time to grab and decode a camera frame.
                EngineLoop.RunFrames(30);
                Assert.Equal("mu://scan?id=7", seen);
            }
            finally
            {
                QRUtil.Instance.RemoveDecoderCallBack(onCode);
                QRUtil.Instance.StopScan();
                WebCamTexture.SetDevice(null, null);
                Application.SetUserAuthorization(0);
            }
        }

        [Fact]
        public void AnImageWithoutACodeDecodesToEmpty()
        {
            // A plain 64 by 64 white image holds no code at all.
            Color32[] blank = new Color32[64 * 64];
            for (int i = 0; i < blank.Length; i++)
            {
                blank[i] = new Color32(255, 255, 255, 255);
            }
            Assert.Equal(string.Empty, QRUtil.DecodeColData(blank, 64, 64));
        }
    }
}
