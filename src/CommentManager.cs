using UnityEngine;
using System.Collections;

/// <summary>
/// 플레이 중 캐릭터 대사. UIComment 말풍선으로 보여주고 m_viewTime 뒤에 닫는다.
/// </summary>
public class CommentManager : MonoBehaviour
{
    // 0번 캐릭터의 WEATHER(이벤트) 대사 끝 7줄은 고정 대사:
    // 0~4 아이템(ITEM_STATE 순서), 5 날씨가 없어 부스트 불가, 6 부스트 MAX 충전
    private const int fixedCount = 7;
    private const int cantBoostIdx = 5;
    private const int chargeBoostIdx = 6;

    private const string unViewFncStr = "UnViewWait";

    private static CommentManager instance;
    public static CommentManager Instance
    {
        get { return instance; }
    }

    [SerializeField]
    private UIComment m_comment;
    [SerializeField]
    private float m_viewTime = 2f;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    //대사 종류에서 무작위 한 줄
    private void View(COMMENT_STATE state)
    {
        m_comment.ViewSpeechBalloon(state);
        UnViewStart();
    }

    //고정 대사는 0번 캐릭터 테이블에만 있다
    private bool ViewFixed(int idx)
    {
        if (UserInfo.characterID != 0)
            return false;

        int size = TableData.m_chrComment[UserInfo.characterID][COMMENT_STATE.WEATHER].Count;
        m_comment.ViewSpeechBallon(COMMENT_STATE.WEATHER, size - fixedCount + idx);
        UnViewStart();
        return true;
    }

    private void UnViewStart()
    {
        StopCoroutine(unViewFncStr);
        StartCoroutine(unViewFncStr);
    }

    private IEnumerator UnViewWait()
    {
        yield return new WaitForSeconds(m_viewTime);
        m_comment.UnView();
    }

    public void GetWorldItem(ITEM_STATE item)
    {
        ViewFixed((int)item);
    }

    public void CantBoostForWeather()
    {
        ViewFixed(cantBoostIdx);
    }

    public void ChargeBoost()
    {
        if (!ViewFixed(chargeBoostIdx))
            View(COMMENT_STATE.BOOST);
    }

    public void Boost()
    {
        View(COMMENT_STATE.BOOST);
    }

    public void Die()
    {
        View(COMMENT_STATE.DIE);
    }

    public void InSwamp()
    {
        View(COMMENT_STATE.WEATHER);
    }

    //통과 대사는 말풍선이 없을 때 세 번에 한 번 꼴
    public void PassStep()
    {
        if (!m_comment.IsView && Random.Range(0, 3) == 0)
            View(COMMENT_STATE.PASS);
    }

    public void WeatherSpeech(WEATHER weather)
    {
        if (weather != WEATHER.NONE)
            View(COMMENT_STATE.WEATHER);
    }
}
