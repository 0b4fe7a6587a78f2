/*
 * Attaches this view to a given parent, scales it to the screen, and on Ok replaces itself with
 * the play tutorial under "/UI Root".
 */
using UnityEngine;

public class ToonEle : MonoBehaviour
{
    [SerializeField]
    private Transform viewObjTrs;

    public void Init(Transform parent)
    {
        Transform trs = transform;
        trs.parent = parent;
        trs.localPosition = Vector3.zero;
        trs.localRotation = Quaternion.identity;
        trs.localScale = Vector3.one;

        // Scale is 1280 times the aspect ratio divided by 720: about 3.16 at 16:9 and 2.37 at 4:3.
        viewObjTrs.localScale = Vector3.one * ( 1280 * ((float)Screen.width/(float)Screen.height) / 720f);
    }

    public void Ok()
    {
        GameObject obj = (GameObject)Instantiate(Resources.Load("Tutorial/Prefabs/PlayTuto"));
        Transform trs = obj.transform;
        trs.parent = GameObject.Find("/UI Root").transform;
        trs.localPosition = Vector3.zero;
        trs.localRotation = Quaternion.identity;
        trs.localScale = Vector3.one;

        Destroy(gameObject);

       
    }
}
