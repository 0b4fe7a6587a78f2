/*
 * Widens the object with screen aspect ratio on wake.
 */
using UnityEngine;

public class BackSize : MonoBehaviour
{
	void Awake ()
    {
        float ratio = (float)Screen.width / (float)Screen.height;
        transform.localScale = new Vector3(0.39f  * ratio, 0.195f, 1f);
	}
}
