// Stand-in for NGUI's Localization: the languages come from the localization data it loaded; no such
// data ships with this game, so it knows no language and the list stays empty.
public static class Localization
{
    private static string[] m_knownLanguages = new string[0];
    private static string m_language;

    public static string[] knownLanguages
    {
        get { return m_knownLanguages; }
    }

    public static string language
    {
        get { return m_language; }
        set { m_language = value; }
    }
}
