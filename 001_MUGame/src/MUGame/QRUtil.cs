// 二维码生成处理单例类(Unity使用入口)

using System;
using UnityEngine;
using ZXing;
using ZXing.Common;

namespace MUGame
{
    /// <summary>
    /// Lazy singleton that owns a QRDecoder on its own persistent GameObject and forwards decoded
    /// text to the registered callbacks. It also offers static ZXing helpers to decode pixel data
    /// and to make QR code textures.
    /// </summary>
    public class QRUtil
    {
        private static QRUtil _instance;
        private Action<string> _decoderCallBack;//二维码解码回调
        private QRDecoder _qrDecoder = null;

        public static QRUtil Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new QRUtil();
                    // Init creates the decoder object with DontDestroyOnLoad, so it survives scene
                    // loads until Dispose is called.
                    _instance.Init();
                }
                return _instance;
            }
        }
        #region api
        //初始化
        private void Init()
        {
            GameObject qrDecoderObj = new GameObject("QRDecoderObj");
            _qrDecoder = qrDecoderObj.AddComponent<QRDecoder>();
            _qrDecoder.CallBack = DecoderCallBack;
            GameObject.DontDestroyOnLoad(qrDecoderObj);
        }

        //识别器回调
        private void DecoderCallBack(string content)
        {
            if (_decoderCallBack != null)
            {
                _decoderCallBack(content);
            }
        }

        //添加回调
        public void AddDecoderCallBack(Action<string> fun)
        {
            // Removing before adding means a delegate registered twice is still called only once.
            _decoderCallBack -= fun;
            _decoderCallBack += fun;
        }

        //移除回调
        public void RemoveDecoderCallBack(Action<string> fun)
        {
            _decoderCallBack -= fun;
        }

        //-------------二维码识别API--------------
        //配置
        public void SetBaseInfo(GameObject go, Vector2 camSize, Vector2 areaSize)
        {
            // The camera permission is asked for here; CallCamera also waits on Unity's own WebCam
            // authorization request.
            CommonUseSDK.AskCameraPermission();

            _qrDecoder.SetDisplayGo(go);//设置显示go
            _qrDecoder.SetAreaSize(areaSize);//设置识别框大小
            _qrDecoder.SetCameraSize(camSize);//设置摄像机大小
        }

        //开启扫描器
        public void StartScan()
        {
            // Enabling the component lets its Update run the scan timer again after StopScan.
            _qrDecoder.enabled = true;
            _qrDecoder.LaunchScanner();
        }

        //停止扫描
        public void StopScan()
        {
            _qrDecoder.enabled = false;
            _qrDecoder.Stop();
        }
        #endregion

        public void Dispose()
        {
            GameObject.Destroy(_qrDecoder.gameObject);
            _qrDecoder = null;
            // Clearing the static instance makes the next Instance access build a new decoder
            // object.
            _instance = null;
        }

        #region tools
        //tex2d解码
        public static string Decode(Texture2D tex)
        {
            return DecodeColData(tex.GetPixels32(), tex.width, tex.height);
        }

        //解码,返回空则代表解码失败
        public static string DecodeColData(Color32[] data, int w, int h)
        {
            BarcodeReader reader = new BarcodeReader();
            var res = reader.Decode(data, w, h);
            if (res == null)
            {
                // Failure is signalled by an empty string, never by null.
                return string.Empty;
            }
            return res.Text;
        }

        //获取二维码材质
        public static Texture2D GetQRTexture(string content, int len = 256, int margin = 1)
        {
            var writer = new BarcodeWriter();
            writer.Format = BarcodeFormat.QR_CODE;
            writer.Options = new EncodingOptions { Height = len, Width = len, Margin = margin };
            Color32[] color32s = writer.Write(content);

            // The texture has the same len by len size given to the writer, so SetPixels32
            // receives one pixel per texel.
            Texture2D qrTex = new Texture2D(len, len);
            qrTex.SetPixels32(color32s);
            qrTex.Apply();

            return qrTex;
        }
        #endregion
    }
}
