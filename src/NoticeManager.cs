using UnityEngine;

//신규 공지사항 보여주기
public class NoticeManager : MonoBehaviour 
{
    public void CheckNotice()
    {
        // Opens only when the server flagged a notice; OpenNotice can be called directly to show
        // it anyway.
        if (UserInfo.notify)
        {
            OpenNotice();
        }
    }


    //공지사항 보여주기
    public void OpenNotice()
    {
        UnityToAndroid.getInst().NotificationView();
    }

    //스타벅스 이벤트 열기
    public void StarbucksEventOpen()
    {
        UnityToAndroid.getInst().StarbucksEventMove();
    }
}
