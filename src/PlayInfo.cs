/*
 * Static state of one play run. PassStep, PlayMoney, Power and Boost keep only the
 * GameFnc.IntEncode form in their backing fields, so those fields must be read and written through
 * the properties. Init sets the run from the chosen character's table row and records the start
 * time used for play-time totals; ContinueInit refills life and clears run money for a continue.
 */
using UnityEngine;
public class PlayInfo : MonoBehaviour
{
    public static int MoneyMultiply = 1;
    public static int UserLife;

    public static int PassStep
    {
        get { return GameFnc.IntDecode(passStep); }
        set { passStep = GameFnc.IntEncode(value); }
    }

    public static int PlayMoney
    {
        get { return GameFnc.IntDecode(playMoney); }
        set { playMoney = GameFnc.IntEncode(value); }
    }

    public static int Power
    {
        get { return GameFnc.IntDecode(power); }
        set { power = GameFnc.IntEncode(value); }
    }

    public static int Boost
    {
        get { return GameFnc.IntDecode(boost); }
        set { boost = GameFnc.IntEncode(value); }
    }

    private static int passStep;
    public static int playLevel;
    public static float startTime;
    private static int playMoney;
    private static int power;
    private static int boost;
    public static int m_continueCount;
    public static int m_continueGold;
    public static int m_failUpdateGold;
    public static bool m_usingItemSkipBoost;
    public static bool m_usingSkipBoost;

    public static void Init()
    {
        CharacterData t_data = TableData.m_characterTable[UserInfo.characterID];

        UserLife = t_data.Life;
        Power = t_data.Power;
        Boost = t_data.Boost;

        PassStep = 0;
		PlayMoney = 0;
		playLevel = 1;
        m_continueCount = 0;

        startTime = Time.time;
        m_continueGold = PlayDefine.ContinueGold;
    }

    public static void ContinueInit()
    {
        UserLife = TableData.m_characterTable[UserInfo.characterID].Life;
        PlayMoney = 0;
    }

    public static void TakeMoney(int gold)
    {
		// Example: 5 gold with MoneyMultiply 2 adds 10.
		PlayMoney += gold * MoneyMultiply;
    }

    public static void RecoveryLife()
    {
        int tempLife = UserLife;
        int maxLife = TableData.m_characterTable[UserInfo.characterID].Life;
        
        // Adds one life, capped at the character's table value: 3 of a maximum 3 becomes 4, then
        // is cut back to 3.
        tempLife++;
        tempLife = tempLife > maxLife ? maxLife : tempLife;

        UserLife = tempLife;
    }
}
