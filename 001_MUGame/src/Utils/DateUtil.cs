/*
 * Converts epoch milliseconds to a local DateTime and formats a second count as a zero-padded time
 * string.
 */
namespace Utils
{
	using System;

	public static class DateUtil
	{
		private static DateTime BaseDate = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static DateTime ToDateTime( this long miliseconds )
		{
			// Milliseconds are cut to whole seconds from the Unix epoch in UTC, then converted to
			// local time: 1500 becomes one second past the epoch.
			return (BaseDate + new TimeSpan(0, 0, 0, (int)(miliseconds / 1000))).ToLocalTime();
		}

        // int 转时间字符串 默认时分秒
        public static string toTime(this int sec, bool showHour = true, bool showSecond = true)
        {
            // Example: 3725 gives "01:02:05", or "02:05" with showHour false; hours are left out
            // whenever they are zero, so 59 gives "00:59".
            int temp = sec;
            int hh = temp / 3600;
            int mm = temp / 60;
            mm %= 60;
            temp %= 60;
            string ss_str   = showHour && hh > 0 ? (hh < 10 ? "0" : string.Empty) + hh + ":" : string.Empty;
            string mm_str   = (mm < 10 ? "0" : string.Empty) + mm + ":";
            string hh_str   = showSecond ? (temp < 10 ? "0" : string.Empty) + temp : string.Empty;

            return ss_str + mm_str + hh_str;
        }

	}
}
