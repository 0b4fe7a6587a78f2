/*
 * Scrolls and blends a map background drawn by one renderer's material. Start loads the current
 * map's main texture from its table entry and resets the mask offset. SetHeight scrolls the main
 * texture, while BlendTex and ViewOgrTex begin a mask-offset slide that Update runs through the
 * BlendFnc delegate until it finishes and swaps back to the empty function. Awake sets the static
 * Instance and OnDestroy clears it. If SetDefaultSize changes the scale after Start,
 * m_offsetRevision keeps the reciprocal of the old scale.
 */
using UnityEngine;

public class BackGroundMap : MonoBehaviour 
{
	private delegate void FncPointer();
	
	const string mainTexStr = "_MainTex";
	const string blendTexStr = "_BlendTex";
	const string maskTexStr = "_MaskTex";
	
	private static BackGroundMap m_instance;
	[SerializeField]	Renderer m_renderer;
	[SerializeField]	Texture2D[] m_blendTex;
	private Vector2 m_offset;
	private Vector2 m_defualtOffset;
	private Vector2 m_startOffset;
	private Vector2 m_blendOffset;
	/// <summary>
	/// Holds either P_VoidFnc (idle) or P_MapBlend (sliding), so swapping it changes Update's
	/// per-frame work without needing a flag.
	/// </summary>
	private FncPointer BlendFnc;

	private float m_blendTime;
	private float m_lerpSpeed;
	private float m_offsetRevision;
	
	private int m_texIdx;
	private int m_blendTexLength;

	public static BackGroundMap Instance { get { return m_instance; } }
	
	void Awake()
	{
		m_offset = Vector2.zero;
		// Mask offset (0,-1) is the resting position that Init and ViewOgrTex return to, while
		// BlendTex slides toward (0,1).
		m_defualtOffset = new Vector2(0f, -1f);
		m_blendOffset = m_defualtOffset;
		m_instance = this;
	}
	
	void OnDestroy()
	{
		m_instance = null;
	}
	
	void Start()
	{
		MapData data = TableData.m_mapDataTable[ UserInfo.mapIdx ];
		
		// The resource path is the table entry's path and file name joined directly.
		Texture2D mainTex = (Texture2D)Resources.Load( data.m_path + data.m_fileName );
		m_renderer.material.SetTexture(mainTexStr, mainTex);
		m_renderer.material.SetTextureOffset(maskTexStr, m_blendOffset);
		
		// Converts world height into texture-offset units: with a scale x of 10, a height of 5
		// becomes offset 0.5.
		m_offsetRevision = 1 / transform.localScale.x;
		
		BlendFnc = new FncPointer(P_VoidFnc);
		m_texIdx = 0;
		m_blendTexLength = m_blendTex.Length;
	}
	
	void Update()
	{
		BlendFnc();
	}
	
	public void SetHeight(float y)
	{
		// Only y changes, because x stays at the zero set in Awake.
		m_offset.y = y * m_offsetRevision;
		m_renderer.material.SetTextureOffset(mainTexStr, m_offset);
	}
	
	public void SetDefaultSize(float cameraSize)
	{
		
		Vector3 size = Vector3.one;
		
		// The width shown by an orthographic camera is twice aspect times size. For example, a
		// 16:9 screen with size 5 gives viewX 8.89, a width of 17.78 and a height of 35.56.
		float ratio = (float)Screen.width / (float)Screen.height;
		
		float viewX = ratio * cameraSize;
		
		size.x = viewX * 2f;
		
		size.y = size.x * 2f;
		
		DecoElement.viewXPos = viewX;
		
		transform.localScale = size;
	}
	
	public void Init()
	{
		m_blendOffset = m_defualtOffset;
		m_renderer.material.SetTextureOffset(maskTexStr, m_blendOffset);
		
		BlendFnc = new FncPointer(P_VoidFnc);
		m_texIdx = 0;
	}
	
	public void BlendTex()
	{
		BlendFnc = new FncPointer(P_MapBlend);
		m_blendTime = 0f;		
		
		// Shows the texture at m_texIdx first and then advances the index with wrap, so three
		// textures cycle 0, 1, 2, 0.
		m_renderer.material.SetTexture(blendTexStr, m_blendTex[m_texIdx]);
		// Starting from the current mask offset lets a blend begun mid-slide continue from there
		// instead of jumping.
		m_startOffset = m_renderer.material.GetTextureOffset(maskTexStr);
		m_blendOffset = new Vector2(0f, 1f);
		
		m_lerpSpeed = 1f;
		
		m_texIdx++;
		m_texIdx %= m_blendTexLength;
	}
	
	public void NextIdx()
	{
		// Advances the cycle by one texture without starting a blend.
		m_texIdx++;
		m_texIdx %= m_blendTexLength;
	}
	
	public void ViewOgrTex()
	{
		BlendFnc = new FncPointer(P_MapBlend);
		m_blendTime = 0f;
		
		m_startOffset = m_renderer.material.GetTextureOffset(maskTexStr);
		
		m_blendOffset = m_defualtOffset;
		
		// Twice BlendTex's rate, so the slide back takes about half a second instead of one.
		m_lerpSpeed = 2f;
	}
	
	
	
	private void P_VoidFnc()	{		}
	
	private void P_MapBlend()
	{
		// Vector2.Lerp clamps t to [0,1], so at speed 1 the slide takes about one second, and the
		// frame after t passes 1 restores the idle function.
		m_blendTime += Time.deltaTime * m_lerpSpeed;
		m_renderer.material.SetTextureOffset(maskTexStr, Vector2.Lerp(m_startOffset, m_blendOffset, m_blendTime));
		
		if (m_blendTime > 1f)
		{
			m_blendTime = 0f;
			BlendFnc = new FncPointer(P_VoidFnc);
		}
	}
}
