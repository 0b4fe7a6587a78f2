/*
 * Starts the screen-blend fade-out and spawns the toon prefab under the UI root through
 * ToonEle.Init.
 */
using UnityEngine;

public class ToonMgr : MonoBehaviour
{
    [SerializeField]
    private GameObject m_toonPrefab;

    [SerializeField]
    private Transform m_uiRootTrs;

    public void ViewToon()
    {
        SceneBlend.Instance.FadeOut();
        GameObject obj = (GameObject)Instantiate(m_toonPrefab);
        obj.GetComponent<ToonEle>().Init(m_uiRootTrs);
    }
    
}
