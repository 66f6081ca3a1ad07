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
            Assert.Equal(200, tex.width);
            Assert.Equal("mu://login?uuid=U1", QRUtil.Decode(tex));
        }

        [Fact]
        public void AnImageWithoutACodeDecodesToEmpty()
        {
            Color32[] blank = new Color32[64 * 64];
            for (int i = 0; i < blank.Length; i++)
            {
                blank[i] = new Color32(255, 255, 255, 255);
            }
            Assert.Equal(string.Empty, QRUtil.DecodeColData(blank, 64, 64));
        }
    }
}
