/*
 * Static Unity helpers with no per-call state: XOR string masking, null-checked destruction that
 * reports whether anything was destroyed, linear remapping between ranges, transform reset under a
 * parent, and decimal-digit picking. CheckOtherPoint re-hits a known collider from the opposite
 * side and falls back to the shared default RaycastHit when nothing matches.
 */
using UnityEngine;
using System.Text;


public class FncOp  {

	static RaycastHit emptyHit = new RaycastHit();
	
	
	public static string StringEncode(string str) {
		
		byte chencrypt = 0xA1;
		byte[] tarchar = Encoding.Unicode.GetBytes(str);

		
		for(int i=0; i<tarchar.Length; i++)
		{
			// XOR with one fixed byte is self-inverse, so StringDecode(StringEncode(s)) returns s;
			// a null string throws from GetBytes.
			tarchar[i] ^= chencrypt;
		}
		
		return Encoding.Unicode.GetString(tarchar);
		
	}
	
	public static string StringDecode(string str) {
		
		byte chencrypt = 0xA1;
		byte[] tarchar = Encoding.Unicode.GetBytes(str);
		
		for(int i=0; i<tarchar.Length; i++)
		{
			tarchar[i] ^= chencrypt;
		}
		
		return Encoding.Unicode.GetString(tarchar);
	}
	
	public static bool SafetyDestroyComponent<T>(GameObject obj) 
		where T : Component {
		
		
		bool isFind = true;

		T instance = obj.GetComponent<T>();
		
		if (null != instance) {
			GameObject.DestroyImmediate(instance);
		}
		else {
			isFind = false;
		}
		
		return isFind;	
	}
	
	public static bool SafetyDestroyImmediate(Object ogj, bool allow) {

		bool isFind = true;

		if (null != ogj) {
			// The second argument is DestroyImmediate's allowDestroyingAssets flag; Unity's
			// overloaded != also treats an already-destroyed object as null, which gives false.
			GameObject.DestroyImmediate(ogj, allow);	
		}
		else {
			isFind = false;
		}
		
		ogj = null;
		
		return isFind;
		
	}

	public static bool SafetyDestroy(Object ogj) {
		bool isFind = true;
		
		if (null != ogj) {
			GameObject.Destroy(ogj);
		}
		else {
			isFind = false;
		}
		
		ogj = null;
		
		return isFind;

	}
	
	/// ------------
	/// 設定した数値間の値を改めて作成
	/// ------------
	public static float GetRevisionValue(float oSmall, float oBig, float rSmall, float rBig, float fValue) {
		float returnValue =0f;
		// Linear remap. For example, (0, 10, 100, 200, 5) gives 100 + 5 / (10 / 100) = 150.
		returnValue = rSmall + ( ( fValue-oSmall ) / ( ( oBig-oSmall )/( rBig-rSmall ) ) );
		
		return returnValue;
	}
	
	/// -----------
	///	Transform初期化
	/// -----------
	public static void InitTransform(Transform child, Transform parent) {
		
		child.parent = parent;
		child.localPosition = Vector3.zero;
		child.localRotation = Quaternion.identity;
		child.localScale = Vector3.one;
	}
	
	/// ------------
	/// 整数をけた数で返還
	/// ------------
	public static int GetPositionNumber(int iValue, int posNum) {
		
		// posNum is a place value: (1234, 100) gives 12 % 10 = 2. Negative values give 0, and a
		// posNum of 0 throws.
		return ((iValue < 0) ? 0 : (iValue/posNum) % 10);	
	}
	
	/// -------------
	/// 桁数を返還
	/// -------------
	public static int GetNumberLength(int iValue) {
		
		int i=0;
		
		do {
			
			iValue /= 10;
			i++;

		} while(iValue != 0);
		
		return i;
	}	
	
	/// ------------
	/// 床の裏面などが見えると判定できないのでそれを確認する
	/// ------------
	public static bool CheckOtherPoint(int hitInstanceID, Vector3 hitPoint, Vector3 dir, out RaycastHit hit, int layer) {
		
		// Casts from 3 units along dir back toward hitPoint, so it reaches the surface from the
		// other side. hitInstanceID must be a collider's ID, and hit stays the default struct when
		// no element matches.
		RaycastHit[] otherHits = Physics.RaycastAll( hitPoint+(dir*3f), -dir, 3f, layer);
		
		bool checkFlg = false;
		hit = emptyHit;

		for(int i=0; i<otherHits.Length; i++) {
			if (otherHits[i].collider.GetInstanceID() == hitInstanceID) {
				hit = otherHits[i];
				checkFlg = true;
				break;
			}
		}
		
		return checkFlg;
	}
			
}
