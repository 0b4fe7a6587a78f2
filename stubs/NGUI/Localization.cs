// Stand-in for NGUI's Localization: the languages are the columns after "KEY" in the header row of the
// localization data in Resources (Localization.txt), read on first use; the language starts at the first.
using UnityEngine;

public static class Localization
{
    private static string[] m_knownLanguages;
    private static string m_language;

    public static string[] knownLanguages
    {
        get { Load(); return m_knownLanguages; }
    }

    public static string language
    {
        get { Load(); return m_language; }
        set { Load(); m_language = value; }
    }

    private static void Load()
    {
        if (m_knownLanguages != null)
        {
            return;
        }
        TextAsset data = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
        string[] columns = (data == null ? "KEY" : data.text.Split('\n')[0].Trim()).Split(',');
        m_knownLanguages = new string[columns.Length - 1];
        System.Array.Copy(columns, 1, m_knownLanguages, 0, m_knownLanguages.Length);
        m_language = m_knownLanguages.Length > 0 ? m_knownLanguages[0] : null;
    }
}
