/*
 * Fades a full-screen sprite between transparent and opaque to cover scene changes. It is created
 * on first use from a Resources prefab and kept across scenes. FadeIn and FadeOut set the start
 * and end alpha and switch the per-frame BlendFnc to the blend step. When the blend passes its
 * end, the step reverts to a no-op and FinishCallBack fires once.
 */
using UnityEngine;

public class SceneBlend : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer m_blendRender;

    public delegate void FncPointer();
    public FncPointer FinishCallBack;
    public FncPointer BlendFnc;

    private Color m_renderColor;
    private float m_blendTime;
    private float m_startAlpha;
    private float m_endAlpha;

    private float m_blendSpeed = 3f;

    private GameObject m_myObj;

    private static SceneBlend instance;
    public static SceneBlend Instance
    {
        get 
        {
            // The instance starts inactive, and m_myObj is recorded so Enable, Disable and the
            // fades can toggle it. Start runs only when the object first becomes active.
            if (instance == null)
            {
                GameObject obj = (GameObject)Instantiate(Resources.Load("BlandCamera"));
                instance = obj.GetComponent<SceneBlend>();
                instance.m_myObj = obj;
                obj.SetActive(false);
            }
            return instance;
        }
    }

    public void Enable()
    {
        m_myObj.SetActive(true);
    }

    public void Disable()
    {
        m_myObj.SetActive(false);
    }

    public void FadeIn()
    {
        m_myObj.SetActive(true);
        m_renderColor = m_blendRender.color;
        BlendFnc = P_Blend;
        // A fade-in starts from the current alpha unless the sprite is already opaque, in which
        // case it restarts at 0. Alpha 0.4 fades from 0.4 to 1; alpha 1 fades from 0 to 1. FadeOut
        // mirrors this toward 0.
        m_startAlpha = m_renderColor.a == 1f ? 0f : m_renderColor.a;
        m_endAlpha = 1f;
        m_blendTime = 0f;
        m_renderColor.a = m_startAlpha;
        m_blendRender.color = m_renderColor;
    }

    public void FadeOut()
    {
        m_myObj.SetActive(true);
        m_renderColor = m_blendRender.color;
        BlendFnc = P_Blend;
        m_startAlpha = m_renderColor.a == 0f ? 1f : m_renderColor.a;
        m_endAlpha = 0f;
        m_blendTime = 0f;
        m_renderColor.a = m_startAlpha;
        m_blendRender.color = m_renderColor;
    }

    private void P_VoidFnc()
    {}

    private void P_Blend()
    {
        // Unscaled time keeps fades running even at Time.timeScale 0. With speed 3, a fade lasts
        // about a third of a second.
        m_blendTime += Time.unscaledDeltaTime * m_blendSpeed;
        if (m_blendTime > 1f)
        {
            BlendFnc = P_VoidFnc;
            if (FinishCallBack != null)
            {
                // The callback is cleared before it is called, so it can start another fade and
                // set a new callback, as LogInManager.FadeInFinish does, without that being
                // erased.
                FncPointer func = FinishCallBack;
                FinishCallBack = null;
                func();
            }
        }

        // Mathf.Lerp clamps its factor, so the frame that overshoots 1 still lands exactly on the
        // end alpha.
        m_renderColor.a = Mathf.Lerp(m_startAlpha, m_endAlpha, m_blendTime);
        m_blendRender.color = m_renderColor;
    }

    void Awake()
    {
        // Update calls BlendFnc every frame, so it must start as the no-op rather than null.
        BlendFnc = P_VoidFnc;
    }

    void Start()
    {
        Transform trs = m_blendRender.transform;
        Vector3 scale = trs.localScale;
        float screenRatio = (float)(Screen.width) / (float)(Screen.height);
        // Width becomes twice the aspect ratio times the prefab scale, rounded to a whole number,
        // and height keeps the screen's proportion. For example, scale 1 at 16:9 gives x = 4 (from
        // 3.56) and y = 2.25.
        scale.x = Mathf.FloorToInt(scale.x * screenRatio * 2f + 0.5f) ;
        scale.y = scale.x * ((float)Screen.height / (float)Screen.width);
        trs.localScale = scale;

        DontDestroyOnLoad(m_myObj);
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Update()
    {
        BlendFnc();
    }
}
