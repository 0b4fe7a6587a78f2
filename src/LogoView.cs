/*
 * Shows the logo, sized to the screen, for m_veiwTime seconds. It then fades to opaque, loads the
 * login scene, fades out there and destroys itself.
 */
using UnityEngine;

public class LogoView : MonoBehaviour
{
    [SerializeField]
    private float m_veiwTime = 1f;

    void Start()
    {
        Transform trs = transform;
        Vector3 scale = trs.localScale;
        // The aspect ratio times the camera's orthographic half-height is half the visible width,
        // and 40% of that sets both axes. At 16:9 with size 5, the scale is 8.89 × 0.4 ≈ 3.56.
        float screenRatio = (float)Screen.width/(float)Screen.height;
        float allWidth = screenRatio * Camera.main.orthographicSize;
        scale.x = allWidth * 0.4f;
        scale.y = scale.x;
        trs.localScale = scale;

        DontDestroyOnLoad(gameObject);//다른 scene 에도 활용할 수 있도록

        Invoke("GoMenuScene", m_veiwTime);
    }

    void GoMenuScene()
    {
        SceneBlend.Instance.FadeIn();
        SceneBlend.Instance.FinishCallBack = FadeInCallBack;
    }

    void FadeInCallBack()
    {       
        Application.LoadLevel("05_Login");
    }
    
    /// <summary>
    /// Because DontDestroyOnLoad keeps this object through the load, it can start the fade-out in
    /// 05_Login and delete itself when the fade ends.
    /// </summary>
    public void OnLevelWasLoaded(int level)
    {
        if (Application.loadedLevelName == "05_Login")
        {
            SceneBlend.Instance.FadeOut();
            SceneBlend.Instance.FinishCallBack = FadeOutCallBack;
        }
    }

    void FadeOutCallBack()
    {
        Destroy(gameObject);
    }

}
