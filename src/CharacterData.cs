/*
 * Character record whose numeric stats are XOR-masked in memory. Each private int field holds
 * GameFnc.IntEncode of its value, and every property decodes on get and encodes on set, so other
 * code must go through the properties. Name, path and the sell flag stay plain public fields.
 */
using UnityEngine;

public class CharacterData{
	
	public string m_name;
	public string m_path;
	/// <summary>
	/// A field never set holds 0, so its property returns IntDecode(0), which is the XOR key itself
	/// and not 0; assign each property before reading it.
	/// </summary>
	int m_life;
    int m_power;
    int m_boost;
    int m_price;
	public bool m_sell;
	int m_skill;
	int m_skillLength;
	
	public int Life {
		
		get{ return GameFnc.IntDecode(m_life); }
		
		set{ m_life = GameFnc.IntEncode(value); }
	}

    public int Power
    {

        get { return GameFnc.IntDecode(m_power); }

        set { m_power = GameFnc.IntEncode(value); }
    }

    public int Boost
    {

        get { return GameFnc.IntDecode(m_boost); }

        set { m_boost = GameFnc.IntEncode(value); }
    }

    public int Price
    {
        get { return GameFnc.IntDecode(m_price); }

        set { m_price = GameFnc.IntEncode(value); }
    }

	public int Skill {
		
		get{ return GameFnc.IntDecode(m_skill); }
		
		set{ m_skill = GameFnc.IntEncode(value); }
	}
	
	public int SkillLength {
		
		get { return GameFnc.IntDecode(m_skillLength); }
		
		set{ m_skillLength = GameFnc.IntEncode(value);}
	}
}
