/*
 * Animates a sprite sheet on a renderer by moving the texture offset. The sheet is a grid of
 * m_spriteSizeX by m_spriteSizeY cells, split into m_aniStateLength equal horizontal bands, one
 * per animation state, read left to right and top to bottom. AniStateLength must be set before
 * Init, and Init must run before AniPlay, ViewFrame or ChangeTexture, since Init fills the
 * material and the offsets. Update calls FramUpdateFnc, which AniPlay and AniStop switch between
 * frame stepping and an empty method.
 */
using UnityEngine;

public class TextureSprite : MonoBehaviour
{
    private const string mainTexStr = "_MainTex";
    [SerializeField] private int m_spriteSizeX;
    [SerializeField] private int m_spriteSizeY;
    [SerializeField] private bool m_autoPlay;

    public delegate void FncPoninter();
    private FncPoninter FramUpdateFnc;
    public FncPoninter FinishCallBack;

    private int m_aniStateLength;
    private float m_yOffSet;
    private int m_aniMaxFrame;

    private float m_xFrameOffSet;
    private float m_yFrameOffSet;
    private Vector2 m_aniOffSet;

    private int m_currAniFrame;
    private int m_currAniState;

    [SerializeField]
    private Renderer m_renderer;
    private Material m_material;

    private bool m_isInit;

    private float m_aniSpeed;
    private float m_frameSpeed;
    private float m_checkTime;

    public int AniStateLength { set { m_aniStateLength = value; } }
    public bool IsInit { get { return m_isInit; } }
    public float AniSpeed { get { return m_aniSpeed; } }

    private bool m_bLoop;
    public bool Loop { set { m_bLoop = value; } }

    public void ChangeTexture(Texture2D tex)
    {
        m_material.mainTexture = tex;
    }

    public void SetActive(bool act)
    {
        enabled = act;
        m_renderer.enabled = act;
    }

    public void SetMainTexture(Texture2D texture)
    {
        m_renderer.material.SetTexture(mainTexStr, texture);
    }

    public void Init(float frameLength)
    {
        Vector2 scaleVector = new Vector2(1f / m_spriteSizeX, 1f / m_spriteSizeY);
        m_renderer.material.SetTextureScale(mainTexStr, scaleVector);
        m_material = m_renderer.material;

        // Example: a 4x4 sheet with 2 states gives 8 frames per state, a band height of 0.5, a row
        // height of 0.25 and a cell width of 0.25; frameLength is the time for a whole state.
        m_aniMaxFrame = m_spriteSizeX * m_spriteSizeY / m_aniStateLength;

        m_yOffSet = 1f / m_aniStateLength;
        m_frameSpeed = frameLength / m_aniMaxFrame;

        m_xFrameOffSet = 1f / m_spriteSizeX;
        m_yFrameOffSet = m_yOffSet / (m_aniMaxFrame / m_spriteSizeX);
        m_aniSpeed = frameLength;
        m_isInit = true;
	}

    public void ChangeFrameSpeed(float frameLength)
    {
        m_frameSpeed = frameLength / m_aniMaxFrame;
        m_aniSpeed = frameLength;
    }

    public void AniPlay(int aniState)
    {
        m_currAniFrame = 0;
        m_currAniState = aniState;

        m_aniOffSet.x = 0f;
        // Offsets count from the bottom, so the band of state 0 sits at the top: on that sheet,
        // state 0 frame 0 gives y 0.75 and frame 4 gives y 0.5.
        m_aniOffSet.y = m_yOffSet * (m_aniStateLength - 1 - m_currAniState) + m_yFrameOffSet * (1 - (m_currAniFrame / m_spriteSizeX));

        m_material.SetTextureOffset(mainTexStr, m_aniOffSet);
        m_checkTime = 0f;
        FramUpdateFnc = P_UpdateFrame;
    }

    public void ViewFrame(int viewFrame, int aniState = 0)
    {
        m_aniOffSet.x = viewFrame % m_spriteSizeX * m_xFrameOffSet;
        m_aniOffSet.y = m_yOffSet * (m_aniStateLength - 1 - aniState) + m_yFrameOffSet * (1 - (viewFrame / m_spriteSizeX));

        m_material.SetTextureOffset(mainTexStr, m_aniOffSet);
    }

    public void AniStop()
    {
        FramUpdateFnc = P_VoidFnc;
    }

    private void P_VoidFnc()
    {
    }

    private void P_UpdateFrame()
    {
        m_checkTime += Time.deltaTime;
        // At most one frame per Update; leftover time is kept by subtracting m_frameSpeed.
        if (m_checkTime > m_frameSpeed)
        {
            m_currAniFrame++;
            if (m_currAniFrame == m_aniMaxFrame)
            {
                if (m_bLoop)
                {
                    m_currAniFrame = 0;
                }
                else
                {
                    // Without looping the last frame stays shown, and FinishCallBack runs once and
                    // is then cleared.
                    m_currAniFrame--;
                    if (FinishCallBack != null)
                    {
                        FinishCallBack();
                        FinishCallBack = null;
                    }
                }
            }
            m_aniOffSet.x = m_currAniFrame % m_spriteSizeX * m_xFrameOffSet;
            m_aniOffSet.y = m_yOffSet * (m_aniStateLength - 1 - m_currAniState) + m_yFrameOffSet * (1 - (m_currAniFrame / m_spriteSizeX));

            m_material.SetTextureOffset(mainTexStr, m_aniOffSet);
            m_checkTime -= m_frameSpeed;
        }
    }

    private void Awake()
    {
        if (FramUpdateFnc == null)
        {
            FramUpdateFnc = P_VoidFnc;
        }
        if (m_autoPlay)
        {
            // Auto play treats the whole sheet as one looping state lasting 0.5 seconds.
            Loop = true;
            AniStateLength = 1;
            Init(0.5f);
            AniPlay(0);
        }
    }

    private void Update()
    {
        FramUpdateFnc();
    }
}
