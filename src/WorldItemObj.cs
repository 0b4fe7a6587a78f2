/*
 * Pickup item that spins while shown and flies off when taken, reporting the pickup to a buff
 * receiver by method name. OnUpdate runs a delegate: PositionInit sets it to spin, while InitAwake
 * and TakeItem set it to P_VoidFnc. Disable hides the item and hands it back to WorldItemMgr's
 * pool by key.
 */
using UnityEngine;

public class WorldItemObj : WorldItem {

    private delegate void FncPointer();

    [SerializeField]
    private Transform m_modelTrs;   // 회전 시킬 녀석
    private FncPointer TakeViewFnc; //포획 여부시의 함수 
    private PlayerItemBuff m_itemTake;  // 아이템을 받을 곳;

    [SerializeField]
    private string m_takeFncName; //아이템 받을시의 함수 이름.

    public PlayerItemBuff TakeFnc {
        set { this.m_itemTake = value; }
    }

    protected override void InitAwake() {
        // The pivot is this object's own transform, so deactivating the pivot in UnView hides the
        // whole item.
        this.m_pivotTrs = this.m_myTrs;

        // 기본 값으로 초기화
        this.m_myTrs.localPosition = Vector3.zero;

        this.m_pivotObj = this.m_pivotTrs.gameObject;
        this.TakeViewFnc = P_VoidFnc;
    }

    public override void TakeItem() {
        SfxManager.Instance.Play(SFX.ITEM_PICKUP, 1);

        this.m_startPos = this.m_myTrs.position;
        // The flight target is 3 units up and 1.5 left or right of where the item was taken.
        this.m_dirPos = this.m_startPos + (Vector3.up * 3.0f) + (Random.Range(0, 2) == 0 ? -1.5f : 1.5f) * Vector3.right;
        this.m_moveTime = 0;

        this.TakeMove = P_TakeMove;

        this.m_collider.enabled = false;

        this.m_modelTrs.localRotation = Quaternion.identity;
        this.TakeViewFnc = P_VoidFnc;

        if(null != this.m_itemTake) {
            // SendMessage calls the method named by m_takeFncName on the receiver's GameObject,
            // passing false.
            this.m_itemTake.SendMessage(this.m_takeFncName, false);
        }
    }

    public override void PositionInit(float preHeight, bool rot) {
        Vector3 pivotPos = this.m_pivotTrs.localPosition;

        pivotPos.x = 0.0f;
        pivotPos.y = preHeight;

        // The pivot's local position is written back as a world position, so its z carries over.
        this.m_pivotTrs.position = pivotPos;

        // 회전도 초기화 해야함;
        this.m_modelTrs.localRotation = Quaternion.identity;

        this.TakeViewFnc = P_TakeView;
    }

    public override void Disable() {
        this.UnView();
        WorldItemMgr.Instance.RepayWorldObj(this.m_myKey);
    }

    public override void UnView() {
        this.m_myTrs.localPosition = Vector3.zero;
        this.m_pivotTrs.localPosition = Vector3.zero;
        this.m_pivotObj.SetActive(false);
    }

    protected override void OnUpdate() {
        this.TakeViewFnc();
    }

    private void P_TakeView() {
        // Spins the model at 200 degrees per second about the up axis.
        this.m_modelTrs.Rotate(Vector3.up, Time.deltaTime * 200.0f);
    }
}
