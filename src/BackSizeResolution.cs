/*
 * Sets the texture and sprite widths to 1280 times the screen aspect ratio, rounded; for example,
 * 16:9 gives 2276.
 */
using UnityEngine;

public class BackSizeResolution : MonoBehaviour
{
    [SerializeField]
    private UITexture m_texture;

    [SerializeField]
    private UISprite m_sprite;

    void Start()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        if(null != m_texture)
            m_texture.width = Mathf.FloorToInt(1280f * ratio + 0.5f) ;
        if (null != m_sprite)
            m_sprite.width = Mathf.FloorToInt(1280f * ratio + 0.5f);
    }
}
