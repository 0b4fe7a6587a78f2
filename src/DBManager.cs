/*
 * Sends named server requests over WWW, one coroutine per request, building the address from the
 * fixed server address, the function name and an escaped query. When each response arrives, the
 * single shared WaitCallBackFnc slot is read and cleared. That callback receives the success flag
 * plus either the response text or the error text. Most public methods start their request at once
 * through Send. SelectPlayer and GetCharacter instead hand back the unstarted enumerator for the
 * caller to run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 서버 통신. 요청 하나에 WWW 하나를 보내고, 끝나면 WaitCallBackFnc(성공 여부, 응답)로 알린다.
/// 호출한 쪽이 요청 뒤에 콜백을 넣으므로 결과는 다음 프레임 이후에 온다.
/// </summary>
public class DBManager : MonoBehaviour
{
    private static DBManager instance;
    public static DBManager Instance
    {
        get
        {
            if (null == instance)
            {
                // The object is created on first use with DontDestroyOnLoad, so the object running
                // the request coroutines survives scene loads.
                GameObject obj = new GameObject("DBManager");
                DontDestroyOnLoad(obj);
                instance = obj.AddComponent<DBManager>();
            }
            return instance;
        }
    }

    private const string serverUrl = "http://game-studio.example/db/";

    public delegate void FncPointer(bool bSuccess, string msg);
    public FncPointer WaitCallBackFnc;

    private static string Esc(string value)
    {
        // Each string value is percent-encoded, so "a b" is sent as "a%20b", and a & or = inside a
        // value cannot split the query.
        return System.Uri.EscapeDataString(value);
    }

    private void Send(string fncName, string query)
    {
        StartCoroutine(Request(fncName, query));
    }

    /// <summary>
    /// 응답이 오면 그때의 콜백을 한 번만 부르고 비운다. 콜백 없는 요청(로그 등)은 결과만 버린다.
    /// </summary>
    private IEnumerator Request(string fncName, string query)
    {
        // The "?" is added only for a non-empty query. Send("UpdateScore", "id=a&score=120")
        // requests the server address followed by "UpdateScore?id=a&score=120".
        WWW www = new WWW(query.Length > 0 ? serverUrl + fncName + "?" + query : serverUrl + fncName);
        yield return www;

        // The slot is cleared before the call, so a callback that assigns a new WaitCallBackFnc
        // for its next request keeps that assignment.
        FncPointer fnc = WaitCallBackFnc;
        WaitCallBackFnc = null;
        if (null != fnc)
        {
            if (www.error != null)
                fnc(false, www.error);
            else
                fnc(true, www.text);
        }
        // The WWW is disposed only after the callback has read its text or error.
        www.Dispose();
    }

    #region 로그인
    public void CheckGameVersion()
    {
        // Methods without parameters send an empty query, so the address ends with the function
        // name alone.
        Send("CheckGameVersion", "");
    }

    public void InsertPlayer(string id, string name)
    {
        Send("InsertPlayer", "id=" + Esc(id) + "&name=" + Esc(name));
    }

    public void SelectFirstPlay(string id)
    {
        Send("SelectFirstPlay", "id=" + Esc(id));
    }

    public void UpdateSocialNameChange(string id, string name)
    {
        Send("UpdateSocialNameChange", "id=" + Esc(id) + "&name=" + Esc(name));
    }

    public IEnumerator SelectPlayer(string id)
    {
        // The enumerator is returned unstarted, and nothing is sent until the caller runs it, for
        // example by yielding it inside its own coroutine or passing it to StartCoroutine.
        return Request("SelectPlayer", "id=" + Esc(id));
    }

    public IEnumerator GetCharacter(string id)
    {
        return Request("GetCharacter", "id=" + Esc(id));
    }

    public void CheckMap()
    {
        Send("CheckMap", "");
    }

    public void CheckAds(string id)
    {
        Send("CheckAds", "id=" + Esc(id));
    }

    public void CheckPlayTime(string id)
    {
        Send("CheckPlayTime", "id=" + Esc(id));
    }

    public void CheckOverallRanking(string id)
    {
        Send("CheckOverallRanking", "id=" + Esc(id));
    }

    public void SelectKakaoLink(string id)
    {
        Send("SelectKakaoLink", "id=" + Esc(id));
    }

    public void SelectFaceBook(string id)
    {
        Send("SelectFaceBook", "id=" + Esc(id));
    }

    public void SelectHomePage(string id)
    {
        Send("SelectHomePage", "id=" + Esc(id));
    }

    public void CheckEvent()
    {
        Send("CheckEvent", "");
    }

    public void UpdateNoticeToday()
    {
        Send("UpdateNoticeToday", "");
    }

    public void SelectNoticeToday()
    {
        Send("SelectNoticeToday", "");
    }

    public void SelectTopRank()
    {
        Send("SelectTopRank", "");
    }

    public void SelectTalk(string id)
    {
        Send("SelectTalk", "id=" + Esc(id));
    }
    #endregion

    #region 갱신
    public void updateMoney(string id, int gold)
    {
        // Integer values are appended as decimal text without escaping, because digits and a minus
        // sign need none.
        Send("updateMoney", "id=" + Esc(id) + "&gold=" + gold);
    }

    public void UpdateScore(string id, int score)
    {
        Send("UpdateScore", "id=" + Esc(id) + "&score=" + score);
    }

    public void UpdatePlayTime(string id, int time)
    {
        Send("UpdatePlayTime", "id=" + Esc(id) + "&time=" + time);
    }

    public void UpdateFirstPlay(string id, int value)
    {
        Send("UpdateFirstPlay", "id=" + Esc(id) + "&value=" + value);
    }

    public void UpdateAds(string id, int value)
    {
        Send("UpdateAds", "id=" + Esc(id) + "&value=" + value);
    }

    public void InsertLog(string id, string name, string sku, int gold, string order)
    {
        Send("InsertLog", "id=" + Esc(id) + "&name=" + Esc(name) + "&sku=" + Esc(sku) + "&gold=" + gold + "&order=" + Esc(order));
    }

    public void UpdateKakaoLink(string id, int state)
    {
        Send("UpdateKakaoLink", "id=" + Esc(id) + "&state=" + state);
    }

    public void UpdateFaceBook(string id, int state)
    {
        Send("UpdateFaceBook", "id=" + Esc(id) + "&state=" + state);
    }

    public void UpdateHomePage(string id, int state)
    {
        Send("UpdateHomePage", "id=" + Esc(id) + "&state=" + state);
    }

    public void UpdateTalk(string id, string talk)
    {
        Send("UpdateTalk", "id=" + Esc(id) + "&talk=" + Esc(talk));
    }

    public void CheckEventGoldBox(string id)
    {
        Send("CheckEventGoldBox", "id=" + Esc(id));
    }

    public void UpdateEventGoldBox(string id, int count)
    {
        Send("UpdateEventGoldBox", "id=" + Esc(id) + "&count=" + count);
    }

    public void UpdateBuyCharacter(string id, int characterID, int gold)
    {
        Send("UpdateBuyCharacter", "id=" + Esc(id) + "&character=" + characterID + "&gold=" + gold);
    }

    public void updateCharacterChange(string id, int characterID)
    {
        Send("updateCharacterChange", "id=" + Esc(id) + "&character=" + characterID);
    }
    #endregion
}
