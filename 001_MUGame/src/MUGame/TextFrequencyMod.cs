/*
 * Counts how often each character appears in UI text, grouped by font size. It then writes out the
 * repeated characters as a font warm-up list. Text comes in through AddText, directly or via
 * CollectUIText over a GameObject tree. The counts stay in the static headDic, so they build up
 * across calls until the process ends. WriteFrequencyFile sorts the counts first, then writes one
 * text file per size plus summary.txt. summary.txt holds C# const strings and
 * RequestCharactersInTexture lines built from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using MUCore;
namespace MUGame
{
    //统计文字出现频率
    public class TextFrequencyMod : MUModule
    {
        public static TextFrequencyMod Instance
        {
            get
            {
                return sInstance;
            }
        }

        /// <summary>
        /// Keyed by font size. It is static, so every caller and instance shares one set of counts.
        /// </summary>
        private static Dictionary<int, CharFrequencyHead> headDic = new Dictionary<int, CharFrequencyHead>();
        TextFrequencyMod mTextFrequencyManager = null;
        /// <summary>
        /// Set by the constructor, so Instance returns the most recently constructed object.
        /// </summary>
        static TextFrequencyMod sInstance = null;

        public TextFrequencyMod()
        {
            sInstance = this;
        }
        /// <summary>
        /// Only fonts named "Chinese_1" are counted; other fonts are ignored. Example: "aab" at
        /// size 20 adds a=2 and b=1 to the size-20 bucket.
        /// </summary>
        public static void AddText(string txt, Font font, int fontSize)
        {
            if (font.name == "Chinese_1")
            {
                CharFrequencyHead h;
                if (!headDic.TryGetValue(fontSize, out h))
                {
                    h = new CharFrequencyHead();
                    headDic.Add(fontSize, h);
                }
                char[] cList = txt.ToCharArray();
                for (int i = 0; i < cList.Length; i++)
                {
                    if (h.charDic.ContainsKey(cList[i]))
                    {
                        h.charDic[cList[i]]++;
                    }
                    else
                    {
                        h.charDic.Add(cList[i], 1);
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds each bucket ordered by count, highest first. WriteFrequencyFile reads the first
        /// entry as the top count.
        /// </summary>
        public static void Sort()
        {
            foreach (var v in headDic)
            {
                v.Value.charDic = v.Value.charDic.OrderByDescending(entry => entry.Value).ToDictionary(pair => pair.Key, pair => pair.Value);
            }
        }
        public static void CollectUIText(GameObject obj)
        {
            // Passing true also collects Text components on inactive children.
            Text[] textList = obj.GetComponentsInChildren<Text>(true);
            foreach (var v in textList)
            {
                if (v.font == null || v.text == string.Empty)
                    continue;
                AddText(v.text, v.font, v.fontSize);
            }
        }
        public static void WriteFrequencyFile()
        {
            Sort();

            string path = Application.persistentDataPath + "/TextFrequency/";
            Debug.Log("Text Frequency File Out: " + path);
            // Creates the folder if it is missing. Anything directly inside is then deleted;
            // subfolders are left alone because File.Exists is false for them.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            //删除之前的文件
            if (Directory.Exists(path))
            {
                string[] fileList = Directory.GetFileSystemEntries(path);
                foreach (string file in fileList)
                {
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                }
            }
            string str = string.Empty;
            string outStr = string.Empty;
            string outStr2 = "\r\nFont ch1Font = (Font)font;\r\n";
            FileStream summaryFile = new FileStream(path + "summary.txt", FileMode.Create);
            StreamWriter writer2 = new StreamWriter(summaryFile, System.Text.Encoding.Default);
            foreach (var v in headDic)
            {
                System.Collections.IDictionaryEnumerator fDice = v.Value.charDic.GetEnumerator();
                // Buckets with no characters are skipped.
                if (!fDice.MoveNext())
                {
                    continue;
                }
                // After sorting, the first value is the largest count. If it is 1, no character in
                // this size repeats, so the whole size is skipped.
                if ((int)fDice.Value > 1)
                {
                    str = string.Empty;

                    foreach (var v2 in v.Value.charDic)
                    {
                        // Only characters seen at least twice go into the output.
                        if (v2.Value > 1)
                        {
                            str += v2.Key;
                        }
                    }

                    // Example: size 20 with repeated "ab" produces public const String
                    // FONT20_STRING = @"ab";
                    outStr += "public const String FONT" + v.Key + "_STRING = @\"" + str + "\";\r\n";
                    outStr2 += "ch1Font.RequestCharactersInTexture(GameConfig.FONT" + v.Key + "_STRING, " + v.Key + ");\r\n";
                    // The file name is the size plus the number of distinct characters, singletons
                    // included, e.g. 20_57.txt.
                    FileStream f = new FileStream(path + v.Key + "_" + v.Value.charDic.Count + ".txt", FileMode.Create);
                    StreamWriter writer = new StreamWriter(f, System.Text.Encoding.Default);
                    writer.Write(str);
                    writer.Close();
                    writer.Close();
                }
            }
            writer2.Write(outStr + outStr2);
            writer2.Close();
            writer2.Close();
        }
    }
}
