/*
 * Loads the play scene asynchronously once the data tables are ready, hands off to GameManager,
 * then destroys itself. On a first play it shows the toon instead, and loading begins only when
 * LoadStart is called.
 */
using UnityEngine;
using System.Collections;

public class LoadingMgr : MonoBehaviour {
    private const string moveStr = "run_die";
    private const string LoadFncName = "LoadScene";

    [SerializeField]
    private string m_loadSceneName = "20_Play";
    [SerializeField]
    private ToonMgr m_toonMgr;
    private float m_progress;
    public float Progress {
        get { return m_progress; }
    }

    void Start() {
        // Without this, the level being loaded would destroy this object and end the coroutine
        // before CharacterLoad runs.
        DontDestroyOnLoad(this.gameObject);
        if(UserInfo.m_firstPlay) {
            m_toonMgr.ViewToon();
        } else {
            LoadStart();
        }
    }

    public void LoadStart() {
        // If the tables are still downloading, StartLoadScene is queued and TableData runs it
        // after both bundles finish.
        if(TableData.IsDone) {
            StartLoadScene();
        } else {
            TableData.WaitCallBack = StartLoadScene;
        }
    }

    private void StartLoadScene() {
        // The coroutine is started by name, so LoadFncName must match the LoadScene method
        // exactly.
        StartCoroutine(LoadFncName);
    }

    IEnumerator LoadScene() {            
        AsyncOperation operation = Application.LoadLevelAsync(m_loadSceneName);            
        while(!operation.isDone) {
            m_progress = operation.progress;            
            yield return 0;
        }
        m_progress = 1;
        CharacterLoad();
    }

    void CharacterLoad() {
        GameManager.Instance.CharacterLoad();
        SceneLoadFinish();
    }
    
    void SceneLoadFinish() {
        GameManager.Instance.LoadFinish();
        Destroy(this.gameObject);
    }
}
