/*
 * Builds and scrolls the horizontal strip of character images in the menu. CreateCharacterList
 * runs once the table data is loaded. It creates one element per character whose texture exists,
 * dims the unowned ones and records ownership in UserInfo.userCharacter. m_currViewIdx is the
 * strip position of the shown character. LeftMove and RightMove shift it, tween every element
 * relative to it and update the menu buttons. SelectCurrCharacter passes the shown character to
 * MenuMgr.CharacterChange, and ChangeCahracterSuccess stores it as the user's character.
 */
using UnityEngine;

//메인 씬 캐릭터 관리

public class UICharacterView : MonoBehaviour
{
    //하위 텍스처 목록
    private const string textureNameStr = "main";

    //모델 으로 나가는 공간
    private const float modelSpace = 670f;

    [SerializeField]
    private GameObject m_viewPrefab;
	
	//캐릭터 선택창을 칠한 버튼
	[SerializeField]
	private CharcterButtonCtrl m_chrButtonCtrl;

    //캐릭터 갯수
    private int m_length;

    //메뉴 버튼
    [SerializeField]
    private UI_Menu_Buttom m_menuButton;

    //캐릭터 
    private UICharacterViewEle[] m_viewElements;

    //현재 보이는 캐릭터
    private int m_currViewIdx = 0;
    public int CurrViewIdx { get { return m_currViewIdx; } }

    //현재 캐릭터 아이디
    public int CurrCharacterID { get { return m_viewElements[m_currViewIdx].m_characterID; } }

    public UICharacterViewEle GetChracterElement(int viewIdx)
    {
        return m_viewElements[viewIdx];
    }

    private Transform m_myTrs;
    private void Awake()
    {
        m_myTrs = this.transform;
    }

    public void Init() 
    {
        //캐릭터 생성
        if (TableData.IsDone)
        {
            CreateCharacterList();
        }
        else
        {
            // If the table isn't loaded yet, creation is deferred to the table's wait callback.
            TableData.WaitCallBack = CreateCharacterList;
        }

        if (null == m_myTrs)
        {
            m_myTrs = this.transform;
        }
    }

    public void Relese()
    {
        if (null != m_viewElements)
        {
            // The loop runs to m_length, the number of created elements, since the slots beyond it
            // were never filled.
            for (int viewCnt = 0; viewCnt < m_length; viewCnt++)
            {
                //자과 텍스처 릴리스
                Destroy(m_viewElements[viewCnt].gameObject);
                m_viewElements[viewCnt] = null;
            }
            m_viewElements = null;
        }
    }

    private void CreateCharacterList()
    {
        m_length = TableData.m_characterTable.Count;
        m_viewElements = new UICharacterViewEle[m_length];


        m_currViewIdx = UserInfo.characterID;

        string texPath;
        CharacterData charData;
        Texture2D tex;
        UICharacterViewEle charElement;
        int viewIdx = 0;
        for (int viewCnt = 0; viewCnt < m_viewElements.Length; viewCnt++)
        {
            charData = TableData.m_characterTable[viewCnt];
            texPath = charData.m_path + textureNameStr;

            tex = (Texture2D)Resources.Load(texPath);
            // A character without a texture lowers m_length by one, and the array keeps trailing
            // null slots. Example: four characters, character 1 has no texture, current ID 3. The
            // strip holds IDs 0, 2 and 3 at indices 0 to 2, m_length is 3 and m_currViewIdx is 2.
            if (null == tex)
            {
                //텍스처 없는 캐릭터는 빼고 앞으로 당김
                m_length--;
                if (viewCnt < UserInfo.characterID)
                {
                    // Only skipped characters before the current one shift its strip index down.
                    m_currViewIdx--;
                }
                continue;
            }

            //엘레멘트 생성
            charElement = ((GameObject)Instantiate(m_viewPrefab)).GetComponent<UICharacterViewEle>();
            charElement.InitTransform(m_myTrs, new Vector3(modelSpace * (viewIdx - m_currViewIdx), 0f, 0f));
            //아이디 전송
            charElement.m_characterID = viewCnt;

            //캐릭터 소유 여부 체크
            if (!CheckHaveCharacter(viewCnt))
            {
                //캐릭터가 없으면 투명도 50%
                charElement.SetDiable();

                // Ownership is recorded for every character that has a texture, overwriting any
                // earlier entry; LeftMove and RightMove read it for the shown character.
                if (!UserInfo.userCharacter.ContainsKey(viewCnt))
                {
                    UserInfo.userCharacter.Add(viewCnt, false);
                }
                else 
                {
                    UserInfo.userCharacter[viewCnt] = false;
                }
            }
            else 
            {
                if (!UserInfo.userCharacter.ContainsKey(viewCnt))
                {
                    UserInfo.userCharacter.Add(viewCnt, true);
                }
                else
                {
                    UserInfo.userCharacter[viewCnt] = true;
                }
            }


            //텍스처 씌우기
            charElement.SetTexture(tex);
            //넣기 끝
            m_viewElements[viewIdx++] = charElement;
        }

    }

