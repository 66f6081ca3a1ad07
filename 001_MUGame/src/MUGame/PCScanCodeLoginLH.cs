/*
 * Offers the same public methods as PCScanCodeLogin. Here the QR uuid is made locally, login
 * results are polled from a fixed endpoint, and an upload request posts an account token for a PC
 * uuid. HTTP_POST_LoginCode returns a prefixed GUID and a 300 s timeout straight to
 * LuaCallback_GetCode. The caller then calls SetPcLoginUuid, and Update polls about once a second
 * until SetToken is called or the 60 s overall limit passes. The token-exchange and payment
 * coroutines end after one frame without sending anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Security.Cryptography;
using fastJSON;
using System.Collections;
using System;
using System.Text;
using UnityEngine.Events;
using Utils;

namespace MUGame
{
    /// <summary>
    /// A singleton MonoBehaviour, so its coroutines need the hidden, scene-persistent object that
    /// GetInstance creates.
    /// </summary>
    public class PCScanCodeLoginLH : MonoBehaviour
    {
        private static PCScanCodeLoginLH instance;

        /// <summary>
        /// Each callback receives a raw JSON string; LuaCallback_UploadTokenResult carries the
        /// reply of UploadMobileToken.
        /// </summary>
        public UnityAction<string> LuaCallback_GetCode;
        public UnityAction<string> LuaCallback_GetScanResult;
        public UnityAction<string> LuaCallback_ChangeToken;
        public UnityAction<string> LuaCallback_GetPayCode;
        public UnityAction<string> LuaCallback_GetPayResult;
        public UnityAction<string> LuaCallback_UploadTokenResult;


        //协程处理
        private Coroutine mCoroutineLogin;
        /// <summary>
        /// A non-null handle means that request is in flight; the login poll clears its own handle
        /// when its reply arrives.
        /// </summary>
        private Coroutine mCoroutineLoginResult;
        private Coroutine mCoroutineChangeToken;
        private Coroutine mCoroutinePay;
        private Coroutine mCoroutinePayResult;
        private Coroutine mCoroutineUploadToken;

        //网页内容请求
        private const string URL_LOGIN_POLL = "https://203.0.113.10:16001/pc/qrcode/login/poll";

        private const string HTTP_HEAD = "text/plain;charset=UTF-8";

        //上传模块用

        private const string MOBILE_UPLOAD = "https://203.0.113.10:16001/pc/qrcode/login/upload";

        //登录扫码相关
        private float _timer = 0;
        /// <summary>
        /// Total seconds of login polling since the last SetTimerLoginResult call, compared with
        /// the 60 s limit on every frame.
        /// </summary>
        private float _LoginAllTimer = 0;
        private bool _isCanLogin = false;
        private const float _scanTime = 1;

        //使用token换取登录态相关
        private float _timerToken = 0;
        private bool _isCanChangeToken = false;
        private const float _tokenTime = 1;

        //支付相关
        private float _timerPay = 0;
        private bool _isCanPay = false;
        private const float _payTime = 1;

        private Dictionary<string, object> mMapClient = new Dictionary<string, object>();
        private Dictionary<string, object> mMapEx = new Dictionary<string, object>();
        private Dictionary<string, object> mMapOrderInfo = new Dictionary<string, object>();
        private Dictionary<string, object> mMapRoleInfo = new Dictionary<string, object>();

        private string pcLoginUuid = string.Empty;
        private string token = string.Empty;//换取token
        /// <summary>
        /// Counted down by Update once per tick after SetToken. Reaching 3600 here only clears
        /// _isCanChangeToken.
        /// </summary>
        private float tokenTimeout = 60 * 60 * 24;//换取失效时间
        private string pcPayUuid = string.Empty;
        private float payTimeOut = 300;

        private string mLoginId = string.Empty;
        private string mPayId = string.Empty;

        /// <summary>
        /// Stored by UploadMobileToken and read by HTTP_POST_UploadToken, which starts right after,
        /// so they hold the arguments of the latest upload.
        /// </summary>
        private string mUploadPCuuid = string.Empty;
        private string mUploadAccount = string.Empty;
        private string mUploadToken = string.Empty;
        private string mUploadExtInfoJson = string.Empty;

        //time
        private float _LoginAllTimeOut = 60.0f;

        /// <summary>
        /// Creates the host object lazily, keeps it across scene loads and runs InitOnce once for
        /// it.
        /// </summary>
        public static PCScanCodeLoginLH GetInstance()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("PCScanCodeLoginLH");
                instance = go.AddComponent<PCScanCodeLoginLH>();
                GameObject.DontDestroyOnLoad(go);
                instance.InitOnce();
            }
            return instance;
        }

        /// <summary>
        /// 只初始化一次的
        /// </summary>
        private void InitOnce()
        {
            
        }

        /// <summary>
        /// 请求扫码登录二维码
        /// </summary>
        public void GetPCLoginCode()
        {
            // No network call is made. StartCoroutine runs the callback before returning, so it
            // fires before mCoroutineLogin is assigned, and a SetPcLoginUuid made inside it finds
            // no handle to stop.
            if (mCoroutineLogin != null)
            {
                StopCoroutine(mCoroutineLogin);
                mCoroutineLogin = null;
            }
            mCoroutineLogin = StartCoroutine(HTTP_POST_LoginCode());
        }

        /// <summary>
        /// 请求扫码登录结果
        /// </summary>
        public void GetQRScanResult()
        {
            // Called by Update on each poll tick; restarting means only one poll coroutine exists
            // at a time.
            if (mCoroutineLoginResult != null)
            {
                StopCoroutine(mCoroutineLoginResult);
                mCoroutineLoginResult = null;
            }
            mCoroutineLoginResult = StartCoroutine(HTTP_POST_ScanResult());
        }

        /// <summary>
        /// 使用登录态token换取token
        /// </summary>
        public void ChangeToken()
        {
            // Starts a coroutine that ends one frame later without a request or callback.
            if (mCoroutineChangeToken != null)
            {
                StopCoroutine(mCoroutineChangeToken);
                mCoroutineChangeToken = null;
            }
            mCoroutineChangeToken = StartCoroutine(HTTP_POST_ChangeToken());
        }

        /// <summary>
        /// 请求支付二维码
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="amount"></param>
        /// <param name="name"></param>
        /// <param name="id"></param>
        /// <param name="describe"></param>
        /// <param name="jsonparam"></param>
        /// <param name="callbackUrl"></param>
        public void GetPayCode(string orderid, int amount, string name, string id, string describe, string jsonparam, string callbackUrl)
        {
            // Fills the order map as PCScanCodeLogin does, but the coroutine started here sends
            // nothing.
            mMapOrderInfo.Clear();
            mMapOrderInfo.Add("cpOrderId", orderid);
            mMapOrderInfo.Add("amount", amount.ToString());
            mMapOrderInfo.Add("payProductName", name);
            mMapOrderInfo.Add("payProductID", id);
            mMapOrderInfo.Add("payProductDescribe", describe);
            mMapOrderInfo.Add("payCallbackURL", callbackUrl);
            mMapOrderInfo.Add("cpOrderParam", jsonparam);
            if (mCoroutinePay != null)
            {
                StopCoroutine(mCoroutinePay);
                mCoroutinePay = null;
            }
            mCoroutinePay = StartCoroutine(HTTP_POST_GetPayCode());
        }

        /// <summary>
        /// 请求支付查询结果
        /// </summary>
        public void GetPayResult()
        {
            // The coroutine ends after one frame, so LuaCallback_GetPayResult is never called from
            // here.
            if (mCoroutinePayResult != null)
            {
                StopCoroutine(mCoroutinePayResult);
                mCoroutinePayResult = null;
            }
            mCoroutinePayResult = StartCoroutine(HTTP_POST_GetPayResult());
        }

        public void SetPcLoginUuid(string uuid)
        {
            // The uuid becomes the poll key, and polling starts with a fresh 60 s overall limit.
            Debug.Log("<color=#FF0000>成功收到登录二维码，开启轮询扫码 pcLoginUuid = " + uuid + "</color>");
            if (mCoroutineLogin != null)
            {
                StopCoroutine(mCoroutineLogin);
                mCoroutineLogin = null;
            }
            pcLoginUuid = uuid;
            SetTimerLoginResult(true);
        }

        public void SetToken(string _token, float _timeout)
        {
            // Stops login polling and starts the countdown; the countdown here triggers no
            // exchange request.
            SetTimerLoginResult(false);
            token = _token;
            tokenTimeout = _timeout;
            _isCanChangeToken = true;
            Debug.Log(string.Format("<color=#FF0000>扫码登录成功，关闭轮询登录，得到了token 失效时间 _timeout = {0}</color>", _timeout));
        }

        public void SetPcPayUuid(string _pcPayUuid, float _timeout)
        {
            
        }

        /// <summary>
        /// 设置是否计时，达到扫码结果
        /// </summary>
        public void SetTimerLoginResult(bool isTimer)
        {
            // Both turning polling on and turning it off reset the overall timer, so each new uuid
            // gets a full 60 s.
            if (!isTimer)
            {
                if (mCoroutineLoginResult != null)
                {
                    StopCoroutine(mCoroutineLoginResult);
                    mCoroutineLoginResult = null;
                }
                Debug.Log("<color=#FF0000>关闭登录轮询</color>");
            }
            _LoginAllTimer = 0;
            _isCanLogin = isTimer;
        }

        /// <summary>
        /// 设置是否支付计时，查询是否扫码成功
        /// </summary>
        public void SetTimerScanPay(bool isTimer)
        {
            // Works like SetTimerLoginResult, but for the payment poll and its coroutine handle.
            if (!isTimer)
            {
                if (mCoroutinePayResult != null)
                {
                    StopCoroutine(mCoroutinePayResult);
                    mCoroutinePayResult = null;
                }
                Debug.Log("<color=#FF0000>关闭支付轮询</color>");
            }
            _isCanPay = isTimer;
        }

        /// <summary>
        /// //轮询登录result的时候计时，60s内不能收到，则踢出界面.
        /// </summary>
        void LoginResultTimeOut()
        {
            // Sends {"code":4000001} through the scan-result callback, so the receiver gets the
            // timeout on the same channel as real poll replies. Update calls this on every frame
            // once the limit has passed, until polling is turned off.
            string callbackdata = "{\"code\":" + "4000001" + "}";
            LuaCallback_GetScanResult.Invoke(callbackdata);
        }

        /// <summary>
        /// 上报PC uuid
        /// </summary>
        public void UploadMobileToken(string pcuuid, string account,string token,string extInfoJson)
        {
            // The parameter named token hides the field token, so the upload sends this argument,
            // not the login token.
            this.mUploadPCuuid = pcuuid;
            this.mUploadAccount = account;
            this.mUploadToken = token;
            this.mUploadExtInfoJson = extInfoJson;

            // Abandons any earlier upload, so only the newest reply reaches
            // LuaCallback_UploadTokenResult.
            if (mCoroutineUploadToken != null)
            {
                StopCoroutine(mCoroutineUploadToken);
                mCoroutineUploadToken = null;
            }
            mCoroutineUploadToken = StartCoroutine(HTTP_POST_UploadToken());
        }

        public void StopAllCoroutine()
        {
            // Also stops an in-flight upload. _isCanChangeToken is left as it is, so the countdown
            // in Update continues.
            SetTimerLoginResult(false);
            SetTimerScanPay(false);
            if (mCoroutineLogin != null)
            {
                StopCoroutine(mCoroutineLogin);
                mCoroutineLogin = null;
            }
            if (mCoroutinePay != null)
            {
                StopCoroutine(mCoroutinePay);
                mCoroutinePay = null;
            }
            if (mCoroutineChangeToken != null)
            {
                StopCoroutine(mCoroutineChangeToken);
                mCoroutineChangeToken = null;
            }
            if (mCoroutineUploadToken != null)
            {
                StopCoroutine(mCoroutineUploadToken);
                mCoroutineUploadToken = null;
            }
        }

        private IEnumerator HTTP_POST_LoginCode()
        {
            if (LuaCallback_GetCode != null)
            {
                // For a GUID g, the result is {"pcLoginUuid":"<fixed prefix>g","timeout":300}. The
                // JSON is joined by hand rather than serialised, so it relies on the GUID
                // containing no quote characters.
                string tempguid = SysUtil.CreateGUID();
                
                tempguid = "lhrgqrcode" + tempguid;
                string tempcalldata = "{\"pcLoginUuid\":" + "\"" + tempguid + "\"" + "," + "\"timeout\":" + 300 + "}";
                LuaCallback_GetCode.Invoke(tempcalldata);
            }

            // The single yield ends the coroutine one frame after the callback; if the callback is
            // null, nothing at all happens.
            yield return null;
        }

        private IEnumerator HTTP_POST_ScanResult()
        {
            // The poll body is only {"uuid": pcLoginUuid}, with no id or client block.
            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            msg_params.Add("uuid", pcLoginUuid);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);
            // Because a body is given, WWW sends a POST; the coroutine resumes when the response
            // or an error arrives.
            WWW w = new WWW(ServerAddress.Resolve(URL_LOGIN_POLL), postBytes, header);
            yield return w;
            // The poll has answered; Update sends the next one only now.
            mCoroutineLoginResult = null;
            if (w.error != null)
            {
                Debug.LogError("二维码登陆轮询接口 http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_GetScanResult != null)
                {
                    LuaCallback_GetScanResult.Invoke(w.text);
                }
            }
        }

        private IEnumerator HTTP_POST_UploadToken()
        {
            // extInfo is added as a string, so the JSON it holds is sent as an escaped string
            // value, not as a nested object.
            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            msg_params.Add("uuid", mUploadPCuuid);
            msg_params.Add("account", mUploadAccount);
            msg_params.Add("token", mUploadToken);
            msg_params.Add("extInfo", mUploadExtInfoJson);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);
            WWW w = new WWW(ServerAddress.Resolve(MOBILE_UPLOAD), postBytes, header);
            yield return w;
            // After an error nothing is retried and no callback runs.
            if (w.error != null)
            {
                Debug.LogError("上报token接口 http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_UploadTokenResult != null)
                {
                    LuaCallback_UploadTokenResult.Invoke(w.text);
                }
            }
        }

        /// <summary>
        /// Ends after one frame without a request, so LuaCallback_ChangeToken is never called.
        /// </summary>
        private IEnumerator HTTP_POST_ChangeToken()
        {
            yield return null;
        }

        /// <summary>
        /// Ends after one frame without a request, so LuaCallback_GetPayCode is never called.
        /// </summary>
        private IEnumerator HTTP_POST_GetPayCode()
        {
            yield return null;
        }

        /// <summary>
        /// Ends after one frame without a request, so LuaCallback_GetPayResult is never called.
        /// </summary>
        private IEnumerator HTTP_POST_GetPayResult()
        {
            yield return null;
        }

        public void SyncUserInfo(string RoleId, string RoleName, string Lv, int ZoneId, string ZoneName, string PartyName, string Balance,string Vip, string RoleCreateTime)
        {
            // Clears and refills the role map, with zoneId as a string (12 becomes "12");
            // SyncUserInfo2 must come after this.
            mMapRoleInfo.Clear();
            mMapRoleInfo.Add("roleId", RoleId);
            mMapRoleInfo.Add("roleName", RoleName);
            mMapRoleInfo.Add("roleLevel", Lv);
            mMapRoleInfo.Add("zoneId", ZoneId.ToString());
            mMapRoleInfo.Add("zoneName", ZoneName);
            mMapRoleInfo.Add("unionName", PartyName);
            mMapRoleInfo.Add("gameMoney", Balance);
            mMapRoleInfo.Add("roleVipLevel", Vip);
            mMapRoleInfo.Add("roleCreateTime", RoleCreateTime);
        }

        public void SyncUserInfo2(string ZoneIdStr, string UnionId, string ProfessionId, string ProfessionName, string Sex, string Fight, string UnionTitleId, string UnionTitleName, string FriendList)
        {
            // Adds keys without clearing, so it must follow SyncUserInfo; calling it twice in a
            // row makes Add throw on the first repeated key.
            mMapRoleInfo.Add("roleUnionId", UnionId);
            mMapRoleInfo.Add("roleProfessionId", ProfessionId);
            mMapRoleInfo.Add("roleProfessionName", ProfessionName);
            mMapRoleInfo.Add("roleGender", Sex);
            mMapRoleInfo.Add("rolePowerValue", Fight);
            mMapRoleInfo.Add("roleUnionTitleId", UnionTitleId);
            mMapRoleInfo.Add("roleUnionTitleName", UnionTitleName);
            mMapRoleInfo.Add("roleFriendList", FriendList);
        }
        void Update()
        {
            // For example, if polling starts at t=0, polls go out near t=1, 2, … as replies
            // return. Once the total passes 60 s, the timeout branch takes over and no more polls
            // are sent.
            if (_isCanLogin)
            {
                _timer += Time.deltaTime;
                _LoginAllTimer += Time.deltaTime;
                if(_LoginAllTimer > _LoginAllTimeOut)
                {
                    LoginResultTimeOut();
                }
                else if (_timer > _scanTime && mCoroutineLoginResult == null)
                {
                    GetQRScanResult();
                    _timer = 0;
                }
            }
            if (_isCanPay)
            {
                _timerPay += Time.deltaTime;
                // There is no in-flight check here; each second GetPayResult restarts its
                // coroutine.
                if (_timerPay > _payTime)
                {
                    GetPayResult();
                    _timerPay = 0;
                }
            }
            if (_isCanChangeToken)
            {
                // Uses the same countdown as PCScanCodeLogin, one unit per tick of just over a
                // second. With SetToken(t, 3602), the flag clears on the second tick and nothing
                // is requested.
                _timerToken += Time.deltaTime;
                if (_timerToken > _tokenTime)
                {
                    tokenTimeout -= 1;
                    if (tokenTimeout <= 3600)
                    {
                        _isCanChangeToken = false;
                    }
                    _timerToken = 0;
                }
            }
        }
    }
}
