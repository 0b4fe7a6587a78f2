/*
 * Animates the player's material. A blink cycles the _TintColor alpha between 0.4 and 0.25, a
 * finish eases it to 0.5 and then stops, and Disappear shifts the _BlendTex offset. Update calls
 * whichever step function is current, switching delegates instead of branching.
 */
using UnityEngine;

public class PlayerRenderCtrl : MonoBehaviour {
    private const float lerpSpeed = 5f;
    private const float minAlpha = 0.25f;
    private const float maxAlpha = 0.5f;


    private const string tintColorStr = "_TintColor";
    private const string blendTexStr = "_BlendTex";
    

    [SerializeField]
    private Renderer m_renderer;
    
    private delegate void FncPointer();
   
    private FncPointer UpdateFnc;

    private float m_startLerp;
    private float m_endLerp;

    private float m_time;

    private Color m_defulatColor;

    void Awake()
    {
        UpdateFnc = VoidFnc;
    }
    
    // Use this for initialization
	void Start () {
        // Starting alpha is 0.5, the same value BlingFinish eases back to.
        m_defulatColor = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        Disappear(1);
	}
	
	// Update is called once per frame
	void Update () {
        UpdateFnc();
	}

    public void BlingStart()
    {
        UpdateFnc = BlingFnc;
        m_time = 0;
        m_startLerp = 0.4f;
        m_endLerp = minAlpha;
    }

    public void BlingFinish()
    {
        m_time = 0;
        m_startLerp = m_defulatColor.a;
        m_endLerp = maxAlpha;
        UpdateFnc = BlingFinishFnc;   
    }

    private void VoidFnc()
    {
    }

    private void BlingFnc()
    {
        // With lerpSpeed 5, each half-cycle lasts about 0.2 s. Once t passes 1 the ends swap, so
        // the alpha moves back and forth.
        m_time += Time.deltaTime * lerpSpeed;
        m_defulatColor.a = Mathf.Lerp(m_startLerp, m_endLerp, m_time);
        m_renderer.material.SetColor(tintColorStr, m_defulatColor);

        if (m_time > 1)
        {
            float tValueSave = m_startLerp;
            m_startLerp = m_endLerp;
            m_endLerp = tValueSave;
            m_time = 0;
        }
    }

    private void BlingFinishFnc()
    {
        m_time += Time.deltaTime * lerpSpeed;
        m_defulatColor.a = Mathf.Lerp(m_startLerp, m_endLerp, m_time);
        m_renderer.material.SetColor(tintColorStr, m_defulatColor);

        // The finish runs for one pass of about 0.2 s, then Update goes idle.
        if (m_time > 1)
            UpdateFnc = VoidFnc;
    }

    public void Disappear(float fValue)
    {
        // The clamped value shifts down by 0.5, so 0 becomes -0.5 and 1 becomes 0.5.
        fValue = Mathf.Clamp(fValue, 0, 1);
        fValue -= 0.5f;

        m_renderer.material.SetTextureOffset(blendTexStr, new Vector2(0, fValue));
    }
}
