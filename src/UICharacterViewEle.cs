/*
 * One character image in the strip. It holds the character ID, sizes its texture to keep the
 * aspect ratio, fades to half opacity when the character isn't owned, and slides to a new x
 * position with its TweenPosition.
 */
using UnityEngine;

//메인 씬 캐릭터 관리

public class UICharacterViewEle : MonoBehaviour
{
    //캐릭터 텍스처 
    [SerializeField]
    private UITexture m_uiTexture;

    //위치 이동 트위너
    [SerializeField]
    private TweenPosition m_tweenPos;

    //캐릭터 번호
    public int m_characterID;

    private Transform m_myTrs;

    private Color m_defaultColor;


    private void Awake()
    {
        m_myTrs = this.transform;

        // The texture's starting colour is kept so that enable and disable change only the alpha.
        m_defaultColor = m_uiTexture.color;

    }

    public void SetTexture(Texture2D tex)
    {
        m_uiTexture.mainTexture = tex;
        // Width follows the texture's aspect ratio at the widget's current height, rounded.
        // Example: a 512×1024 texture at height 600 gives a width of 300.
        m_uiTexture.width = Mathf.FloorToInt((float)tex.width / tex.height * m_uiTexture.height + 0.5f);
    }

    //캐릭터 선택 가능 1f;
    public void SetEnable()
    {
        m_defaultColor.a = 1f;
        m_uiTexture.color = m_defaultColor;
    }


    //캐릭터 선택 안됨 0.5f;
    public void SetDiable()
    {
        m_defaultColor.a = 0.5f;
        m_uiTexture.color = m_defaultColor;
    }

    public void InitTransform(Transform parent, Vector3 localPos)
    {
        if (null == m_myTrs)
        {
            m_myTrs = this.transform;
        }

        m_myTrs.parent = parent;
        m_myTrs.localPosition = localPos;
        m_myTrs.localRotation = Quaternion.identity;
        m_myTrs.localScale = Vector3.one;
    }

    public void MoveTween(float reachPos)
    {
        // The target keeps y and z at 0. The tween restarts from the current position, so a move
        // that interrupts another starts from where the element is.
        Vector3 endPos = Vector3.zero;
        endPos.x = reachPos;

        m_tweenPos.from = m_myTrs.localPosition;
        m_tweenPos.to = endPos;
        m_tweenPos.ResetToBeginning();

        m_tweenPos.enabled = true;
    }
}
