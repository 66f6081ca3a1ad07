/*
 * Strips characters the given font cannot draw from a string. The Text and InputField helpers take
 * the string and font from the component and pass them to GetRealStr.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class FontUtil
{
    public static string GetRealStrByText(Text lable)
    {
        string str = lable.text;
        Font font = lable.font;
        return GetRealStr(str, font);
    }
    public static string GetRealStrByInput(InputField input)
    {
        string str = input.text;
        Font font = input.textComponent.font;
        return GetRealStr(str, font);
    }

    public static string GetRealStr(string str, Font font)
    {
        // Glyph metrics are only filled in after the characters are requested, so this must run
        // before GetCharacterInfo.
        font.RequestCharactersInTexture(str);
        CharacterInfo charInfo;
        char[] charTempList = str.ToCharArray();
        List<char> charList = new List<char>(charTempList);

        for (int i = 0; i < charList.Count; ++i)
        {
            font.GetCharacterInfo(charList[i], out charInfo);

            //maxX = 1, maxY = 1, minX = -1, minY = -1 是不规则汉字(显示为方块)
            //非数字字母空格（算法统计出来空格是不规则的，有时候要考虑空格长度，空格不能进行删除操作）
            if (charInfo.maxX == 1 && charInfo.maxY == 1 && charInfo.minX == -1 && charInfo.minY == -1 && charList[i] != ' ' && charList[i] != 12288 )
            {
                // Stepping i back re-checks the character that shifted into this slot. For
                // example, in "A#B" where # has the (-1,-1)-(1,1) box, the result is "AB". ASCII
                // space and 12288 (U+3000, full-width space) are kept even when they have that
                // box.
                charList.RemoveAt(i);
                i--;
            }
        }

        string helperStr = string.Empty;
        for (int i = 0; i < charList.Count; ++i)
        {
            helperStr += charList[i];
        }
        return helperStr;
    }
}
