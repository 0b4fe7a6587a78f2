// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UILabel, UITexture):
// nothing is drawn; each widget keeps the values set on it (colour, alpha, size, text, sprite, fill).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color m_color = Color.white;
    [SerializeField] protected int m_width = 100;
    [SerializeField] protected int m_height = 100;

    public Color color
    {
        get { return m_color; }
        set { m_color = value; }
    }

    public override float alpha
    {
        get { return m_color.a; }
        set { m_color.a = value; }
    }

    public int width
    {
        get { return m_width; }
        set { m_width = value; }
    }

    public int height
    {
        get { return m_height; }
        set { m_height = value; }
    }

    public void SetDimensions(int w, int h)
    {
        m_width = w;
        m_height = h;
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] protected float m_fillAmount = 1f;
    [SerializeField] protected bool m_invert;

    public float fillAmount
    {
        get { return m_fillAmount; }
        set { m_fillAmount = Mathf.Clamp01(value); }
    }

    public bool invert
    {
        get { return m_invert; }
        set { m_invert = value; }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] private string m_spriteName;

    public string spriteName
    {
        get { return m_spriteName; }
        set { m_spriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture m_texture;
    [SerializeField] private Rect m_uvRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture
    {
        get { return m_texture; }
        set { m_texture = value; }
    }

    public Rect uvRect
    {
        get { return m_uvRect; }
        set { m_uvRect = value; }
    }
}

public class UILabel : UIWidget
{
    public int fontSize = 16;
    [SerializeField] private string m_text = "";

    public string text
    {
        get { return m_text; }
        set { m_text = value ?? ""; }
    }

    // 글자에 맞춰 크기를 정한다: 반각 글자는 fontSize 의 반, 나머지(한글 등)는 fontSize, 줄마다 fontSize 높이
    public void MakePixelPerfect()
    {
        // NGUI measures the text with the label's font, while this stub does not: '안녕\nhi' at
        // fontSize 16 gives line widths 32 and 16, so the label becomes 32 wide and 32 high.
        string[] lines = m_text.Split('\n');
        float maxWidth = 0f;
        for (int i = 0; i < lines.Length; i++)
        {
            float lineWidth = 0f;
            foreach (char c in lines[i])
            {
                lineWidth += (c < 0x1100) ? fontSize * 0.5f : fontSize;
            }
            maxWidth = Mathf.Max(maxWidth, lineWidth);
        }
        SetDimensions(Mathf.CeilToInt(maxWidth), lines.Length * fontSize);
    }
}
