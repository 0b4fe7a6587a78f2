/*
 * Places an event icon under the UI anchor at /UI Root/LeftAnchor with a reset transform and the
 * given local height.
 */
using UnityEngine;

public class EventIconInterface : MonoBehaviour
{
	private const string parentRoot = "/UI Root/LeftAnchor";
	public float m_iconHeight;

	private Transform m_myTrs;

	public void SetPos(float height)
	{
		m_myTrs = transform;
		// GameObject.Find returns null when that path is missing, which throws here.
		m_myTrs.parent = GameObject.Find(parentRoot).transform;
        m_myTrs.localPosition = Vector3.zero;
        m_myTrs.localRotation = Quaternion.identity;
        m_myTrs.localScale = Vector3.one;
        Vector3 vec = m_myTrs.localPosition;
        vec.y = height;
        m_myTrs.localPosition = vec;
	}
}