    //서버로 부터 받은 캐릭터인지 체크
    private bool CheckHaveCharacter(int chracterID)
    {
        bool haveChr = false;

        for (int i = 0; i < UserInfo.haveCharacer.Length; i++)
        {
            if (UserInfo.haveCharacer[i] == chracterID)
            {
                haveChr = true;
                break;
            }
        }

        return haveChr;
    }

    //왼쪽으로 이동
    public void LeftMove()
    {
        // Does nothing at the first element; RightMove likewise stops at m_length - 1.
        if (m_currViewIdx > 0)
        {
            m_currViewIdx--;

            for (int viewCnt = 0; viewCnt < m_length; viewCnt++)
            {
                // Each element tweens to 670 × (its index − current index). Example: at current
                // index 2, index 0 goes to −1340 and index 3 goes to 670.
                m_viewElements[viewCnt].MoveTween(modelSpace * (viewCnt - m_currViewIdx));
            }

            if (!(UserInfo.userCharacter[CurrCharacterID]))
            {
                m_menuButton.NoneHaveCharacter();
            }
            else
            {
                m_menuButton.HaveCharacter();
            }

            m_menuButton.InfoUpdate(CurrCharacterID);
            m_menuButton.ChangeCharaterShopBtn(CurrCharacterID);
        }
    }

    //오른쪽 으로 이동
    public void RightMove()
    {
        if (m_currViewIdx < (m_length - 1))
        {
            m_currViewIdx++;

            for (int viewCnt = 0; viewCnt < m_length; viewCnt++)
            {
                m_viewElements[viewCnt].MoveTween(modelSpace * (viewCnt - m_currViewIdx));
            }

            if (!(UserInfo.userCharacter[CurrCharacterID]))
            {
                m_menuButton.NoneHaveCharacter();
            }
            else
            {
                m_menuButton.HaveCharacter();
            }

            m_menuButton.InfoUpdate(CurrCharacterID);
            m_menuButton.ChangeCharaterShopBtn(CurrCharacterID);
        }
    }

    //캐릭터 UI 가 다시 열린 경우 완료 되지 않은 UI 는 현재 캐릭터로 선택
    public void SelectFinish()
    {
        // Snaps back to the user's saved character when a browsed one wasn't confirmed; no tween
        // runs if the two already match.
        if (m_currViewIdx != UserInfo.characterID)
        {
            m_currViewIdx = UserInfo.characterID;

            for (int viewCnt = 0; viewCnt < m_length; viewCnt++)
            {
                m_viewElements[viewCnt].MoveTween(modelSpace * (viewCnt - m_currViewIdx));
            }
        }
    }

    public void SelectCurrCharacter() 
    {
        MenuMgr.Instance.CharacterChange(CurrCharacterID);
    }
    
    //캐릭터 변경 성공 처리
    public void ChangeCahracterSuccess()
    {
        // The character shown now becomes the saved character.
        UserInfo.characterID = CurrCharacterID;
        m_menuButton.ChangeCharaterShopBtn(CurrCharacterID);
    }
}
