// 二维码扫描处理类(Unity使用入口,QRDecoder请直接挂载在Lua工程内）

using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// Shows the camera feed on a UI Image and, while scanning is on, crops a square from the
    /// centre of each frame and decodes it every _scanTime seconds. It reports the first successful
    /// result through CallBack and then stops.
    /// </summary>
    public class QRDecoder : MonoBehaviour
    {
        public System.Action<string> CallBack;//回调函数，接受string类型参数
        private WebCamTexture _camTexture = null;//摄像机材质
        private GameObject _displayGo = null;//显示摄像机画面的go
        private Image _camImage;//画面Image
        private DeviceOrientation _devOri;//设备方向记录
        /// <summary>
        /// Set true by CallCamera once the texture is playing and false by Stop; Update only scans
        /// while it is true.
        /// </summary>
        private bool _isCan = false;//是否可以扫描标识
        private Vector2 _areaSize = Vector2.one * 256;//识别范围
        private Vector2 _cameraSize = new Vector2(1280, 720);//摄像头大小
        private float _scanTime = 0.5f;//识别时间间隔
        /// <summary>
        /// Adds up frame time; with the default 0.5 s interval a decode starts about twice per
        /// second.
        /// </summary>
        private float _timer = 0f;

        /// <summary>
        /// The orientation check runs every frame, even when scanning is off.
        /// </summary>
        private void Update()
        {

            //判断设备方向
            if (Input.deviceOrientation != _devOri)
            {
                _updateDeviceOrientation();
            }

            if (_isCan)
            {
                _timer += Time.deltaTime;

                //如果间隔时间到，开始识别
                if (_timer > _scanTime)
                {
                    StartCoroutine(_scanQRcode());
                    _timer = 0f;
                }
            }
        }

        //更新方向
        private void _updateDeviceOrientation()
        {
            _devOri = Input.deviceOrientation;
            //方向调整
            if (_camImage != null)
            {
                // Only the two landscape orientations change the rotation; any other orientation
                // keeps the last rotation set.
                if (_devOri == DeviceOrientation.LandscapeRight)
                {
                    _camImage.transform.localEulerAngles = Vector3.zero;
                }
                else if (_devOri == DeviceOrientation.LandscapeLeft)
                {
                    _camImage.transform.localEulerAngles = Vector3.forward * 180;
                }
            }
        }

        //扫描二维码
        private IEnumerator _scanQRcode()
        {

            //截取当前画面指定范围的图像
            int dw = _camTexture.width;
            int dh = _camTexture.height;

            int realW = (int)_areaSize.x;
            int realH = (int)_areaSize.y;
            // Crops a centered square. With 1280x720 and 256x256 this gives startX 512 and startY
            // 232. The area must fit inside the camera texture, otherwise the scan is skipped.
            if (dw < realW || dh < realH)
            {
                yield break;
            }
            int startX = (dw - realW) / 2;
            int startY = (dh - realH) / 2;

            // GetPixels returns float Colors, and each one is converted to Color32 because
            // DecodeColData takes Color32 data.
            Color[] colors = _camTexture.GetPixels(startX, startY, realW, realH);
            Color32[] data = new Color32[colors.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                Color32 c32 = colors[i];
                data[i] = c32;
            }

            // Decoding runs synchronously within the coroutine; a success calls Stop before the
            // yield.
            _decodeQR(data, realW, realH);
            yield return new WaitForEndOfFrame();
        }

        //解码
        private void _decodeQR(Color32[] data, int width, int height)
        {
            string content = QRUtil.DecodeColData(data, width, height);

            // DecodeColData returns an empty string on failure, so only a real result fires
            // CallBack.
            if (content != string.Empty)
            {
                if (CallBack != null)
                {
                    CallBack(content);
                }

                Stop();
            }
        }

        //打开摄像头,建议通过android底层处理
        IEnumerator CallCamera()
        {
            // If the user refuses or no camera exists, _isCan stays false and Update never scans.
            yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
            if (Application.HasUserAuthorization(UserAuthorization.WebCam))
            {
                // Stops any earlier stream before a relaunch replaces the texture.
                if (_camTexture != null)
                {
                    _camTexture.Stop();
                }
                WebCamDevice[] devices = WebCamTexture.devices;
                if (devices.Length > 0)
                {
                    string cameraName = devices[0].name;
                    // The size is a request to the device; the crop reads the texture's actual
                    // width and height.
                    _camTexture = new WebCamTexture(cameraName, (int)_cameraSize.x, (int)_cameraSize.y);

                    //应用摄像图像到相应背景材质上
                    if (_camImage != null)
                    {
                        _camImage.canvasRenderer.SetTexture(_camTexture);
                    }
                    _camTexture.Play();
                    _isCan = true;
                }
            }
        }

        //设置显示摄像机画面的go
        public void SetDisplayGo(GameObject go)
        {
            _displayGo = go;
            if (_displayGo != null)
            {
                _camImage = _displayGo.GetComponent<Image>();

                //判断是否是ios，ios方向需要调整
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // On iOS the image is flipped vertically only; elsewhere both axes are
                    // flipped.
                    _camImage.transform.localScale = new Vector3(1f, -1f, 1f);
                }
                else
                {
                    _camImage.transform.localScale = Vector3.one * -1f;
                }

                // Applies the current device orientation right away instead of waiting for a
                // change.
                _updateDeviceOrientation();
            }
        }

        //设置识别区域大小
        public void SetAreaSize(Vector2 vec)
        {
            // The area must fit inside the camera texture, or every scan is skipped.
            _areaSize = vec;
        }

        //设置摄像头大小
        public void SetCameraSize(Vector2 vec)
        {
            // Read only when CallCamera creates the texture, so it takes effect on the next
            // LaunchScanner.
            _cameraSize = vec;
        }

        //开启扫描器
        public void LaunchScanner()
        {
            StartCoroutine(CallCamera());
        }

        //停止摄像头
        public void Stop()
        {
            if (_camTexture != null)
            {
                _camTexture.Stop();
            }
            _isCan = false;
        }
    }
}
