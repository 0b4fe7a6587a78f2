/*
 * Static toolbox for gameplay code: XOR masking for strings and ints, null-checked destroy
 * helpers, digit helpers, index stepping with clamping or wraparound, quadratic Bézier, signed
 * angles and centroids. It also has an in-place quicksort over IdxKeyValue lists: Sort calls
 * Partition, which picks a pivot with Senter and exchanges contents through Swap.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Pair that Sort orders by its float key; the int value moves together with its key.
/// </summary>
public class IdxKeyValue {
    public float key;
    public int value;
}

public class GameFnc
{

    /// <summary>
    /// Scratch pair reused by every Swap call; list elements keep their identity while their key
    /// and value contents move.
    /// </summary>
    static IdxKeyValue temp = new IdxKeyValue();

    public static string StringEncode(string str)
    {

        byte chencrypt = 0xA1;
        byte[] tarchar = Encoding.Unicode.GetBytes(str);


        for (int i = 0; i < tarchar.Length; i++)
        {
            tarchar[i] ^= chencrypt;
        }

        return Encoding.Unicode.GetString(tarchar);

    }

    public static string StringDecode(string str)
    {

        byte chencrypt = 0xA1;
        byte[] tarchar = Encoding.Unicode.GetBytes(str);

        for (int i = 0; i < tarchar.Length; i++)
        {
            tarchar[i] ^= chencrypt;
        }

        return Encoding.Unicode.GetString(tarchar);
    }

    public static int IntEncode(int iValue)
    {
        int key = 0xFCA10FF;

        // XOR with a fixed key is self-inverse, so IntEncode and IntDecode are interchangeable;
        // CharacterData stores only encoded values.
        return iValue ^ key;
    }

    public static int IntDecode(int iValue)
    {
        int key = 0xFCA10FF;

        return iValue ^ key;
    }

    public static void SafetyDestroy(Object obj)
    {

        if (null != obj)
        {
            Object.Destroy(obj);
        }

        obj = null;
    }

    public static void SafetyDestroy(Object[] obj)
    {

        if (obj != null)
        {
            for (int i = 0; i < obj.Length; i++)
            {
                if (null != obj[i])
                {
                    Object.Destroy(obj[i]);
                }

                // Clearing each slot nulls the entries of the caller's own array, since the array
                // object is shared with the caller.
                obj[i] = null;
            }
        }
        obj = null;
    }

    public static bool SafetyDestroyComponent<T>(GameObject obj)
        where T : Component
    {

        bool isFind = true;

        T instance = obj.GetComponent<T>();

        if (null != instance)
        {
            GameObject.DestroyImmediate(instance);
        }
        else
        {
            isFind = false;
        }

        return isFind;
    }

    /// ------------
    /// 整数をけた数で返還
    /// ------------
    public static int GetSectNumber(int origin, int sect)
    {

        // Same digit pick as FncOp.GetPositionNumber but without the negative guard: (-1234, 100)
        // gives -12 % 10 = -2.
        return (origin / sect) % 10;
    }

    /// -------------
    /// 桁数を返還
    /// -------------
    public static int GetNumberLength(int iValue)
    {

        int i = 0;

        // A do-while, so 0 counts as one digit. Negatives count by magnitude: -123 becomes -12,
        // then -1, then 0, which gives 3.
        do
        {

            iValue /= 10;
            i++;

        } while (iValue != 0);

        return i;
    }

    public static void InitTransform(Transform child, Transform parent)
    {

        // The parent is set first so the local values reset below are relative to the new parent;
        // in reverse order, reparenting would keep the world pose and change them.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    /// --------------
    /// 配列数処理(大きい値は使わせない) 
    /// ※MaxValueの値は使われない
    /// --------------
    public static int SafeAdd(int iValue, int MaxValue)
    {

        iValue++;

        // Steps up but never reaches MaxValue: SafeAdd(3, 5) gives 4, and SafeAdd(4, 5) also gives
        // 4.
        return (iValue < MaxValue) ? iValue : (MaxValue - 1);
    }

    public static int SafeSub(int iValue, int minValue)
    {

        iValue--;

        return (iValue < minValue) ? minValue : iValue;
    }

    /// --------------
    /// 配列数処理(大きい値はMaxValueで除去) 
    /// ※MaxValueの値は使われない
    /// --------------
    public static int LoopAdd(int iValue, int MaxValue)
    {
        iValue++;

        // Wraps to 0: LoopAdd(4, 5) gives 0, and a MaxValue of 0 throws DivideByZeroException.
        return (iValue % MaxValue);
    }

    public static float LoopAdd(float fValue, float fMaxValue)
    {
        fValue++;

        return (fValue % fMaxValue);
    }

    public static int LoopSub(int iValue, int MaxValue)
    {

        iValue--;

        return (iValue < 0) ? MaxValue : iValue;
    }

    // start = ２次ベジェ曲線の始点　　end = 終点　　lerp = 制御点
    // t = 進捗(0から1まで)
    public static Vector3 CurveThreePos(Vector3 start, Vector3 end, Vector3 lerp, float t)
    {
        t = Mathf.Clamp01(t);
        // Quadratic Bézier with lerp as the control point. At t = 0.5 the weights on start, lerp
        // and end are 0.25, 0.5 and 0.25, and clamping pins out-of-range t to the endpoints.
        return ((1 - t) * (1 - t) * start) + (2 * t * (1 - t) * lerp) + (t * t * end);
    }

    // start = ２次ベジェ曲線の始点　　end = 終点　　lerp = 制御点
    // t = 進捗(0から1まで)
    public static float CurveThreePos(float start, float end, float lerp, float t)
    {
        t = Mathf.Clamp01(t);
        return ((1 - t) * (1 - t) * start) + (2 * t * (1 - t) * lerp) + (t * t * end);
    }

    public static float GetVectorAngle(Vector3 o, Vector3 s)
    {
        float sign;

        Vector3 c = Vector3.Cross(o, s);
        Vector3 orthoDir = o.normalized;
        Vector3 spriteDir = s.normalized;

        float dot = Vector3.Dot(orthoDir, spriteDir);

        // The sign comes from the cross product's y, giving a signed angle about the Y axis. For
        // example, o = (0,0,1) and s = (1,0,0) give cross (0,1,0) and a result of +90.
        if (c.y < 0) sign = -1;
        else sign = 1;

        // Rounding can push the dot slightly past ±1, where Acos would return NaN.
        dot = Mathf.Clamp(dot, -1f, 1f);

        return Mathf.Acos(dot) * Mathf.Rad2Deg * sign;
    }

    public static Vector3 CenterTwo(Vector3 a, Vector3 b)
    {
        return (a + b) * 0.5f;
    }

    public static Vector3 CenterTri(Vector3 a, Vector3 b, Vector3 c)
    {
        return (a + b + c) * 0.3333334f;
    }

    private static void Swap(int aIdx, int bIdx, List<IdxKeyValue> data)
    {
        temp.key = data[aIdx].key;
        temp.value = data[aIdx].value;

        data[aIdx].key = data[bIdx].key;
        data[aIdx].value = data[bIdx].value;

        data[bIdx].key = temp.key;
        data[bIdx].value = temp.value;
    }

    private static int Senter(List<IdxKeyValue> data, int low, int high)
    {
        int idx = 0;
        // Median-of-three over the keys at low, mid and high; when keys tie, later matching tests
        // overwrite idx. With keys 5, 1, 3 at low, mid and high, only the third test holds, so it
        // picks high (key 3).
        if (((data[high].key <= data[low].key) && (data[low].key <= data[((low + high) >> 1)].key)) ||
                    ((data[((low + high) >> 1)].key <= data[low].key) && (data[low].key <= data[high].key)))
        {
            idx = low;
        }

        if (((data[low].key <= data[((low + high) >> 1)].key) && (data[((low + high) >> 1)].key <= data[high].key)) ||
                    ((data[high].key <= data[((low + high) >> 1)].key) && (data[((low + high) >> 1)].key <= data[low].key)))
        {
            idx = ((low + high) >> 1);
        }

        if (((data[low].key <= data[high].key) && (data[high].key <= data[((low + high) >> 1)].key)) ||
                    ((data[((low + high) >> 1)].key <= data[high].key) && (data[high].key <= data[low].key)))
        {
            idx = high;
        }

        return idx;
    }

    private static int Partition(List<IdxKeyValue> data, int low, int high)
    {
        float pivot;

        int left = low + 1;
        int right = high;

        int stdIdx = Senter(data, low, high);

        pivot = data[stdIdx].key;

        // Parks the pivot at low, so the scan from low + 1 to high never moves it until the final
        // swap.
        Swap(stdIdx, low, data);

        while (left <= right)
        {
            while (data[left].key < pivot)
            {
                left++;

                if (left > right)
                    break;
            }

            while (data[right].key > pivot)
            {
                right--;

                if (right < left)
                    break;
            }

            // Both scans stopped on out-of-place keys (left ≥ pivot, right ≤ pivot), so swapping
            // them puts each key on its proper side before stepping inward.
            if (left <= right)
            {
                Swap(right, left, data);
                left++; right--;
            }


        }

        // right ends on the last slot belonging to the ≤ side, so moving the pivot there gives its
        // final index.
        Swap(right, low, data);

        return right;
    }

    public static void Sort(List<IdxKeyValue> data, int low, int high)
    {

        // Bounds are inclusive, as in Sort(list, 0, list.Count - 1); the sort is ascending by key
        // and not stable, and an empty or one-element range does nothing. Keys [3,1,2] pick pivot
        // 2 and partition to [1,2,3] with mid 1.
        if (low < high)
        {
            int mid = Partition(data, low, high);

            Sort(data, low, (mid - 1));
            Sort(data, (mid + 1), high);
        }
    }

}
