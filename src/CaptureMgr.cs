using UnityEngine;
using System.Collections;

/// <summary>
/// 게임 종료 화면 캡쳐. FinishCapture가 m_captureTex를 보여주고, 공유할때 SaveTexture로
/// 안드로이드 공유가 가져가는 파일(persistentDataPath/ScreenShot.png)에 저장한다.
/// </summary>
public class CaptureMgr : MonoBehaviour
{
    public delegate void FncPointer();

    private const string captureFncStr = "CaptureScreen";
    private const string fileName = "/ScreenShot.png";

    private static CaptureMgr instance;
    public static CaptureMgr Instance
    {
        get { return instance; }
    }

    public Texture2D m_captureTex;

    private FncPointer CaptureCallBack;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// 이번 프레임이 다 그려진 뒤 화면을 읽고 callBack 호출
    /// </summary>
    public void Capture(FncPointer callBack)
    {
        CaptureCallBack = callBack;
        StartCoroutine(captureFncStr);
    }

    private IEnumerator CaptureScreen()
    {
        yield return new WaitForEndOfFrame();

        if (null == m_captureTex)
        {
            m_captureTex = new Texture2D(Screen.width, Screen.height);
        }
        m_captureTex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        m_captureTex.Apply();

        CaptureCallBack();
    }

    public void SaveTexture()
    {
        System.IO.File.WriteAllBytes(Application.persistentDataPath + fileName, m_captureTex.EncodeToPNG());
    }
}
