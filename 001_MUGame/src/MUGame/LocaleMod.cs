/*
 * Looks up localized text from the resource manager and fills placeholders with string.Format,
 * returning the key itself when no text is found. ParseFormatInfo scans a template for
 * brace-delimited placeholders and writes them into a FormatInfo buffer the caller supplies,
 * counting finished entries through its ref parameter. getCombat turns a number into a tag for
 * each digit.
 */
using System.Collections.Generic;
using UnityEngine;
using MUEngine;
using System.Reflection;
using MUCore;
using MUCore.UI;

namespace MUGame
{
    internal class LocaleMod : MUModule
    {

        /// <summary>
        /// One placeholder read by ParseFormatInfo: table name, column name and numeric ID from
        /// "{table,column,id}", plus a number-format ID when a '$' came before the opening brace.
        /// </summary>
        private class FormatInfo
        {
            public string TableName { get; set; }
            public string ColumnName { get; set; }
            public int ID { get; set; }
            public bool NeedNumberFormat { get; set; }
            public int NumberFormatID { get; set; }
        }
        private const int MAX_FORMAT_COUNT = 32;
        private static FormatInfo[] formatBuffer;

        public LocaleMod()
        {

        }

        /// <summary>
        /// A null or empty lookup result returns the key unchanged; with no arguments the stored
        /// text is returned as is, so literal braces in it never reach string.Format.
        /// </summary>
        public static string GetString(string key,params object[] values)
        {
            string value = MURoot.ResMgr.GetStringByKey(key);
            if (string.IsNullOrEmpty(value))
            {
                return key;
            }
            if (values.Length == 0)
            {
                return value;
            }
            value = string.Format(value, values);
            return value;
        }

        public static string GetStringFromTable(int id,params object[] values)
        {
            return null;
        }


        /// <summary>
        /// Formats only when at least one argument is given, e.g. ("{0} left", 3) gives "3 left"; a
        /// null or empty argument array returns message untouched.
        /// </summary>
        public static string GetStringFromTable(string message, params object[] values)
        {
            if (values != null && values.Length > 0)
            {
                return string.Format(message, values);
            }

            return message;
        }

        /// <summary>
        /// Outside braces, '{' starts a placeholder and '$' marks the current entry for number
        /// formatting; inside, text builds up until ',' stores TableName and then ColumnName, and
        /// '}' parses ID. Without the '$' mark the entry ends at '}'; with it, reading goes on to
        /// the next '$', and the digits before it become NumberFormatID. Example:
        /// "${Item,Name,5}3$" gives TableName Item, ColumnName Name, ID 5, NumberFormatID 3 and
        /// raises cnt by 1.
        /// </summary>
        private static void ParseFormatInfo(FormatInfo[] buffer, string data, ref int cnt)
        {
            System.Text.StringBuilder sb = null;
            char[] cs = data.ToCharArray();
            int state = 0;
            bool begin = false;
            // The first entry always goes to buffer[0] and each finished entry moves on to
            // buffer[cnt], so buffer needs non-null slots up to one past the last entry.
            FormatInfo info = buffer[0];
            for (int i = 0; i < cs.Length; i++)
            {
                char c = cs[i];
                if (!begin)
                {
                    if (c == '{')
                    {
                        begin = true;
                        sb = new System.Text.StringBuilder();

                    }
                    else if (c == '$')
                    {
                        info.NeedNumberFormat = true;
                    }

                }
                else
                {
                    if (c == ',')
                    {
                        switch (state)
                        {
                            case 0:
                                info.TableName = sb.ToString();
                                break;
                            case 1:
                                info.ColumnName = sb.ToString();
                                break;

                        }
                        state++;
                        sb = new System.Text.StringBuilder();
                    }
                    else if (c == '}')
                    {
                        info.ID = int.Parse(sb.ToString());
                        if (!info.NeedNumberFormat)
                        {
                            begin = false;
                            cnt++;
                            state = 0;
                            info = buffer[cnt];
                            // Resets the next slot's flag so a value left in a reused buffer
                            // doesn't mark it for number formatting.
                            info.NeedNumberFormat = false;
                        }
                        else
                        {
                            sb = new System.Text.StringBuilder();
                        }

                    }
                    else if (c == '$')
                    {
                        info.NumberFormatID = int.Parse(sb.ToString());
                        begin = false;
                        cnt++;
                        state = 0;
                        info = buffer[cnt];
                        info.NeedNumberFormat = false;
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
            }

        }

        /// <summary>
        /// Puts ":ZL" before each character of the decimal text, e.g. 305 becomes ":ZL3:ZL0:ZL5"; a
        /// negative value also tags its minus sign.
        /// </summary>
        public static string getCombat(int combat)
        {
            string number = combat.ToString();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            for (int i = 0; i < number.Length; i++)
            {
                builder.Append(":ZL").Append(number[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Codes 0 to 3 map in order to table IDs 1000002 to 1000005 through
        /// GetStringFromTable(int); any other code returns null.
        /// </summary>
        public static string GetPKStateString(int param)
        {
            switch (param)
            {
                case 0:
                    return LocaleMod.GetStringFromTable(1000002);

                case 1:
                    return LocaleMod.GetStringFromTable(1000003);

                case 2:
                    return LocaleMod.GetStringFromTable(1000004);

                case 3:
                    return LocaleMod.GetStringFromTable(1000005);

                default:
                    return null;
            }
        }

        private static object[] getParam = new object[1];
        private static Dictionary<string, MethodInfo> tableGetFunc = new Dictionary<string, MethodInfo>();
        private static Dictionary<string, FieldInfo> attrGetFunc = new Dictionary<string, FieldInfo>();
    }

}
