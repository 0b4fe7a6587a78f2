using UnityEngine;

/// <summary>
/// 옆 장식. viewXPos는 화면 반 너비 (BackGroundMap.SetDefaultSize가 정한다).
/// </summary>
public class DecoElement : MonoBehaviour
{
    public static float viewXPos;

    public void Init(Transform parent, float height, bool isLeft)
    {
        Transform myTrs = transform;
        myTrs.parent = parent;

        Vector3 pos = myTrs.position;
        pos.x = isLeft ? -viewXPos : viewXPos;
        pos.y = height;
        myTrs.position = pos;

        // 오른쪽은 좌우 반전
        if (!isLeft)
        {
            myTrs.Rotate(Vector3.up, 180f);
        }
    }
}
