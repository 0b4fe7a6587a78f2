/*
 * Copies the inspector debug flag and table version into TableData on wake, survives scene loads,
 * and labels the screen while debugging.
 */
using UnityEngine;

public class CheckTable : MonoBehaviour
{
    public bool m_useDebug;
    private string uiStr = "Use Debug Table";

    [SerializeField]
    private string m_tableVersion = "1.1";

    void Awake()
    {
        TableData.m_debug = m_useDebug;
        TableData.Init(m_tableVersion);
        DontDestroyOnLoad(gameObject);
    }

    void OnGUI()
    {
        if (m_useDebug)
        {
            GUILayout.Box(uiStr);
        }
    }
}
