/*
 * A one-shot downloader that destroys itself when done. StartLoad runs a coroutine that polls a
 * WWW request and reports success or failure through the finish callback. It then disposes the
 * request and destroys its own object. It survives scene changes, and it restarts the request when
 * progress reads full but the request has not finished for over 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class WWWAssetLoader : MonoBehaviour {
    public delegate void FncPointerBool(bool bSuccess);

    const string fncName = "WWWLoader";

    private string loadPath;
    private WWW loadWWW;
    private float loadProgress;
    private bool isDone;
	/// <summary>
	/// Grows only while progress reads 1 but isDone is still false; Update restarts the request
	/// once it passes 10 seconds.
	/// </summary>
	private float reTryTime;

    private FncPointerBool FinishFnc;

    public float Progress {
        get { return loadProgress; }
    }
    public bool IsDone {
        get { return isDone; }
    }
    public WWW LoadData {
        get { return loadWWW; }
    }

    void OnDestroy() {
        StopAllCoroutines();
    }

    void Awake() {
        loadProgress = 0;
        isDone = false;
        DontDestroyOnLoad(this.gameObject);
    }

    public void StartLoad(string path, FncPointerBool finish) {
        loadPath = path;
        FinishFnc = finish;
        // The coroutine is started by name so that ReLoad can stop it with the same string.
        StartCoroutine(fncName);
    }

    public void StopLoad() {
        // Swapping in a no-op lets the download run to the end without notifying the original
        // caller.
        FinishFnc = VoidBFnc;
    }

    void VoidBFnc(bool b) {

    }

    void VoidFnc() {

    }

	void Update() {
		if(reTryTime > 10f) {
			ReLoad();
		}
	}

	private void ReLoad() {
		Debug.Log(loadPath + " : ReLoad");
		StopCoroutine(fncName);
		loadWWW.Dispose();
		StartCoroutine(fncName);
	}

    IEnumerator WWWLoader() {
        isDone = false;
        loadWWW = new WWW(loadPath);
		// Reset on every start and restart, so each retry gets a fresh 10-second window.
		reTryTime = 0;
        while (!loadWWW.isDone) {
			if(loadWWW.progress >= 1)
				reTryTime += Time.deltaTime;
            loadProgress = loadWWW.progress;
            yield return 0;
        }
        
        if(loadWWW.error != null) {
            Debug.Log(loadWWW.error);
            // The callback runs while loadWWW is still alive, so it can read LoadData before
            // DataRelese disposes the request.
            FinishFnc(false);
        } else {
            FinishFnc(true);
        }
        
        loadProgress = 1;
        isDone = true;
        DataRelese();        
    }

    void DataRelese() {
        if(loadWWW != null) {
            loadWWW.Dispose();
            loadWWW = null;
        }
        Destroy(this.gameObject);
    }

    void OnApplicationQuit() {
        Destroy(this.gameObject);
    }
}
