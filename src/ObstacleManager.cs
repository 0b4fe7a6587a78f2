/*
 * Spawns and removes the level's obstacle blocks and bosses along the vertical axis. Init clears
 * old blocks and any boss, resets speed, spacing and helper managers, then places five blocks.
 * Each PassOneStep removes the oldest block once ten exist and adds a block, or a boss on every
 * hundredth step unless a skip boost is in use. preCreatPos holds the height of the last spawn,
 * and each spawn adds spacing to it. CheckLevel follows every spawn and, on a level-up, adds a
 * distance line, tightens spacing, raises speed and widens the prefab pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ObstacleManager : MonoBehaviour 
{

	public const int bossComeStep = 100;
	const int MAX_OBJ = 10;
	const int max_prefab = 10;
	const float minSpace = 4f;
	const float maxSpace = 6.5f;
	const float VIEW_DISTANCE = 10f;
	
	
	private static ObstacleManager instance;
	
	private float preCreatPos;
	/// <summary>
	/// Starting at -1 means the first pick can never count as a repeat.
	/// </summary>
	private int oldIdx = -1;
	/// <summary>
	/// Exclusive upper bound for prefab picks, starting at 2 so only the first two prefabs appear.
	/// </summary>
	private int m_maxCreateIdx;
	private int m_obstacleLenght;
	/// <summary>
	/// Pool size added to the within-group level, set to prefab count / 10 but at least 2.
	/// </summary>
	private int m_addCount;
	
	[SerializeField]	MapDistanceLineMgr	m_distanceLine;
	[SerializeField]	GameObject[] m_levelPrefab;
	[SerializeField]	GameLevelManager m_levelManager;
	[SerializeField]	GameObject[] m_bossPrefab;
	private int m_bossLenght;
	private Transform m_myTrs;
	private Queue<LevelBlock> m_levelBlock;

	BossControl m_currBoss;
	
	/// <summary>
	/// Vertical gap between spawns, shrinking from maxSpace to minSpace within each group of ten
	/// levels.
	/// </summary>
	private float defaultSpace = maxSpace;
	private float m_currVeiwDistanceLine;

	public static ObstacleManager Instance{ get { return instance; } }
	public float AddSpace { get { return defaultSpace;  } }
	public float CreatePos { get { return preCreatPos; } }

	public void Init()
	{
		
		if (null == m_levelBlock)
		{
			m_levelBlock = new Queue<LevelBlock>();
		}
		else
		{
			while(m_levelBlock.Count != 0)
			{
				LevelBlock currLevelBlock = m_levelBlock.Dequeue();
				Destroy(currLevelBlock.gameObject);
			}
		}

		if( null != m_currBoss )
		{
			m_currBoss.Init();
			m_currBoss = null;
		}

		RankViewMgr.Instance.Init();
		
		m_maxCreateIdx = 2;
		LevelBlock.MoveSpeed = LevelBlock.MinSpeed;
		defaultSpace = maxSpace;
		
		preCreatPos = 0f;
		m_distanceLine.Init();
		m_levelManager.Init();
		
		// The first five blocks are spawned at once, each starting to move after its own short delay.
		CreateNewObstacle(0f);
		// The first distance line sits halfway up to the first block.
		m_distanceLine.CreateLine(preCreatPos * 0.5f, m_levelManager.CurrLevel);
		CheckLevel();
		
		CreateNewObstacle(0.3f);
		CheckLevel();
		CreateNewObstacle(Random.Range(0.5f, 1f));
		CheckLevel();
		CreateNewObstacle(Random.Range(0.3f, 0.6f));
		CheckLevel();
		CreateNewObstacle(Random.Range(0.4f, 0.5f));
		CheckLevel();
	}
	
	public void ActStart(){     }

	public void ReStart()
	{
		UIManager.Instance.SetScore(PlayInfo.PassStep);
	}
	
	public void PassOneStep()
	{
		if (m_levelBlock.Count == MAX_OBJ)
		{
			LevelBlock currLevelBlock = m_levelBlock.Dequeue();
			Destroy(currLevelBlock.gameObject);
		}
		
		// Steps count ten per level plus the current check step, starting at 1: level 3 with check
		// step 4 gives 25.
		int currTotalStep = (m_levelManager.CurrLevel - 1) * 10 + m_levelManager.CurrCheckStep + 1;
		
		// Every hundredth step is a boss step, for example level 10 with check step 9.
		if( currTotalStep % bossComeStep != 0 )
		{
			// 장애물을 만든다.
			CreateNewObstacle(Random.Range(0.4f, 0.9f));
			CheckLevel();
		}
		else if( PlayInfo.m_usingSkipBoost || PlayInfo.m_usingItemSkipBoost )
		{
		
			CreateNewObstacle(Random.Range(0.4f, 0.9f));
			CheckLevel();
		}
		else
		{
			CreateBoss();
			CheckLevel();
		}
		
		
		RankViewMgr.Instance.CheckStep(PlayInfo.PassStep);
		
	}
	
	private void CreateBoss()
	{
		int currTotalStep = (m_levelManager.CurrLevel - 1) * 10 + m_levelManager.CurrCheckStep + 1;
		
		// Step 100 gives bossIdx 0 and step 200 gives 1. arrayIdx cycles through the boss prefabs
		// and jsonIdx counts completed cycles: with 3 prefabs, step 400 gives arrayIdx 0 and
		// jsonIdx 1, passing 75 to SetHp.
		int bossIdx = (currTotalStep / bossComeStep) - 1;
		
		int arrayIdx = bossIdx % m_bossLenght;
		
		int jsonIdx = bossIdx / m_bossLenght;
		
		// A boss is placed 4 units further up than a normal block would be.
		float defulatDistance = preCreatPos + defaultSpace + 4f;
		
		Transform currTrs = ((GameObject)Instantiate(m_bossPrefab[arrayIdx])).transform;
		Vector3 actPos = currTrs.localPosition;
		actPos.y = defulatDistance;
		currTrs.localPosition = actPos;
		
		m_currBoss = currTrs.GetComponent<BossControl>();
		
		m_currBoss.CmrMove = GameManager.Instance.CmrMove;
		
		m_currBoss.SetHp(arrayIdx, jsonIdx * (25 * m_bossLenght));
		
		// The next block is spaced from the boss's height.
		preCreatPos = defulatDistance;
	}
		
	
	private void CreateNewObstacle(float delay)
	{
		LevelBlock newObstacle;
		float beforeDistance = preCreatPos + defaultSpace;
		
		// Avoids repeating the previous prefab. On a repeat it adds 1 to max-1 and wraps, which
		// always lands on another index when the pool has at least two: with max 4 and repeat 2,
		// adding 3 gives 5 % 4 = 1.
		int index = Random.Range(0, m_maxCreateIdx) ;
		if (oldIdx == index)
		{
			index += Random.Range(1, m_maxCreateIdx);
			index %= m_maxCreateIdx;
		}
		
		oldIdx = index;
		
		newObstacle = ((GameObject)Instantiate(m_levelPrefab[index])).GetComponent<LevelBlock>();
		newObstacle.SetParent(m_myTrs);
		// The second argument is a coin flip between true and false.
		newObstacle.PositionInit(beforeDistance, Random.Range(0, 2) == 0);
		newObstacle.MoveStart(delay);
		// The clip uses the same index, so SfxManager's clip list must line up with m_levelPrefab.
		newObstacle.SetAudioClip(SfxManager.Instance.m_obstacleClips[index]);
		
		
		m_levelBlock.Enqueue(newObstacle); // 장애물 완료
		
		preCreatPos = beforeDistance;
		
		DecoManager.Instance.CreateDeco(preCreatPos);   // 데코 만들기
		
		
		// Blocks that allow enemies get one half of the time.
		if( Random.Range(0, 2) == 0 )
			if( newObstacle.CreateEnemy )
				EnemyManager.Instance.CreatEnemy(newObstacle.Height);
		
		// Uses the same step numbering as PassOneStep.
		RankViewMgr.Instance.CreateObject((m_levelManager.CurrLevel - 1) * 10 + (m_levelManager.CurrCheckStep + 1), newObstacle.m_exitTrs.position);
	}
	
	private void CheckLevel()
	{
		if (m_levelManager.CheckLevelUp())
		{
			
			int currStep = m_levelManager.CurrLevel - 1;
			// Position within a group of ten levels, from 0 to 9.
			int currAdd = currStep % 10;
			
			
			m_distanceLine.CreateLine(preCreatPos + defaultSpace * 0.5f, m_levelManager.CurrLevel);
			
			// currAdd 0 gives 6.5, 9 gives 4 and 4.5 gives 5.25, and spacing jumps back to 6.5 at
			// each new group.
			defaultSpace = Mathf.Lerp(maxSpace, minSpace, currAdd / 9f);
			
			
			// Log base 100 of (group + 1) with integer division: group 0 gives MinSpeed, group 9
			// gives 0.5 of the way to MaxSpeed and group 99 gives MaxSpeed, which Lerp clamps
			// beyond.
			LevelBlock.MoveSpeed = Mathf.Lerp(LevelBlock.MinSpeed, LevelBlock.MaxSpeed, Mathf.Log( (currStep / 10) + 1, 100));
			// Grows the pool and caps it at the prefab count: with 15 prefabs, addCount 2 and
			// currAdd 5 the pool is 7.
			m_maxCreateIdx = currAdd + m_addCount;
			m_maxCreateIdx = m_obstacleLenght < m_maxCreateIdx ? m_obstacleLenght : m_maxCreateIdx;
			
			EnemyManager.Instance.UpdateLevel(m_levelManager.CurrLevel);
			
		}
	}
	
	
	void Awake()
	{
		m_myTrs = transform;
		instance = this;
		
		m_obstacleLenght = m_levelPrefab.Length;
		// 25 prefabs give 2 and 35 give 3.
		m_addCount = m_obstacleLenght / 10;
		m_addCount = m_addCount < 2 ? 2 : m_addCount;
		m_bossLenght = m_bossPrefab.Length;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
