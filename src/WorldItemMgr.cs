/*
 * Pools and spawns the gold coins and pickup items that drop when an obstacle is passed, an enemy
 * dies, or a boss dies or is hit. Each kind has queues of idle objects and a Key-indexed
 * dictionary of visible ones. Spawners dequeue an idle object or instantiate a prefab, place it,
 * register it as visible and, if nothing is watched yet, make it the watched object. Update polls
 * only the watched coin and the watched item for leaving view. Repay methods move an object back
 * to its queue and pass the watch to another visible object; Init sends every visible object back
 * at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldItemMgr : MonoBehaviour
{
    /// <summary>
    /// GOLD is 0 because slot 0 of the prefab array is the coin prefab.
    /// </summary>
    private enum ITEM_TYPE
    {
        GOLD = 0,
        ITEM,
    }

    private const float defaultSpace = 4.0f;

    private static WorldItemMgr instance;
    public static WorldItemMgr Instance { get { return instance; } }

    /// <summary>
    /// Slot 0 holds the coin prefab; item type n uses slot 1 + n.
    /// </summary>
    [SerializeField] private GameObject[] m_worldItem;
    [SerializeField] private PlayerItemBuff m_itemTake;

    private Transform m_myTrs;

    #region ITEM
    private int m_itemLength;
    /// <summary>
    /// One idle queue per item type, indexed by WorldItem.myType.
    /// </summary>
    private Queue<WorldItem>[] m_itemQueue;
    /// <summary>
    /// Dictionary.Add throws on a repeated key, so every visible item needs a distinct Key; the
    /// same holds for m_viewGold.
    /// </summary>
    private Dictionary<int, WorldItem> m_viewItem;

    // 시선으로 있으면 재 생성할때
    // 카메라 컬링에 체크되면 정지
    private WorldItem m_checkWorldItem;
    #endregion

    #region GOLD
    // 골드 큐
    private Queue<WorldGold> m_goldQueue;
    private Dictionary<int, WorldGold> m_viewGold;

    // 시선으로 있으면 재 생성할때
    // 카메라 컬링에 체크되면 정지
    private WorldGold m_checkGoldObj;
    #endregion

    /// <summary>
    /// Sets the singleton that WorldItemObj.Disable uses to return items, so this must have run
    /// before any item is disabled.
    /// </summary>
    private void Awake() {
        instance = this;
        // 아이템 생성시 gold만큼 길이가 짧음.
        // 따라서 1개 빼주기
        this.m_itemLength = this.m_worldItem.Length - 1;

        // With four prefabs, m_itemLength is 3 and queues 0 to 2 are created.
        this.m_itemQueue = new Queue<WorldItem>[this.m_itemLength];
        for (int i = 0; i < this.m_itemLength; ++i) {
            this.m_itemQueue[i] = new Queue<WorldItem>();
        }

        this.m_viewItem = new Dictionary<int, WorldItem>();
        this.m_viewGold = new Dictionary<int, WorldGold>();
        this.m_goldQueue = new Queue<WorldGold>();
        this.m_myTrs = this.transform;

    }

	private void OnDestroy () {
        instance = null;
	}
	
	// Update is called once per frame
	private void Update () {
        // Only one object per kind is checked each frame; once it is disabled and repaid, the
        // watch moves to another visible object.
        if(null != this.m_checkGoldObj && this.m_checkGoldObj.CheckUnView()) {
            this.m_checkGoldObj.Disable();
        }

        // 오브젝트 체크 포인터 함수를 호출합니다.
        if (null != this.m_checkWorldItem && this.m_checkWorldItem.CheckUnView()) {
            this.m_checkWorldItem.Disable();
        }
	}

    /// <summary>
    /// Returns every visible coin and item to its idle queue and hides it, leaving no watched
    /// object.
    /// </summary>
    public void Init() {
        this.m_checkWorldItem = null;
        this.m_checkGoldObj = null;

        foreach (KeyValuePair<int, WorldItem> itemObj in this.m_viewItem) {
            this.m_itemQueue[itemObj.Value.myType].Enqueue(itemObj.Value);
            itemObj.Value.UnView();
        }

        foreach (KeyValuePair<int, WorldGold> goldObj in this.m_viewGold) {
            this.m_goldQueue.Enqueue(goldObj.Value);
            goldObj.Value.UnView();
        }

        // Clearing waits until after both loops because changing a Dictionary while enumerating it
        // throws.
        this.m_viewGold.Clear();
        this.m_viewItem.Clear();
    }

    private void CreateGold(float height, float delay) {
        WorldGold newGold;
        if(0 == this.m_goldQueue.Count) {
            newGold = Instantiate(this.m_worldItem[(int)ITEM_TYPE.GOLD]).GetComponentInChildren<WorldGold>();
            newGold.SetParent(this.m_myTrs);
            newGold.SetGold(1);
        } else {
            newGold = this.m_goldQueue.Dequeue();
            newGold.SetGold(1);
        }

        // The second argument is a random true or false, each with one chance in two.
        newGold.PositionInit(height, Random.Range(0, 2) == 0);
        newGold.InitPlay(delay);
        
        this.m_viewGold.Add(newGold.Key, newGold);

        if(null == this.m_checkGoldObj) {
            this.m_checkGoldObj = newGold;
        }
    }

    // 회수하는 방법은 Key를 받아서 순회
    public void RepayGoldObj(int key) {
        // The key must belong to a visible coin, or the indexer throws KeyNotFoundException.
        this.m_goldQueue.Enqueue(this.m_viewGold[key]);
        this.m_viewGold.Remove(key);

        if(null != this.m_checkGoldObj && this.m_checkGoldObj.Key == key) {
            if(this.m_viewGold.Count != 0) {
                // Takes whichever entry enumerates first as the new watched coin.
                foreach(KeyValuePair<int, WorldGold> viewItem in this.m_viewGold) {
                    this.m_checkGoldObj = viewItem.Value;
                    break;
                }
            }else {
                this.m_checkGoldObj = null;
            }
        }
    }

    /// <summary>
    /// Same hand-back as RepayGoldObj, but the item goes to the queue of its own type.
    /// </summary>
    public void RepayWorldObj(int key) {
        WorldItem item = this.m_viewItem[key];
        this.m_viewItem.Remove(key);
        this.m_itemQueue[item.myType].Enqueue(item);

        if (null != this.m_checkWorldItem && this.m_checkWorldItem.Key == key) {
            if (this.m_viewItem.Count != 0) {
                foreach (KeyValuePair<int, WorldItem> viewItem in this.m_viewItem) {
                    this.m_checkWorldItem = viewItem.Value;
                    break;
                }
            } else {
                this.m_checkWorldItem = null;
            }
        }
    }

    public void EnterObstacle(float pivotPosY) {
        bool useBoost = true;

        if(true == PlayInfo.m_usingSkipBoost) {
            useBoost = false;
        }

        // Integer division maps 0–2 to 0, so coins drop on seven rolls in ten, and never while the
        // skip boost is on.
        if((Random.Range(0, 10) / 3 != 0) && useBoost) {
            this.CreatGoldObjects(pivotPosY);
        }
    }

    private void CreatGoldObjects(float defaultY) {
        for (int i = 0; i < Random.Range(5, 7); ++i) {
            // The height rises by 0.7 and the delay by 0.2 per coin. The loop bound is drawn again
            // on every pass, so the count is not fixed ahead.
            this.CreateGold(defaultY + (i * 0.7f), 0.2f * i);
        }
    }

    public void EnemyDie(float pivotPosY, int level) {

        bool useBoost = true;

        if (true == PlayInfo.m_usingSkipBoost) {
            useBoost = false;
        }

        // A roll of 0–4, half the time, or the boost state picks coins over an item; the
        // non-short-circuit | evaluates both sides.
        bool bCreateGold = 5 > Random.Range(0, 10) | PLAYER_STATE.BOOST == PlayerManager.Instance.State;

        if (useBoost) {
            if (bCreateGold) {
                this.EnemyGoldeCreat(pivotPosY, level);
            }else {
                // 아이템 추가
                this.EnemyWorldItemCreate(
                    pivotPosY, 
                    Random.Range(0, this.m_itemLength),
                    0f
                    );
            }
        }
    }

    /// <summary>
    /// The boss's hp from the table sets how much gold drops.
    /// </summary>
    public void BossDie(float pivotPosY, int bossID) {
        this.BossGoldeCreat(pivotPosY, TableData.m_bossTable[bossID].m_hp);
        // The three drops use consecutive types, wrapping at m_itemLength. With 3 types and a roll
        // of 2, they are 2, 0 and 1, at x offsets -0.4, 0 and 0.4.
        int rundomIndex = Random.Range(0, this.m_itemLength);
        this.EnemyWorldItemCreate(
            pivotPosY,
            rundomIndex,
            -0.4f
            );

        this.EnemyWorldItemCreate(
            pivotPosY,
            (rundomIndex + 1) % this.m_itemLength,
            0f
            );

        this.EnemyWorldItemCreate(
            pivotPosY,
            (rundomIndex + 2) % this.m_itemLength,
            0.4f
            );
    }

    public void BossHitGetItem(float pivotPosY) {
        WorldItem newObj;

        // 박스랑 DNA 뿐임.
        int randomIndex = 1 + Random.Range(0, 2) * 2;

        // randomIndex is always 1 or 3, so only those two types drop here. A new one uses prefab
        // slot 1 + randomIndex, as elsewhere.
        if (0 == this.m_itemQueue[randomIndex].Count) {

            newObj = Instantiate(
                this.m_worldItem[(1 + randomIndex)]
                ).GetComponent<WorldItem>();

            newObj.SetParent(this.m_myTrs);
            newObj.myType = randomIndex;

            ( ( WorldItemObj )( newObj ) ).TakeFnc = this.m_itemTake ;
        }else {
            newObj = this.m_itemQueue[randomIndex].Dequeue();
        }

        newObj.PositionInit(pivotPosY, false);
        newObj.XposSet(0.4f * (Random.Range(0, 2) == 0 ? -1 : 1 ));

        this.m_viewItem.Add(newObj.Key, newObj);

        newObj.InitUpPosition(-4.5f);

        // Ten coins of value 1 start 1.0 above the pivot, each with an upward value between -5.25
        // and -3.5.
        for(int i = 0; i < 10; ++i) {
            this.CreateGoldCurrPosition(
                pivotPosY + 1.0f,
                -Random.Range(1.0f, 1.5f) * 3.5f,
                Random.Range(-0.4f, 0.4f),
                1
                );
        }

        if (null == this.m_checkWorldItem) {
            this.m_checkWorldItem = newObj;
        }
    }

    /// <summary>
    /// Breaks the amount into coins of 100, 10 and 1. For 235 that gives two 100s, three 10s and
    /// five 1s. Exactly 100 gives nine 10s and ten 1s, because the tests are strict. Nothing spawns
    /// when the amount is zero or less.
    /// </summary>
    private void BossGoldeCreat(float pivotPosY, int level) {
        float pivoYPos = 0.35f;

        while(level > 0) {
            if (level > 100) {
                level -= 100;
                this.CreateGoldCurrPosition(
                    pivotPosY, 
                    Random.Range(1.0f, 10.0f) * pivoYPos,
                    Random.Range(-0.4f, 0.4f),
                    100
                    );
            } else if (level > 10) {
                level -= 10;
                this.CreateGoldCurrPosition(
                    pivotPosY,
                    Random.Range(1.0f, 10.0f) * pivoYPos, 
                    Random.Range(-0.4f, 0.4f),
                    10
                    );

            } else {
                --level;
                this.CreateGoldCurrPosition(
                    pivotPosY, 
                    Random.Range(1.0f, 10.0f) * pivoYPos,
                    Random.Range(-0.4f, 0.4f),
                    1
                    );
            }
        }
    }

    /// <summary>
    /// Stacks unit coins in a centre column, sometimes with one coin at x ±0.4. A side coin does
    /// not raise the height of the next centre coin.
    /// </summary>
    private void EnemyGoldeCreat(float pivotPosY, int level) {
        bool sideNext = false;

        float defaultYPos = 0.35f;
        // The integer overload excludes the top value, so the count is level or level + 1.
        int maxLevel = Random.Range(level, level + 2);

        for(int i = 0; i < maxLevel; ++i) {
            if(sideNext) {
                sideNext = false;
                this.CreateGoldCurrPosition(pivotPosY, defaultYPos, 0.4f * (Random.Range(0, 2) == 0 ? -1.0f : 1.0f), 1);
            }else {
                sideNext = Random.Range(0, 2) == 0;
                this.CreateGoldCurrPosition(pivotPosY, defaultYPos, 0.0f, 1);
                // Each centre coin raises the next height by 0.45–0.55.
                defaultYPos +=  0.25f + Random.Range(0.2f, 0.3f);
            }
        }
    }

    /// <summary>
    /// Like CreateGold but with a chosen coin value, x offset and upward start value instead of a
    /// delay.
    /// </summary>
    private void CreateGoldCurrPosition(float height, float addUp, float addX, int gold) {
        WorldGold newGold;
        if (0 == this.m_goldQueue.Count) {
            newGold = Instantiate(this.m_worldItem[(int)ITEM_TYPE.GOLD]).GetComponentInChildren<WorldGold>();
            newGold.SetParent(this.m_myTrs);
            newGold.SetGold(gold);
        } else {
            newGold = this.m_goldQueue.Dequeue();
            newGold.SetGold(gold);
        }

        newGold.PositionInit(height, false);
        newGold.XposSet(addX);
        newGold.InitUpPosition(addUp);

        this.m_viewGold.Add(newGold.Key, newGold);

        if (null == this.m_checkGoldObj) {
            this.m_checkGoldObj = newGold;
        }
    }

    private void EnemyWorldItemCreate(float pivotPosY, int itemType, float addX) {
        WorldItem newObj;

        // Reuses an idle object of the same type when one exists, so only the first drops of a
        // type create new objects.
        if (0 == this.m_itemQueue[itemType].Count) {

            newObj = Instantiate(
                this.m_worldItem[(1 + itemType)]
                ).GetComponent<WorldItem>();

            newObj.SetParent(this.m_myTrs);
            newObj.myType = itemType;

            ((WorldItemObj)(newObj)).TakeFnc = this.m_itemTake;
        } else {
            newObj = this.m_itemQueue[itemType].Dequeue();
        }

        newObj.PositionInit(pivotPosY, false);

        newObj.XposSet(addX);

        this.m_viewItem.Add(newObj.Key, newObj);

        // 높이 추가하기
        newObj.InitUpPosition(1.5f);

        if (null == this.m_checkWorldItem) {
            this.m_checkWorldItem = newObj;
        }
    }
}
