/*
 * Static profile of the signed-in user for the session. Score and Gold store only their
 * GameFnc.IntEncode form in the backing fields and are read and written through the properties;
 * the static constructor sets the starting defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public static class UserInfo
{
    public static bool m_logIn;
    public static bool m_firstPlay;
    public static string socialD;
    public static string userName;

    public static int m_bFirstKakao;
    public static int m_bFirstFaceBook;
    public static int m_bFirstWeb;
    public static bool m_inPush;

    public static int characterID;
    public static int playTime;
    public static int myTotalRank;

    public static bool bNoAds;
    public static bool notify;

    public static string userComment;
    public static int mapIdx;

    public static int Score
    {
        get { return GameFnc.IntDecode(score); }
        set { score = GameFnc.IntEncode(value); }
    }

    public static int Gold
    {
        get { return GameFnc.IntDecode(gold); }
        set { gold = GameFnc.IntEncode(value); }
    }

    private static int score;
    private static int gold;
    public static int[] haveCharacer;
    public static Dictionary<int, bool> userCharacter;

    static UserInfo()
    {
        m_logIn = false;
        m_firstPlay = false;
        socialD = string.Empty;
        userName = string.Empty;
        characterID = 0;
        gold = 0;
        userCharacter = new Dictionary<int, bool>();
        m_inPush = false;
    }

    public static void GoldUpdate(int update)
    {
        Gold += update;

        int playerGold = Gold;
        // Every threshold passed is checked on each call, so requests repeat for all reached
        // levels: gold 60000 requests the 10000 and 50000 achievements.
        if (9999 < playerGold)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_GOLD_10000");
        }
        if (49999 < playerGold)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_GOLD_50000");
        }
        if (99999 < playerGold)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_GOLD_100000");
        }
        if (199999 < playerGold)
        {
            GooglePlay.Instance.UpdateAchievement("YOUR_ACHIEVEMENT_ID_GOLD_200000");
        }
    }
}
