/*
 * Static helpers of several kinds that share a few pieces. BaseDate anchors the time conversions,
 * EPSILON sets the tolerance for float and vector equality, and a color-tag regex feeds the length
 * counts. GetUICamera picks the camera of a RectTransform's canvas for every screen-point helper.
 * The UI child search runs from LuaGetUIChild, which turns Lua tables into an array and a list, to
 * GetUIChild, which seeds the result, to CollectUIChild, which walks the hierarchy and filters
 * through MatchILWP. Encrypt and Decrypt both build their cipher in CreateAes, so a value decrypts
 * only with the same key string it was encrypted with.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using HedgehogTeam.EasyTouch;
using LuaInterface;
using UnityEngine;
using UnityEngine.UI;

namespace Utils
{
    /// <summary>
    /// 系统工具：时间换算、字符串、加解密、UI 坐标和设备信息，Lua 通过 SysUtil 库调用
    /// </summary>
    public static class SysUtil
    {
        /// <summary>
        /// The Unix epoch in UTC; GetTotalMilliSecFromBase and StrToUnixTimestamp subtract it from
        /// a UTC time to get counts from the epoch.
        /// </summary>
        private static readonly DateTime BaseDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Tolerance for IsEqual: 1.00005 equals 1, but 1.0002 does not.
        /// </summary>
        private const float EPSILON = 0.0001f;

        /// <summary>
        /// Matches an opening color tag with any text up to the first '&gt;', and the closing tag;
        /// the length helpers strip both, so "&lt;color=red&gt;ab&lt;/color&gt;" counts as 2.
        /// </summary>
        private static readonly Regex ColorTagRegex = new Regex("<color=[^>]*>|</color>");

        public static bool isDebug = false;

        /// <summary>
        /// 当前输入位置：有触摸时取第一根手指，否则取鼠标
        /// </summary>
        public static Vector3 InputPosition
        {
            get
            {
                // Touch takes priority: while a finger is down, the mouse position is ignored.
                if (Input.touchCount > 0)
                {
                    // The touch position is a Vector2, so the returned Vector3 has z = 0.
                    return Input.GetTouch(0).position;
                }
                return Input.mousePosition;
            }
        }

        public static string CreateGUID()
        {
            return Guid.NewGuid().ToString();
        }

        public static void DebugBreak()
        {
            Debug.Break();
        }

        public static void Assert(bool condition, string format)
        {
            if (!condition)
            {
                Debug.LogError(format);
            }
        }

        public static int MilliSecToFps(long milliSec)
        {
            if (milliSec <= 0)
            {
                return 0;
            }
            // Integer division: 33 ms gives 30 fps, and anything above 1000 ms gives 0; the guard
            // above returns 0 for zero or negative input instead of dividing by zero.
            return (int)(1000 / milliSec);
        }

        public static long FpsToMilliSec(int fps)
        {
            if (fps <= 0)
            {
                return 0;
            }
            // 30 fps gives 33 ms, with the fraction dropped.
            return 1000 / fps;
        }

        public static long TickToMilliSec(long tick)
        {
            // A TimeSpan tick is 100 ns, so 10,000 ticks make one millisecond; partial
            // milliseconds are dropped, e.g. 25,000 ticks give 2.
            return tick / TimeSpan.TicksPerMillisecond;
        }

        public static long MilliSecToTick(long milliSec)
        {
            return milliSec * TimeSpan.TicksPerMillisecond;
        }

        public static float MilliSecToSec(long milliSec)
        {
            return milliSec / 1000f;
        }

        public static long SecToMilliSec(float sec)
        {
            // The cast truncates toward zero, so 1.2345 s gives 1234 ms.
            return (long)(sec * 1000);
        }

        public static string GetAddr(string ip, int port)
        {
            return ip + ":" + port;
        }

        /// <summary>
        /// UTC 时间距 1970-01-01 的毫秒数
        /// </summary>
        public static long GetTotalMilliSecFromBase(int utcYear, int utcMonth, int utcDay, int utcHour, int utcMin, int utcSec)
        {
            // The parts are read as UTC, so the result does not depend on the device time zone;
            // out-of-range parts make the DateTime constructor throw.
            DateTime time = new DateTime(utcYear, utcMonth, utcDay, utcHour, utcMin, utcSec, DateTimeKind.Utc);
            // TotalMilliseconds is a double; the cast to long is exact here because the inputs
            // hold whole seconds.
            return (long)(time - BaseDate).TotalMilliseconds;
        }

        public static int GetCurUtcHour()
        {
            return DateTime.UtcNow.Hour;
        }

        public static string GetMD5Str(Stream stream)
        {
            // Hashes from the stream's current position to its end and leaves the stream open for
            // the caller.
            using (MD5 md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(stream));
            }
        }

        /// <summary>
        /// 字符串(UTF8)的 MD5；length 为 16 时取 32 位结果的中间 16 位
        /// </summary>
        public static string GetMD5Str(string s, int length)
        {
            string md5Str;
            using (MD5 md5 = MD5.Create())
            {
                // The 16-byte digest becomes 32 lowercase hex characters.
                md5Str = ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(s)));
            }
            if (length == 16)
            {
                // Characters 8 through 23 are the middle half of the 32; any length other than 16
                // returns the full hash.
                return md5Str.Substring(8, 16);
            }
            return md5Str;
        }

        private static string ToHex(byte[] bytes)
        {
            // Two characters per byte, so the builder is sized exactly.
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            for (int i = 0; i < bytes.Length; i++)
            {
                // "x2" pads to two lowercase digits, so byte 10 becomes "0a", not "a".
                sb.Append(bytes[i].ToString("x2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 画出一个尺寸为 vector 的盒子，originType 决定 vector 从哪个点量起
        /// </summary>
        public static void DrawDebugDimension(Vector3 vector, MathUtil.BoundOriginType originType, Vector3 localScale, Color color)
        {
            // Scaling by localScale makes the box match an object scaled that way; vector (1,2,1)
            // with scale (2,1,1) draws a 2×2×1 box.
            Vector3 size = Vector3.Scale(vector, localScale);
            Vector3 center = Vector3.zero;
            // Center leaves the box around the origin; Bottom raises it by half its height so its
            // base sits on the origin; Corner shifts it by half on every axis so its minimum
            // corner sits on the origin.
            switch (originType)
            {
                case MathUtil.BoundOriginType.Bottom:
                    center = new Vector3(0, size.y * 0.5f, 0);
                    break;
                case MathUtil.BoundOriginType.Corner:
                    center = size * 0.5f;
                    break;
            }
            // Drawn with the identity matrix, so the box sits at the world origin rather than at
            // any object.
            DrawDebugBounds(new Bounds(center, size), Matrix4x4.identity, color);
        }

        public static void DrawDebugBounds(Bounds bounds, Matrix4x4 transMatrix, Color color)
        {
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                // Bits 0, 1 and 2 of i choose min or max on x, y and z, so corner 0 is min, 7 is
                // max, and 5 (binary 101) is (max.x, min.y, max.z).
                Vector3 p = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                // MultiplyPoint3x4 applies translation, rotation and scale without projection,
                // which is all an object transform needs.
                corners[i] = transMatrix.MultiplyPoint3x4(p);
            }
            for (int i = 0; i < 8; i++)
            {
                // Each clear bit of i names the neighbour one axis away (i | bit); drawing only
                // from the clear side draws each of the cube's 12 edges once (8 corners × 3 bits /
                // 2).
                for (int bit = 1; bit < 8; bit <<= 1)
                {
                    if ((i & bit) == 0)
                    {
                        Debug.DrawLine(corners[i], corners[i | bit], color);
                    }
                }
            }
        }

        public static KeyCode TransKeyToKeyCode(int key)
        {
            // Any int is accepted as the KeyCode's numeric value; TransKeyCodeToKey is the exact
            // reverse.
            return (KeyCode)key;
        }

        public static int TransKeyCodeToKey(KeyCode keyCode)
        {
            return (int)keyCode;
        }

        /// <summary>
        /// 去掉空白和换行后的字符串
        /// </summary>
        public static string GetPureStr(string str)
        {
            // Null and empty both give an empty string, so StrPureEqual treats null and "" as
            // equal.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(str.Length);
            for (int i = 0; i < str.Length; i++)
            {
                // char.IsWhiteSpace also covers tabs, CR, LF and other Unicode spaces, so " a b\n"
                // becomes "ab".
                if (!char.IsWhiteSpace(str[i]))
                {
                    sb.Append(str[i]);
                }
            }
            return sb.ToString();
        }

        public static bool StrPureEqual(string str, string str2)
        {
            // After stripping, the comparison is ordinal and case-sensitive: "a b" equals "ab",
            // but "A" does not equal "a".
            return GetPureStr(str) == GetPureStr(str2);
        }

        public static bool DetectEnterKeyInStr(string oriStr)
        {
            // Null gives false instead of throwing.
            return oriStr != null && (oriStr.IndexOf('\n') >= 0 || oriStr.IndexOf('\r') >= 0);
        }

        public static string RmEnterKeyInStr(string oriStr)
        {
            if (oriStr == null)
            {
                return null;
            }
            // CR and LF are removed separately, so both "\r\n" and a lone "\r" disappear; other
            // whitespace stays.
            return oriStr.Replace("\r", string.Empty).Replace("\n", string.Empty);
        }

        public static bool IsEqual(Vector3 vec, Vector3 vec2)
        {
            // Each axis is checked separately, a per-component box test rather than a distance
            // check; vectors 0.00009 apart on every axis count as equal.
            return IsEqual(vec.x, vec2.x) && IsEqual(vec.y, vec2.y) && IsEqual(vec.z, vec2.z);
        }

        public static bool IsEqual(float f, float f2)
        {
            // The comparison is strict, so a difference of exactly EPSILON counts as unequal.
            return Mathf.Abs(f - f2) < EPSILON;
        }

        public static bool IsEqualXZ(Vector3 v, Vector3 v2)
        {
            // Height is ignored, so two points at the same ground position but different y are
            // equal.
            return IsEqual(v.x, v2.x) && IsEqual(v.z, v2.z);
        }

        public static GameObject CreateEmptyGameObj(string text)
        {
            return new GameObject(text);
        }

        public static bool RaycastPlane(Ray ray, Plane targetPlane, out Vector3 d)
        {
            float enter;
            bool hit = targetPlane.Raycast(ray, out enter);
            // d is set from enter even when Raycast returns false, so only the return value tells
            // whether d is a real hit.
            d = ray.GetPoint(enter);
            return hit;
        }

        public static bool RaycastPlane(Vector3 origin, Vector3 direction, Plane targetPlane, out Vector3 d)
        {
            return RaycastPlane(new Ray(origin, direction), targetPlane, out d);
        }

        /// <summary>
        /// 从 startPos 看向 endPos 的水平朝向
        /// </summary>
        public static Vector3 MakeOrientation(Vector3 startPos, Vector3 endPos)
        {
            Vector3 dir = endPos - startPos;
            // y is zeroed before normalizing so the result is level; vertically aligned points
            // give a zero vector, which normalized leaves at zero.
            dir.y = 0;
            return dir.normalized;
        }

        public static string[] SplitString(string originalString, string strSplit)
        {
            // StringSplitOptions.None keeps empty entries, so "a,,b" split on "," gives three
            // parts with an empty middle one; the separator may be several characters long.
            return originalString.Split(new string[] { strSplit }, StringSplitOptions.None);
        }

        /// <summary>
        /// i 为 0 取宽，否则取高
        /// </summary>
        public static float GetUISize(RectTransform rt, int i)
        {
            return i == 0 ? rt.rect.width : rt.rect.height;
        }

        public static bool UIContainsScreenPoint(RectTransform rt, Vector2 screenPos)
        {
            // GetUICamera gives null for overlay canvases, which RectangleContainsScreenPoint
            // reads as plain screen space.
            return RectTransformUtility.RectangleContainsScreenPoint(rt, screenPos, GetUICamera(rt));
        }

        public static void ForceRebuildLayoutImmediate(RectTransform rt)
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(rt);
        }

        public static float GetCanvasSize(Canvas canvas, int i)
        {
            // The canvas RectTransform's rect is the canvas size in canvas units; i picks width or
            // height, as in GetUISize.
            return GetUISize(canvas.GetComponent<RectTransform>(), i);
        }

        public static List<RectTransform> LuaGetUIChild(RectTransform parentRT, bool in_activeFilter, bool in_includeChild, LuaTable in_luaILWPCondition, LuaTable in_luaMatchCondition)
        {
            // A null table means no component filter; otherwise the table's array part becomes the
            // type list.
            object[] ilwp = in_luaILWPCondition == null ? null : ToArray(in_luaILWPCondition);
            List<RectTransform> match = null;
            if (in_luaMatchCondition != null)
            {
                match = new List<RectTransform>();
                // Entries that are not RectTransforms are dropped; an empty table still gives a
                // non-null empty list, and that list then matches no child.
                object[] objs = ToArray(in_luaMatchCondition);
                for (int i = 0; i < objs.Length; i++)
                {
                    RectTransform rt = objs[i] as RectTransform;
                    if (rt != null)
                    {
                        match.Add(rt);
                    }
                }
            }
            return GetUIChild(parentRT, in_activeFilter, in_includeChild, ilwp, match);
        }

        private static object[] ToArray(LuaTable table)
        {
            List<object> list = new List<object>();
            // Reads indices 1, 2, 3 and so on, and stops at the first nil, so a table {a, nil, c}
            // yields only a.
            for (int i = 1; ; i++)
            {
                object o = table[i];
                if (o == null)
                {
                    break;
                }
                list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 收集 parentRT 下的 UI 子节点。activeFilter 只要激活的；includeChild 递归子节点；
        /// ILWP 条件为组件类型（Type 或类型名），子节点需带其中之一；match 条件只保留列表中的节点
        /// </summary>
        public static List<RectTransform> GetUIChild(RectTransform parentRT, bool in_activeFilter = true, bool in_includeChild = true, object[] in_objILWPCondition = null, List<RectTransform> in_objMatchCondition = null)
        {
            List<RectTransform> result = new List<RectTransform>();
            CollectUIChild(parentRT, in_activeFilter, in_includeChild, in_objILWPCondition, in_objMatchCondition, result);
            return result;
        }

        private static void CollectUIChild(Transform parent, bool activeFilter, bool includeChild, object[] ilwpCondition, List<RectTransform> matchCondition, List<RectTransform> result)
        {
            // Children are visited in sibling order, depth first, and each is tested before its
            // subtree, so a parent always precedes its descendants in the result.
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                // An inactive child is skipped together with its whole subtree because the
                // recursion below is never reached.
                if (activeFilter && !child.gameObject.activeInHierarchy)
                {
                    continue;
                }
                RectTransform rt = child as RectTransform;
                // A child without a RectTransform is not added, but its children are still
                // searched when includeChild is set.
                if (rt != null && MatchILWP(rt, ilwpCondition) && (matchCondition == null || matchCondition.Contains(rt)))
                {
                    result.Add(rt);
                }
                // With includeChild false, only direct children are returned.
                if (includeChild)
                {
                    CollectUIChild(child, activeFilter, includeChild, ilwpCondition, matchCondition, result);
                }
            }
        }

        private static bool MatchILWP(RectTransform rt, object[] ilwpCondition)
        {
            // With no condition, every node passes.
            if (ilwpCondition == null || ilwpCondition.Length == 0)
            {
                return true;
            }
            // GetComponents<Component> includes the transform itself, so a RectTransform type or
            // name condition matches every UI node.
            Component[] comps = rt.GetComponents<Component>();
            for (int i = 0; i < ilwpCondition.Length; i++)
            {
                object cond = ilwpCondition[i];
                for (int j = 0; j < comps.Length; j++)
                {
                    Type t = comps[j].GetType();
                    // A Type condition also matches subclasses through IsAssignableFrom, so
                    // typeof(Graphic) matches an Image; a string must equal the short or full type
                    // name exactly. One condition matching one component is enough.
                    if ((cond is Type && ((Type)cond).IsAssignableFrom(t)) || (cond is string && (t.Name == (string)cond || t.FullName == (string)cond)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void SetUIMinAnchor(RectTransform rt, Vector2 anchor)
        {
            rt.anchorMin = anchor;
        }

        public static void SetUIMaxAnchor(RectTransform rt, Vector2 anchor)
        {
            rt.anchorMax = anchor;
        }

        /// <summary>
        /// 点击面板外自动关闭；activeFilter 为 true 时关闭会隐藏面板，否则只回调
        /// </summary>
        public static void AddAutoCloseComponent(GameObject go, Action onClose, bool activeFilter)
        {
            // An existing component is reused, so a second call replaces its callback and flag
            // instead of adding another component.
            AutoClosePanel panel = go.GetComponent<AutoClosePanel>();
            if (panel == null)
            {
                panel = go.AddComponent<AutoClosePanel>();
            }
            panel.onAutoClose = onClose;
            panel.closeSelf = activeFilter;
        }

        public static void AddAutoCloseComponentWithExtraGameobject(GameObject go, Action onClose, bool activeFilter, GameObject extraGameObject)
        {
            AddAutoCloseComponent(go, onClose, activeFilter);
            // Runs after AddAutoCloseComponent so the component exists when
            // SetAutoCloseExtraGameObject looks for it.
            SetAutoCloseExtraGameObject(go, extraGameObject);
        }

        public static void SetAutoCloseExtraGameObject(GameObject go, GameObject extraGameObject)
        {
            AutoClosePanel panel = go.GetComponent<AutoClosePanel>();
            // With no AutoClosePanel on go, the call does nothing.
            if (panel != null)
            {
                panel.extra = extraGameObject;
            }
        }

        /// <summary>
        /// 当前输入位置是否落在 rt 上
        /// </summary>
        public static bool IsOverUI(RectTransform rt)
        {
            return UIContainsScreenPoint(rt, InputPosition);
        }

        /// <summary>
        /// rt 及其子节点的世界包围盒，忽略列表中的节点（及其子节点）
        /// </summary>
        public static Bounds GetUIBounds(RectTransform rt, List<RectTransform> ignoreRTS = null)
        {
            // hasBounds stays false until the first active node's corners seed the box, so an
            // empty or fully inactive tree returns a zero-size Bounds at the origin.
            bool hasBounds = false;
            Bounds bounds = new Bounds();
            // One four-element buffer serves the whole recursion because GetWorldCorners
            // overwrites it on every call.
            Vector3[] corners = new Vector3[4];
            EncapsulateUI(rt, ignoreRTS, corners, ref bounds, ref hasBounds);
            return bounds;
        }

        public static Bounds GetUIBounds(RectTransform rt, RectTransform ignoreRT)
        {
            List<RectTransform> ignore = new List<RectTransform>();
            ignore.Add(ignoreRT);
            return GetUIBounds(rt, ignore);
        }

        private static void EncapsulateUI(Transform tf, List<RectTransform> ignoreRTS, Vector3[] corners, ref Bounds bounds, ref bool hasBounds)
        {
            RectTransform rt = tf as RectTransform;
            // Returning before the child loop is what excludes the ignored node's subtree as well.
            if (rt != null && ignoreRTS != null && ignoreRTS.Contains(rt))
            {
                return;
            }
            // An inactive node adds no corners, but its children are still visited; they report
            // activeInHierarchy false too, so they add nothing either.
            if (rt != null && rt.gameObject.activeInHierarchy)
            {
                rt.GetWorldCorners(corners);
                for (int i = 0; i < 4; i++)
                {
                    if (!hasBounds)
                    {
                        // Starting from a zero-size box at the first corner, rather than from new
                        // Bounds(), keeps the origin out of the result.
                        bounds = new Bounds(corners[i], Vector3.zero);
                        hasBounds = true;
                    }
                    else
                    {
                        bounds.Encapsulate(corners[i]);
                    }
                }
            }
            for (int i = 0; i < tf.childCount; i++)
            {
                EncapsulateUI(tf.GetChild(i), ignoreRTS, corners, ref bounds, ref hasBounds);
            }
        }

        /// <summary>
        /// 在 XZ 平面上从 v 顺时针转到 v2 的角度，0~360
        /// </summary>
        public static float Angle_360(Vector3 v, Vector3 v2)
        {
            Vector3 a = new Vector3(v.x, 0, v.z);
            Vector3 b = new Vector3(v2.x, 0, v2.z);
            // Vector3.Angle returns 0 to 180 whatever the side; the cross product below supplies
            // the side.
            float angle = Vector3.Angle(a, b);
            // In Unity's left-handed axes, a negative cross y means v2 lies counterclockwise from
            // v seen from above. Forward (0,0,1) to right (1,0,0) gives 90; the reverse turn gives
            // 360 - 90 = 270.
            if (Vector3.Cross(a, b).y < 0)
            {
                angle = 360 - angle;
            }
            return angle;
        }

        /// <summary>
        /// 把 v 转到 v2 的旋转轴
        /// </summary>
        public static Vector3 Angle2Axis(Vector3 v, Vector3 v2)
        {
            // Parallel or opposite vectors have a zero cross product, so the axis comes out as a
            // zero vector.
            return Vector3.Cross(v, v2).normalized;
        }

        public static bool CheckTouchDown()
        {
            if (Input.GetMouseButtonDown(0))
            {
                return true;
            }
            // Any touch that began this frame counts, not only the first finger.
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 屏幕坐标（左下为原点）转为以屏幕中心为原点的坐标
        /// </summary>
        public static Vector2 ConverScreenPosition(Vector2 pos)
        {
            // On a 1920×1080 screen, (960, 540) becomes (0, 0) and (0, 0) becomes (-960, -540).
            return new Vector2(pos.x - Screen.width * 0.5f, pos.y - Screen.height * 0.5f);
        }

        /// <summary>
        /// AES 加密，密钥和向量取 key 的 MD5，结果为 Base64
        /// </summary>
        public static string Encrypt(string v, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                // PKCS7 padding in TransformFinalBlock makes the ciphertext a whole number of
                // 16-byte blocks before Base64 encoding.
                byte[] data = Encoding.UTF8.GetBytes(v);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string Decrypt(string v, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
            {
                // Throws if v is not valid Base64; a wrong key generally ends in a padding
                // exception from the decryptor.
                byte[] data = Convert.FromBase64String(v);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        private static Aes CreateAes(string key)
        {
            byte[] keyBytes;
            using (MD5 md5 = MD5.Create())
            {
                // An MD5 digest is always 16 bytes, so AES runs with a 128-bit key whatever the
                // length of key.
                keyBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            Aes aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = keyBytes;
            aes.IV = keyBytes;
            return aes;
        }

        /// <summary>
        /// 本地时间字符串（如 "2020-01-01 08:00:00"）转 Unix 时间戳（秒）
        /// </summary>
        public static int StrToUnixTimestamp(string target)
        {
            // Parsed with the invariant culture and read as local time when the string has no
            // zone; ToUniversalTime then applies the device's offset, so the same string gives
            // different stamps in different time zones.
            DateTime time = DateTime.Parse(target, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal);
            // The cast to int drops fractional seconds.
            return (int)(time.ToUniversalTime() - BaseDate).TotalSeconds;
        }

        public static Vector2 GetUIScreenPoint(RectTransform uiObj)
        {
            // Uses the object's pivot position; for an overlay canvas the camera is null, and
            // world and screen coordinates then coincide.
            return RectTransformUtility.WorldToScreenPoint(GetUICamera(uiObj), uiObj.position);
        }

        public static Vector2 GetScreenPoint(Vector3 worldPoint)
        {
            // Camera.main is looked up on every call, and the depth (z) of the screen point is
            // dropped by the Vector2 conversion.
            return Camera.main.WorldToScreenPoint(worldPoint);
        }

        public static Vector2 GetLocalPointFromScreenPoint(RectTransform uiTransform, Vector2 screenPoint)
        {
            Vector2 localPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(uiTransform, screenPoint, GetUICamera(uiTransform), out localPoint);
            // The point is in uiTransform's local space, measured from its pivot.
            return localPoint;
        }

        public static Vector2 GetTargetLocalPointFromScreenPoint(Vector3 screenPoint, RectTransform targetRT)
        {
            // Only the argument order differs; the Vector3's z is dropped when it is passed on as
            // a Vector2.
            return GetLocalPointFromScreenPoint(targetRT, screenPoint);
        }

        /// <summary>
        /// 从右往左每三位插入分隔符，如 "1234567" -> "1,234,567"
        /// </summary>
        public static string StringInsertSeparator(string input, string separator)
        {
            StringBuilder sb = new StringBuilder(input);
            // Insertions go from right to left, so positions still to come do not shift: "1234567"
            // gets separators at 4 and then at 1. Stopping at i > 0 keeps a separator off the
            // front, so "123456" becomes "123,456".
            for (int i = input.Length - 3; i > 0; i -= 3)
            {
                sb.Insert(i, separator);
            }
            return sb.ToString();
        }

        public static int GetStringLenWithoutColor(string in_str)
        {
            // Counts UTF-16 chars after the color tags are removed.
            return ColorTagRegex.Replace(in_str, string.Empty).Length;
        }

        /// <summary>
        /// 去掉颜色标签后的长度，中文等非 ASCII 字符算 2
        /// </summary>
        public static int GetChineseStringLenWithoutColor(string in_str)
        {
            string str = ColorTagRegex.Replace(in_str, string.Empty);
            int len = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // Any char above 127 counts as 2, so "ab中" gives 4.
                len += str[i] > 127 ? 2 : 1;
            }
            return len;
        }

        /// <summary>
        /// 中文字符占一个字号宽，其他字符占半个
        /// </summary>
        public static float GetChineseStringWidth(string str, float fontSize)
        {
            float width = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // At font size 20, "ab中" measures 10 + 10 + 20 = 40.
                width += str[i] > 127 ? fontSize : fontSize * 0.5f;
            }
            return width;
        }

        /// <summary>
        /// pointP（相对原点）是否在矩形内：矩形中心在 forward 方向 distanceToCenter 处，
        /// 左右半宽 distanceToLeftRight，前后半长 distanceToFrontBack（XZ 平面）
        /// </summary>
        public static bool InRectangle(Vector3 pointP, Vector3 forward, float distanceToCenter, float distanceToLeftRight, float distanceToFrontBack)
        {
            // Flattened to the ground and normalized, so distances are in world units whatever
            // forward's length.
            Vector3 f = new Vector3(forward.x, 0, forward.z).normalized;
            // Forward turned 90° clockwise seen from above: (0,0,1) gives (1,0,0). Since the test
            // takes absolute values, the side does not matter.
            Vector3 right = new Vector3(f.z, 0, -f.x);
            // Moves the origin to the rectangle's center and ignores height.
            Vector3 offset = new Vector3(pointP.x, 0, pointP.z) - f * distanceToCenter;
            // Both bounds are inclusive. With forward (0,0,1), center 5, half-width 1 and
            // half-length 2, the point (0.5,0,6) has offset (0.5,0,1) and lies inside.
            return Mathf.Abs(Vector3.Dot(offset, f)) <= distanceToFrontBack && Mathf.Abs(Vector3.Dot(offset, right)) <= distanceToLeftRight;
        }

        public static int GetLoadingSceneProgressValue()
        {
            return LoadingScreen.GetProgressValue();
        }

        public static void InitLoadingScene()
        {
            LoadingScreen.ShowLoadingInit();
        }

        public static void HideLoadingScene()
        {
            LoadingScreen.HideLoading();
        }

        public static void HideLoadContent()
        {
            LoadingScreen.HideLoadContent();
        }

        public static void SetEasyTouchAvoidAllocUpdate(bool allocUpdate)
        {
            EasyTouch.SetAvoidAllocUpdate(allocUpdate);
        }

        public static void Vibrate()
        {
            Handheld.Vibrate();
        }

        /// <summary>
        /// 摇杆角度（0 向上，顺时针）换成参考相机下的水平移动方向；in_screenZ 为屏幕纵深分量
        /// </summary>
        public static Vector3 GetMoveDir(Camera referenceCamera, float in_angle, float in_screenZ = 0f)
        {
            // Sin feeds the right axis and cos the up axis, so angle 0 follows the camera's up and
            // 90 its right.
            float rad = in_angle * Mathf.Deg2Rad;
            Transform camTf = referenceCamera.transform;
            Vector3 dir = camTf.right * Mathf.Sin(rad) + camTf.up * Mathf.Cos(rad) + camTf.forward * in_screenZ;
            // Zeroing y after combining projects the camera-relative direction onto the ground, so
            // a tilted camera's up still gives forward motion; a purely vertical combination comes
            // out zero.
            dir.y = 0;
            return dir.normalized;
        }

        public static void RotateAngle(GameObject roleObj, Camera referenceCamera, float angle)
        {
            Vector3 dir = GetMoveDir(referenceCamera, angle);
            // A zero direction leaves the rotation unchanged, since LookRotation needs a non-zero
            // vector.
            if (dir != Vector3.zero)
            {
                roleObj.transform.rotation = Quaternion.LookRotation(dir);
            }
        }

        public static string GetSystemType()
        {
            return SystemInfo.processorType;
        }

        /// <summary>
        /// 网络类型：wifi / 4g / none
        /// </summary>
        public static string GetInternetReachability()
        {
            // Local-area reachability covers both Wi-Fi and cable, and any carrier data connection
            // reports "4g" whatever its generation.
            switch (Application.internetReachability)
            {
                case NetworkReachability.ReachableViaLocalAreaNetwork:
                    return "wifi";
                case NetworkReachability.ReachableViaCarrierDataNetwork:
                    return "4g";
                default:
                    return "none";
            }
        }

        /// <summary>
        /// 第一块在用网卡的 MAC 地址，取不到时用设备唯一标识
        /// </summary>
        public static string GetMacAddressByNetworkInformation()
        {
            try
            {
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
                for (int i = 0; i < nics.Length; i++)
                {
                    // Skips interfaces that are down or loopback; the first remaining one with a
                    // non-empty address wins, in the order the system lists them.
                    if (nics[i].OperationalStatus != OperationalStatus.Up || nics[i].NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }
                    // PhysicalAddress.ToString gives hex digits with no separators.
                    string mac = nics[i].GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(mac))
                    {
                        return mac;
                    }
                }
            }
            catch (Exception e)
            {
                // A platform where the query throws falls back the same way as one with no usable
                // interface.
                Debug.LogWarning(e.Message);
            }
            // Reached when no interface qualifies or the query throws.
            return SystemInfo.deviceUniqueIdentifier;
        }

        /// <summary>
        /// result 加上 a 中不在 b 里的元素（调用方先清空 result）
        /// </summary>
        public static void CollectionMinus<T>(List<T> a, List<T> b, ref List<T> result)
        {
            for (int i = 0; i < a.Count; i++)
            {
                // Contains uses default equality, so all copies of a value in a are kept or all
                // are dropped; the work grows with a.Count times b.Count.
                if (!b.Contains(a[i]))
                {
                    result.Add(a[i]);
                }
            }
        }

        private static Camera GetUICamera(RectTransform rt)
        {
            Canvas canvas = rt.GetComponentInParent<Canvas>();
            // Takes the nearest Canvas above rt. Overlay canvases draw without a camera, and
            // RectTransformUtility reads null that way; other render modes use the canvas's
            // worldCamera.
            if (canvas == null || canvas.renderMode == RenderMode.ScreenSpaceOverlay)
            {
                return null;
            }
            return canvas.worldCamera;
        }
    }
}
