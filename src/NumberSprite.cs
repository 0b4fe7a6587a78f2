/*
 * Holds sprite names for the digit glyphs 0 to 9, keyed by font size, so number displays can look
 * up the name for each digit.
 */
using UnityEngine;
using System.Collections.Generic;

public static class NumberSprite
{
    private static Dictionary<int, string[]> m_numberDic;

    static NumberSprite()
    {
        m_numberDic = new Dictionary<int, string[]>();
        // Size 30 is the only key registered; its ten slots are filled below as num_30_0 to
        // num_30_9, with the array index equal to the digit.
        m_numberDic.Add(30, new string[10]);
        string numberStr = "num_";
        string temp;
        foreach (KeyValuePair<int, string[]> itr in m_numberDic)
        {
            temp = itr.Key.ToString();
            itr.Value[0] = numberStr + temp + "_0";
            itr.Value[1] = numberStr + temp + "_1";
            itr.Value[2] = numberStr + temp + "_2";
            itr.Value[3] = numberStr + temp + "_3";
            itr.Value[4] = numberStr + temp + "_4";
            itr.Value[5] = numberStr + temp + "_5";
            itr.Value[6] = numberStr + temp + "_6";
            itr.Value[7] = numberStr + temp + "_7";
            itr.Value[8] = numberStr + temp + "_8";
            itr.Value[9] = numberStr + temp + "_9";
        }
    }
    
    public static string[] GetNumberStrList(int size)
    {
        // Returns the shared array itself; an unregistered size throws KeyNotFoundException.
        return m_numberDic[size];
    }

    public static string GetNubmerStr(int size, int number)
    {
        // Unlike GetNumberStrList, an unknown size logs a message and returns an empty name;
        // number must still be 0 to 9.
        if (!m_numberDic.ContainsKey(size))
        {
            Debug.Log(size + " : is not Size ( HudNumberSprite : 27 ) ");
            return string.Empty;
        }
        return m_numberDic[size][number];
    }
}
