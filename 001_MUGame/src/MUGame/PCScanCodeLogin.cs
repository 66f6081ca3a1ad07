/*
 * Runs a PC QR-code login and payment flow against a remote service, and hands each raw JSON reply
 * to the callback fields. A single persistent instance is created by GetInstance and builds a
 * shared client block once. After that, each public request method restarts one coroutine, which
 * posts an id/client/data JSON envelope and passes the response text on. The caller closes the
 * loop: after parsing the code reply it calls SetPcLoginUuid, which turns on per-second polling in
 * Update. SetToken ends that polling and starts a countdown that requests a token exchange once an
 * hour of validity remains. Payment follows the same pattern through SetPcPayUuid and
 * SetTimerScanPay.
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
    /// Every request runs as a coroutine on this component, so the component needs the GameObject
    /// that GetInstance creates and keeps across scene loads.
    /// </summary>
    public class PCScanCodeLogin : MonoBehaviour
    {
        /// <summary>
        /// Set only by GetInstance; a component added to another object by hand is not this
        /// reference and is never initialised by InitOnce.
        /// </summary>
        private static PCScanCodeLogin instance;
        //网页内容请求
        private const string URL_LOGIN_GET = "https://qrcode.loginservice.example/pc/qrcode.login.get?ver=1.0&df=json";
        /// <summary>
        /// Each endpoint goes through ServerAddress.Resolve before use, and each receives the same
        /// envelope built from an id, mMapClient and a per-request data map.
        /// </summary>
        private const string URL_LOGIN_POLL = "https://qrcode.loginservice.example/pc/qrcode.login.poll?ver=1.0&df=json";
        private const string URL_TOKEN = "https://qrcode.loginservice.example/pc/qrcode.token.exchange?ver=1.0&df=json";
        private const string URL_PAY_GET = "https://qrcode.loginservice.example/pc/qrcode.pay.get?ver=1.0&df=json";
        private const string URL_PAY_POLL = "https://qrcode.loginservice.example/pc/qrcode.pay.poll?ver=1.0&df=json";

        //http头内容
        private const string HTTP_HEAD = "text/plain;charset=UTF-8";

        /// <summary>
        /// Each callback receives the raw response body of its request, unparsed. If a callback is
        /// null the reply is dropped, and after an HTTP error none of them is called.
        /// </summary>
        public UnityAction<string> LuaCallback_GetCode;
        public UnityAction<string> LuaCallback_GetScanResult;
        public UnityAction<string> LuaCallback_ChangeToken;
        public UnityAction<string> LuaCallback_GetPayCode;
        public UnityAction<string> LuaCallback_GetPayResult;

        /// <summary>
        /// Filled once by InitOnce and added to every request as the "client" field; mMapEx is
        /// nested inside it under "ex".
        /// </summary>
        private Dictionary<string, object> mMapClient = new Dictionary<string, object>();
        private Dictionary<string, object> mMapEx     = new Dictionary<string, object>();
        /// <summary>
        /// Rebuilt by GetPayCode before each pay-code request, while mMapRoleInfo is filled by
        /// SyncUserInfo and SyncUserInfo2; both are sent only in the pay-code request.
        /// </summary>
        private Dictionary<string, object> mMapOrderInfo = new Dictionary<string, object>();
        private Dictionary<string, object> mMapRoleInfo = new Dictionary<string, object>();

        //协程处理
        private Coroutine mCoroutineLogin;
        /// <summary>
        /// A non-null handle means that request is in flight. The two poll coroutines clear their
        /// own handle when the response arrives, and that is what lets Update send the next poll.
        /// </summary>
        private Coroutine mCoroutineLoginResult;
        private Coroutine mCoroutineChangeToken;
        private Coroutine mCoroutinePay;
        private Coroutine mCoroutinePayResult;

        //登录扫码相关
        private float _timer = 0;
        /// <summary>
        /// Set to true by SetPcLoginUuid and to false by SetToken or StopAllCoroutine; while it is
        /// true, Update polls the login result.
        /// </summary>
        private bool _isCanLogin = false;
        private const float _scanTime = 1;
        private string pcLoginUuid = string.Empty;

        //使用token换取登录态相关
        private float _timerToken = 0;
        /// <summary>
        /// Set by SetToken; while it is true, Update counts tokenTimeout down, and it is cleared
        /// once the exchange has been started.
        /// </summary>
        private bool _isCanChangeToken = false;
        private string token = string.Empty;//换取token
        /// <summary>
        /// Seconds left before the token expires, reduced by one on each countdown tick in Update;
        /// it holds one day (86400) until SetToken supplies the server value.
        /// </summary>
        private float tokenTimeout = 60 * 60 * 24;//换取失效时间
        private const float _tokenTime = 1;

        //支付相关
        private float _timerPay = 0;
        /// <summary>
        /// Only SetTimerScanPay changes this, so payment polling has to be switched on explicitly,
        /// even after SetPcPayUuid.
        /// </summary>
        private bool _isCanPay = false;
        private const float _payTime = 1;
        private string pcPayUuid = string.Empty;
        private float payTimeOut = 300;

        /// <summary>
        /// A new id is generated for each code request and reused as the id of every following
        /// poll, so each poll carries the id of the code it queries; mPayId does the same for
        /// payment.
        /// </summary>
        private string mLoginId = string.Empty;
        private string mPayId = string.Empty;

        /// <summary>
        /// Creates the host object lazily, keeps it across scene loads and runs InitOnce once for
        /// it; as Unity object creation, this must run on the main thread.
        /// </summary>
        public static PCScanCodeLogin GetInstance()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("PCScanCodeLogin");
                instance = go.AddComponent<PCScanCodeLogin>();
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
            // Clearing first means a repeated call rebuilds the maps instead of throwing on the
            // duplicate keys that Add rejects.
            mMapClient.Clear();
            mMapClient.Add("os", "windows");
            mMapClient.Add("gameId", "YOUR_GAME_ID");
            mMapEx.Clear();
            // These device values are read once, so, for example, the network reachability
            // reflects the moment the instance was created, not the time of each request.
            mMapEx.Add("deviceId", SystemInfo.deviceUniqueIdentifier);
            mMapEx.Add("fr", SystemInfo.operatingSystem);  //操作系统版本信息
            mMapEx.Add("cpu", SysUtil.GetSystemType());//处理器类型
            mMapEx.Add("net", SysUtil.GetInternetReachability());//网络类型（wifi/4g/3g/2g）
            mMapEx.Add("mac", SysUtil.GetMacAddressByNetworkInformation());//mac地址/设备id
            mMapEx.Add("pkgName", OneSDK.GetInstance().GetPacketName());//包名
            mMapEx.Add("appVer", Application.version);//版本号
            // mMapEx is added by reference after it is filled, so any later change to it would
            // also appear in every following request.
            mMapClient.Add("ex", mMapEx);
        }

        /// <summary>
        /// 请求扫码登录二维码
        /// </summary>
        public void GetPCLoginCode()
        {
            // Abandons any earlier code request, so only the newest reply reaches
            // LuaCallback_GetCode.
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
            // Called by Update on each poll tick; restarting here means only one poll coroutine
            // exists at a time.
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
            // The order map is rebuilt for each call. The amount travels as a decimal string (600
            // becomes "600"), and StartCoroutine serialises the body before it returns, so a later
            // call cannot change a request already sent.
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
            if (mCoroutinePayResult != null)
            {
                StopCoroutine(mCoroutinePayResult);
                mCoroutinePayResult = null;
            }
            mCoroutinePayResult = StartCoroutine(HTTP_POST_GetPayResult());
        }

        public void SetPcLoginUuid(string uuid)
        {
            // Called once the code reply has been parsed. The code request is no longer needed,
            // the uuid becomes the poll key, and Update starts polling about once a second.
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
            // Login polling is stopped first so no late poll reply reaches the callback after
            // login. The token countdown then starts from _timeout in Update.
            SetTimerLoginResult(false);
            token = _token;
            tokenTimeout = _timeout;
            _isCanChangeToken = true;
            Debug.Log(string.Format("<color=#FF0000>扫码登录成功，关闭轮询登录，得到了token 失效时间 _timeout = {0}</color>", _timeout));
        }

        public void SetPcPayUuid(string _pcPayUuid, float _timeout)
        {
            // Stores the uuid that each pay poll sends; it does not turn polling on by itself.
            if (mCoroutinePay != null)
            {
                StopCoroutine(mCoroutinePay);
                mCoroutinePay = null;
            }
            Debug.Log("<color=#FF0000>成功收到支付二维码，开启轮询扫码 _pcPayUuid = " + _pcPayUuid + "失效时间 _timeout" + _timeout + "</color>");
            pcPayUuid = _pcPayUuid;
            payTimeOut = _timeout;
        }

        /// <summary>
        /// 设置是否计时，达到扫码结果
        /// </summary>
        public void SetTimerLoginResult(bool isTimer)
        {
            // Turning polling off also stops an in-flight poll so its callback never fires.
            // Turning it on keeps any time already in _timer, so the first poll can go out sooner
            // than a full second.
            if (!isTimer)
            {
                if (mCoroutineLoginResult != null)
                {
                    StopCoroutine(mCoroutineLoginResult);
                    mCoroutineLoginResult = null;
                }
                Debug.Log("<color=#FF0000>关闭登录轮询</color>");
            }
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

        public void StopAllCoroutine()
        {
            // Leaves _isCanChangeToken as it is, so the token countdown in Update keeps running
            // and can still start ChangeToken after this call.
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
        }

        private IEnumerator HTTP_POST_LoginCode()
        {
            Dictionary<string, object> mapData = new Dictionary<string, object>();
            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            // A fresh id for each code request; HTTP_POST_ScanResult reuses it for the polls that
            // follow.
            mLoginId = SysUtil.CreateGUID();
            Debug.Log("<color=#00FF00>HTTP 登录二维码请求 id = " + mLoginId + "</color>");
            msg_params.Add("id", mLoginId);
            msg_params.Add("client", mMapClient);
            // The code request carries an empty data map, so only the id and the client block
            // identify it.
            msg_params.Add("data", mapData);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);
            // Because a body is given, WWW sends a POST, and the yield suspends the coroutine
            // until the response or an error arrives.
            WWW w = new WWW(ServerAddress.Resolve(URL_LOGIN_GET), postBytes, header);
            yield return w;
            // After an error nothing is retried and no callback runs, so the caller has to request
            // again.
            if (w.error != null)
            {
                Debug.LogError("获取登录二维码 http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_GetCode != null)
                {
                    LuaCallback_GetCode.Invoke(w.text);
                }
            }
        }

        private IEnumerator HTTP_POST_ScanResult()
        {
            Dictionary<string, object> mapData = new Dictionary<string, object>();
            // The poll key is the uuid last given to SetPcLoginUuid.
            mapData.Add("pcLoginUuid", pcLoginUuid);
            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            msg_params.Add("id", mLoginId);
            msg_params.Add("client", mMapClient);
            msg_params.Add("data", mapData);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);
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

        private IEnumerator HTTP_POST_ChangeToken()
        {
            Dictionary<string, object> mapData = new Dictionary<string, object>();
            // Sends the token last stored by SetToken, under a new GUID that is not tied to
            // mLoginId.
            mapData.Add("token", token);

            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            msg_params.Add("id", SysUtil.CreateGUID());
            msg_params.Add("client", mMapClient);
            msg_params.Add("data", mapData);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);

            WWW w = new WWW(ServerAddress.Resolve(URL_TOKEN), postBytes, header);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("更换token http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_ChangeToken != null)
                {
                    LuaCallback_ChangeToken.Invoke(w.text);
                }
            }
        }

        private IEnumerator HTTP_POST_GetPayCode()
        {
            Dictionary<string, object> mapData = new Dictionary<string, object>();
            // The role map holds whatever SyncUserInfo and SyncUserInfo2 last set, and it
            // serialises as an empty object if they were never called.
            mapData.Add("token", token);
            mapData.Add("orderInfo", mMapOrderInfo);
            mapData.Add("roleInfo", mMapRoleInfo);

            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            // A new id for each pay-code request; HTTP_POST_GetPayResult reuses it for the polls
            // that follow.
            mPayId = SysUtil.CreateGUID();
            Debug.Log("<color=#00FF00> HTTP 请求支付二维码 payId = " + mPayId + "</color>");
            msg_params.Add("id", mPayId);
            msg_params.Add("client", mMapClient);
            msg_params.Add("data", mapData);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);

            WWW w = new WWW(ServerAddress.Resolve(URL_PAY_GET), postBytes, header);
            yield return w;
            if (w.error != null)
            {
                Debug.LogError("获取支付二维码 http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_GetPayCode != null)
                {
                    LuaCallback_GetPayCode.Invoke(w.text);
                }
            }
        }

        private IEnumerator HTTP_POST_GetPayResult()
        {
            Dictionary<string, object> mapData = new Dictionary<string, object>();
            // The poll key is the uuid last given to SetPcPayUuid.
            mapData.Add("pcPayUuid", pcPayUuid);

            Dictionary<string, object> msg_params = new Dictionary<string, object>();
            msg_params.Add("id", mPayId);
            msg_params.Add("client", mMapClient);
            msg_params.Add("data", mapData);
            //组包请求json数据
            string strJsonClient = JSON.ToJSON(msg_params);
            byte[] postBytes = System.Text.Encoding.Default.GetBytes(strJsonClient);
            Dictionary<string, string> header = new Dictionary<string, string>();
            header.Add("Content-Type", HTTP_HEAD);
            WWW w = new WWW(ServerAddress.Resolve(URL_PAY_POLL), postBytes, header);
            yield return w;
            // The poll has answered; Update sends the next one only now.
            mCoroutinePayResult = null;
            if (w.error != null)
            {
                Debug.LogError("获取支付结果 http error");
            }
            else if (w.isDone)
            {
                if (LuaCallback_GetPayResult != null)
                {
                    LuaCallback_GetPayResult.Invoke(w.text);
                }
            }
        }

        public void SyncUserInfo(string RoleId, string RoleName, string Lv, int ZoneId, string ZoneName, string PartyName, string Balance,string Vip, string RoleCreateTime)
        {
            // Clears and refills the role map, with zoneId sent as a string (12 becomes "12").
            // This must come before SyncUserInfo2, which only adds keys.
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
            // Adds keys without clearing, so it must follow a SyncUserInfo call; calling it twice
            // in a row makes Add throw on the first repeated key.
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
            // For example, at 60 fps _timer passes 1 s after about 61 frames. If a poll is still
            // in flight, the timer keeps growing and the next poll goes out in the first frame
            // after the reply clears the handle, and then _timer returns to 0.
            if (_isCanLogin)
            {
                _timer += Time.deltaTime;
                if (_timer > _scanTime && mCoroutineLoginResult == null)
                {
                    GetQRScanResult();
                    _timer = 0;
                }
            }
            if (_isCanPay)
            {
                // Uses the same one-poll-at-a-time rule as login, keyed on mCoroutinePayResult.
                _timerPay += Time.deltaTime;
                if (_timerPay > _payTime && mCoroutinePayResult == null)
                {
                    GetPayResult();
                    _timerPay = 0;
                }
            }
            if (_isCanChangeToken)
            {
                // Each time more than 1 s has built up, tokenTimeout drops by one, and the
                // leftover fraction is discarded. With SetToken(t, 3605), ChangeToken starts on
                // the fifth tick; a timeout already at or below 3600 starts it on the first tick.
                // Clearing the flag makes it fire once until the next SetToken.
                _timerToken += Time.deltaTime;
                if (_timerToken > _tokenTime)
                {
                    tokenTimeout -= 1;
                    if (tokenTimeout <= 3600)
                    {
                        ChangeToken();
                        _isCanChangeToken = false;
                    }
                    _timerToken = 0;
                }
            }
        }
    }
}
