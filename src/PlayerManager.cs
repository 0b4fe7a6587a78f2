/*
 * Drives the player character. It reacts to taps through the static PlayerInput events, moves
 * between normal, boost, swamp and invulnerable states, picks rigidbody profiles through
 * PlayRigidbodyState, and handles contact with traps, obstacles, items, enemies and the boss.
 * Awake caches the layers and the singleton reference but leaves the component disabled. ActStart
 * enables it, subscribes the tap handlers and resets through Init, and OnDestroy unsubscribes
 * them. m_state, m_doBoost, m_lockInput and bHit are shared across these paths, and the
 * ImmotalState and InputLockWait coroutines restore them after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Player 컨트롤러
/// </summary>
public class PlayerManager : MonoBehaviour
{
    //일반 무적 시간
    private const float defalutImmotalTime = 3.0f;
    //부스트 일때 무적 시간
    private const float boostImmotalTime = 1.5f;

    //Player 무적 상태에 대한 코루틴 함수 startCoroutine 인자
    private const string ImmotalStateStr = "ImmotalState";
    //Player Input 반응시간 코루틴 함수 startCoroutine 인자
    private const string inputLockFncStr = "InputLockWait";

    /// <summary>
	/// 플레이어 매니저 인스턴스
	/// </summary>
    private static PlayerManager instance;

    /// <summary>
    /// 플레이어 인스턴스 get 함수
    /// </summary>
    public static PlayerManager Instance
    {
        // Null until Awake runs, and null again after OnDestroy.
        get
        {
            return instance;
        }
    }

    //플레이어 인풋 입력 제한 시간
    private float m_inputLockTime;


    //플레이어 진행중 리지드바디 상태 코드
    [SerializeField]
    private PlayRigidbodyState m_rigidBodyState;

    /// <summary>
    /// These collaborators are set in the Inspector, and the methods below use them without null
    /// checks, so each must be assigned.
    /// </summary>
    [SerializeField]
    private PlayerAni m_ani;
    [SerializeField]
    private PlayerRenderCtrl m_rendererCtrl;
    [SerializeField]
    private PlayerBoostMgr m_boostMgr;
    [SerializeField]
    private PlayerItemBuff m_itemBuff;
    [SerializeField]
    private CameraMove m_cameraMove;
    [SerializeField]
    private GameObject m_boostParticlePrefab;
    [SerializeField]
    private GameObject m_ItemHelp;
    [SerializeField]
    private GameObject m_bossDieParticlePrefab;

    /// <summary>
    /// Created from m_boostParticlePrefab in CreateParticle and parented to the player. It is
    /// enabled when a boost starts and disabled when the boost finishes.
    /// </summary>
    private ParticleEffectCtrl m_boostParticle;

    /// <summary>
    /// The swamp currently holding the player, kept so ExitSwamp can call its ExitObstacle once and
    /// then clear it.
    /// </summary>
    private ForestLevel08 m_swampSave;
    private Transform m_myTrs;

    /// <summary>
    /// Holds earlier activeSelf values of m_ItemHelp. EnableItemHelper pushes a value and
    /// DisableItemHelper pops it, so the helper returns to whatever it showed before the matching
    /// start. Init clears the stack.
    /// </summary>
    private Stack<bool> m_ItemHelpState;

    /// <summary>
    /// Set by Shield and used up by the first trap or obstacle hit outside the swamp.
    /// </summary>
    private bool m_isSield = false;
    /// <summary>
    /// True from a successful ItemBoost until ItemBoostStop.
    /// </summary>
    private bool m_isItemBoost = false;

    public PlayerItemBuff ItemBuff
    {
        get { return m_itemBuff; }
    }

    public bool IsShield
    {
        get { return m_isSield; }
    }

    
    public bool IsItemBoost
    {
        get { return m_isItemBoost; }
    }

    //충돌 검사를 위한 LayerNumber
    private int m_bottomLayer;
    private int m_obstacleLayer;
    private int m_passLayer;
    private int m_trapLayer;
    private int m_worldItemLayer;
    private int m_enterObsLayer;
    private int m_enemyLayer;
    private int m_bossHitLayer;
    private int m_bossAttackLayer;
    private int m_bossEnterLayer;

    public Transform MyTrs
    {
        get { return m_myTrs; }
    }

    //참이면 boost가 실행중인 것
    private bool m_doBoost = false;
    //입력제어
    private bool m_lockInput = false;
    //부스트 종료 후 이어서 플레이어가 인풋이 제어되는지 여부
    private bool m_continueInput = false;

    //플레이어 상태
    private PLAYER_STATE m_state;
    public PLAYER_STATE State
    {
        get { return m_state; }
    }

    //일시정지 시 저장해 두는 속도
    private Vector2 saveVelocity;
    //무적 지속 시간
    private float m_ImmotalTime = defalutImmotalTime;

    /// <summary>
    /// Disables the component at once, so it stays off until ActStart. The layer lookups must
    /// finish before any collision callback compares against them. NameToLayer returns -1 for an
    /// unknown name, and that branch then never matches.
    /// </summary>
    void Awake()
    {
        //Player Move에 대한 처리는 따로 한다.
        enabled = false;

        //리지드바디 처리를 위한 테이블 초기화

        m_rigidBodyState.Init();
        //초기화 끝

        //충돌시 컬리젼 검출 레이어를 int형으로 가져옴
        m_bottomLayer = LayerMask.NameToLayer("Bottom");
        m_obstacleLayer = LayerMask.NameToLayer("Obstacle");
        m_passLayer = LayerMask.NameToLayer("Pass");
        m_trapLayer = LayerMask.NameToLayer("Trap");
        m_worldItemLayer = LayerMask.NameToLayer("WorldItem");
        m_enterObsLayer = LayerMask.NameToLayer("EnterObs");
        m_enemyLayer = LayerMask.NameToLayer("Enemy");
        m_bossHitLayer = LayerMask.NameToLayer("bossHit");
        m_bossAttackLayer = LayerMask.NameToLayer("bossAttack");
        m_bossEnterLayer = LayerMask.NameToLayer("bossEnter");

        m_myTrs = transform;

        // If a second PlayerManager wakes, it replaces this reference.
        instance = this;

        // Runs after m_myTrs is cached, because CreateParticle parents the particle to it.
        CreateParticle();
        m_ItemHelp.SetActive(false);
        m_ItemHelpState = new Stack<bool>();
    }

    //부스트시 켜지는 파티클 생성
    private void CreateParticle()
    {
        GameObject particleObj = (GameObject)Instantiate(m_boostParticlePrefab);
        Transform rTrs = particleObj.transform;
        // Parenting with zeroed local position and rotation keeps the particle centred on the
        // player as it moves.
        rTrs.parent = m_myTrs;
        rTrs.localPosition = Vector3.zero;
        rTrs.localRotation = Quaternion.identity;

        m_boostParticle = particleObj.GetComponent<ParticleEffectCtrl>();
    }
    void OnDestroy()
    {
        // The events are static, so without unsubscribing they would keep calling into this
        // destroyed instance.
        DisableClickEvent();

        //이벤트 연결 끊음
        instance = null;
    }

    //캐릭터 데이터 로드
    public void CharacterLoadInit()
    {
        // When table data isn't loaded yet, CharacterLoad is handed to TableData.WaitCallBack to
        // run later.
        if (TableData.IsDone)
        {
            CharacterLoad();
        }
        else
            TableData.WaitCallBack = CharacterLoad;
    }

    //캐릭터 데이터를 텍스쳐에서 로드
    private void CharacterLoad()
    {
        // The character table must contain an entry for UserInfo.characterID.
        m_ani.InitAniTexture(TableData.m_characterTable[UserInfo.characterID].m_path);
    }

    /// <summary>
    /// Resets the player for a fresh run: origin position, zero velocity, default physics, idle
    /// animation, cleared boost data and flags, an empty helper stack, NOMAL state and full
    /// visibility. The boost particle is turned off first if the player is still boosting.
    /// m_lockInput is not touched here, so ActStart and ReStart set it before calling Init.
    /// </summary>
    public void Init()
    {

        if (m_state == PLAYER_STATE.BOOST)
        {
            m_boostParticle.Disable();
        }

        m_myTrs.localPosition = Vector3.zero;
        m_rigidBodyState.Velocity = Vector2.zero;
        m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);

        m_ani.SetAniIdle();

        m_boostMgr.InitData();

        PlayInfo.m_usingSkipBoost = false;
        PlayInfo.m_usingItemSkipBoost = false;

        m_ItemHelpState.Clear();

        m_ItemHelp.SetActive(false);

        m_state = PLAYER_STATE.NOMAL;

        // A value of 1 becomes a blend offset of 0.5 in PlayerRenderCtrl.Disappear.
        m_rendererCtrl.Disappear(1);

        m_cameraMove.NomalMove();

        m_itemBuff.InitBuff(); //아이템 버프 초기화
        m_isSield = false;

        m_doBoost = false;
        m_isItemBoost = false;
    }

    /// <summary>
    /// Only press-down is observed, and EvClickUp has no subscriber here. Each call adds one more
    /// copy of both handlers, so it is paired with DisableClickEvent.
    /// </summary>
    private void EnableClickEvent()
    {
        PlayerInput.EvClickDown += DownEvent;
        PlayerInput.EvClickDown += ContinueDownEvent;
    }

    private void DisableClickEvent()
    {
        PlayerInput.EvClickDown -= DownEvent;
        PlayerInput.EvClickDown -= ContinueDownEvent;
    }

    /// <summary>
    /// An unlocked tap outside game over starts the rise animation.
    /// </summary>
    private void DownEvent(object obj, EventArgs arg)
    {
        //input이 제어 되지 않으면 상승 동작 시작
        //단, 게임오버라면 동작 안함

        if (false == m_lockInput && GameManager.Instance.GameState != GAME_STATE.OVER)
        {
            m_ani.SetAniMove();

            // While boosting, only the animation is set, and the velocity set when the boost
            // started stays unchanged.
            if (m_state != PLAYER_STATE.BOOST)
                m_rigidBodyState.AddForce();
        }
    }

    /// <summary>
    /// Both handlers run on the same tap, DownEvent first because it subscribed first. After
    /// Coutinue, m_lockInput is true, so DownEvent does nothing. This handler then turns the first
    /// tap into a restart of dynamic physics, zero velocity and an upward force, and unlocks input
    /// for later taps. If boosting, it only unlocks.
    /// </summary>
    private void ContinueDownEvent(object obj, EventArgs arg)
    {
        //부스트 종료 직후 이면 처음에 입력에 대한 제어를 풀어 준다.
        if (m_continueInput)
        {
            if (m_state != PLAYER_STATE.BOOST)
            {
                m_rigidBodyState.Kinematic = false;
                m_rigidBodyState.Velocity = Vector2.zero;
                m_ani.SetAniMove();

                m_rigidBodyState.AddForce();
            }
            m_lockInput = false;
            m_continueInput = false;
        }
    }

    //시작
    public void ActStart()
    {
        // Enables the component and wires input before Init. ReStart differs by not subscribing
        // again and by clearing the saved pause velocity.
        enabled = true;

        m_lockInput = false;
        m_continueInput = false;

        EnableClickEvent();

        m_rigidBodyState.Velocity = Vector2.zero;
        m_rigidBodyState.Kinematic = false;

        Init();
    }

    //재시작
    public void ReStart()
    {
        // Clears the velocity saved by Pause, so a later UnPause won't bring back motion from the
        // previous run.
        saveVelocity = Vector2.zero;

        m_rigidBodyState.Velocity = Vector2.zero;
        m_rigidBodyState.Kinematic = false;

        m_lockInput = false;
        m_continueInput = false;

        m_doBoost = false;

        Init();
    }

    public void Pause()
    {
        // The velocity is stored before the body sleeps. UnPause wakes the body first and only
        // then assigns the velocity back.
        saveVelocity = m_rigidBodyState.Velocity;
        m_rigidBodyState.Sleep();
    }

    public void UnPause()
    {
        m_rigidBodyState.WakeUp();
        m_rigidBodyState.Velocity = saveVelocity;
    }

    //이어하기시 플레이어 바라보고 있던것 다시 true
    public void Coutinue()
    {
        #region 날씨
        // This runs while m_state still holds its old value. A player still in SWAMP or BOOST
        // therefore gets the default profile, because ChangeWeatherState refuses in those states
        // and for any weather it doesn't map.
        if (WeatherManager.Instance.weather != WEATHER.NONE)
        {
            if (!ChangeWeatherState(WeatherManager.Instance.weather))
                m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
        }
        else
            m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
        #endregion

        // The player resumes invulnerable for defalutImmotalTime (3 s). Input stays locked until
        // ContinueDownEvent handles the first tap.
        m_state = PLAYER_STATE.IMMOTAL;
        m_doBoost = false;
        m_rigidBodyState.Velocity = Vector2.zero;

        m_ani.SetAniIdle();

        m_lockInput = true;
        m_continueInput = true;

        m_ImmotalTime = defalutImmotalTime; //일반 무적 시간
        m_rendererCtrl.BlingStart();
        m_rendererCtrl.Disappear(1);
        // Each call starts a separate timer, and whichever one ends resets m_state from m_doBoost.
        StartCoroutine(ImmotalStateStr);
    }

    /// <summary>
    /// Set by a boss or enemy hit and cleared by InputLockWait, so one contact counts once per
    /// input pause. While it is set, BoostModeStart refuses to boost.
    /// </summary>
    private bool bHit = false;
    /// <summary>
    /// Time.time of the last MaxBoostMode call that passed the one-second throttle.
    /// </summary>
    private float boostTime = 0;

    /// <summary>
    /// Allows at most one attempt per second. A call within 1 s of the last accepted one returns
    /// false and leaves boostTime alone: with calls at 10.0 s and 10.6 s the second is rejected,
    /// and one at 11.1 s goes ahead. The throttle applies even when the weather check then refuses.
    /// The return value is the gauge's full-charge result, so it is true even when the player is
    /// already boosting and nothing starts.
    /// </summary>
    public bool MaxBoostMode()
    {
        //날씨에 상태
        bool isCharged = false;

        if (Time.time - boostTime < 1)
        {
            return false;
        }

        boostTime = Time.time;

        if (WeatherManager.Instance.weather == WEATHER.NONE)
        {
            CommentManager.Instance.CantBoostForWeather();
            return isCharged;
        }


        isCharged = PlayerBoostMgr.Instance.BoostGageFullCharge();

        //부스트
        if (isCharged)
        {
            if (m_state != PLAYER_STATE.BOOST && GameManager.Instance.GameState == GAME_STATE.PLAY)
            {
                // The swamp is left first, so its physics and ExitObstacle cleanup run before the
                // boost overrides state and velocity.
                if (m_state == PLAYER_STATE.SWAMP)
                {
                    ExitSwamp();
                }

                m_boostMgr.BoostStart();

                //상태 boost로 변경 및 리지드바디 설정
                m_state = PLAYER_STATE.BOOST;

                // Sets the y velocity directly to the boost manager's speed and clears Kinematic,
                // so physics carries the body.
                m_rigidBodyState.Velocity = new Vector2(0, m_boostMgr.CurrSpeed);
                m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.BOOST);
                m_rigidBodyState.Kinematic = false;

                m_ani.SetAniMove();
                m_doBoost = true;

                m_boostParticle.Enable();
                m_cameraMove.BoostMove();
                EnableItemHelper(); //아이템 툴팁 활성화

                WorldItem.lerpSpeed = 2.5f;

                // The music index is the level minus one, so level 1 plays track 0.
                BgmManager.Instance.BoostPlay(m_boostMgr.CurrLevel - 1);

                CommentManager.Instance.Boost();

                isCharged = true;
            }
        }

        return isCharged;
    }

    //부스트발동 버튼에 의해 발동됨
    public bool BoostModeStart()
    {
        //날씨에 상태
        bool isStarted = false;

        // Refused while bHit is set, and this returns false. Unlike MaxBoostMode, it needs only a
        // boost level above zero, not a full gauge.
        if (bHit)
        {
            return !bHit;
        }

        if (WeatherManager.Instance.weather == WEATHER.NONE)
        {
            CommentManager.Instance.CantBoostForWeather();
            return isStarted;
        }



        //부스트

        if (m_boostMgr.CurrLevel > 0)
        {
            if (m_state != PLAYER_STATE.BOOST && GameManager.Instance.GameState == GAME_STATE.PLAY)
            {
                if (m_state == PLAYER_STATE.SWAMP)
                {
                    ExitSwamp();
                }

                m_boostMgr.BoostStart();

                //상태 boost로 변경 및 리지드바디 설정
                m_state = PLAYER_STATE.BOOST;

                m_rigidBodyState.Velocity = new Vector2(0, m_boostMgr.CurrSpeed);
                m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.BOOST);
                m_rigidBodyState.Kinematic = false;

                m_ani.SetAniMove();
                m_doBoost = true;

                m_boostParticle.Enable();
                m_cameraMove.BoostMove();
                EnableItemHelper(); //아이템 툴팁 활성화

                WorldItem.lerpSpeed = 2.5f;

                BgmManager.Instance.BoostPlay(m_boostMgr.CurrLevel - 1);

                CommentManager.Instance.Boost();

                isStarted = true;
            }
        }

        return isStarted;
    }

    /// <summary>
    /// Does nothing outside PLAY. Otherwise it leaves the boost as invulnerable, with upward
    /// velocity 3 and weather physics. m_doBoost is cleared before ImmotalState starts, so after
    /// boostImmotalTime (1.5 s) the timer returns the player to NOMAL.
    /// </summary>
    public void BoostFinish()
    {
        if (GameManager.Instance.GameState == GAME_STATE.PLAY)
        {
            //카메라 줌 초기화, 관성을 주어 부드럽게 위로 올라감
            m_state = PLAYER_STATE.IMMOTAL;
            m_rigidBodyState.Velocity = new Vector2(0, 3);

            m_rigidBodyState.Kinematic = false;

            #region 날씨
            if (WeatherManager.Instance.weather != WEATHER.NONE)
            {
                if (!ChangeWeatherState(WeatherManager.Instance.weather))
                    m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
            }
            else
                m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
            #endregion

            m_doBoost = false;

            //부스트가 발동한 후 무적 모드는 1.5초로 설정, 리지드바디 값 설정
            m_ImmotalTime = boostImmotalTime;
            m_rendererCtrl.BlingStart();
            StartCoroutine(ImmotalStateStr);

            m_boostParticle.Disable();
            m_cameraMove.BoostFinish();
            DisableItemHelper();

            // Item lerp speed drops from the 2.5 used during boost to 1.5, the value of
            // boostImmotalTime.
            WorldItem.lerpSpeed = boostImmotalTime;

            BgmManager.Instance.BoostEnd();
        }
    }

    public void EnableItemHelper()
    {
        m_ItemHelpState.Push(m_ItemHelp.activeSelf);
        m_ItemHelp.SetActive(true);
    }

    /// <summary>
    /// With an empty stack the helper is simply hidden. Otherwise it returns to the pushed value.
    /// Example: start hidden, Enable pushes false, Enable again pushes true; the first Disable pops
    /// true so it stays shown, and the second pops false so it hides.
    /// </summary>
    public void DisableItemHelper()
    {
        if (m_ItemHelpState.Count == 0)
        {
            m_ItemHelp.SetActive(false);
            return;
        }

        m_ItemHelp.SetActive(m_ItemHelpState.Pop());
    }

    /// <summary>
    /// The shield lasts until the next trap or obstacle hit. Init clears it.
    /// </summary>
    public void Shield()
    {
        m_isSield = true;
    }

    /// <summary>
    /// WaitForSeconds reads m_ImmotalTime when the coroutine starts. After the wait, the state
    /// becomes BOOST if a boost is still running and NOMAL otherwise, and blinking eases out.
    /// </summary>
    private IEnumerator ImmotalState()
    {
        //무적 지속시간, 0이되면 무적 상태 해제
        yield return new WaitForSeconds(m_ImmotalTime);

        //이전 보드를 타고 있으면 그대로 상승중으로

        m_state = m_doBoost == false ? PLAYER_STATE.NOMAL : PLAYER_STATE.BOOST;

        m_rendererCtrl.BlingFinish();
    }

    /// <summary>
    ///  Player 충돌 처리
    /// </summary>
    ///<param name="coll">플레이어가 충돌하는 객체</param>
    public void OnCollisionEnter2D(Collision2D coll)
    {
        //충돌한 객체의 GameObject 참조
        GameObject rObj = coll.gameObject;
        //충돌한 객체의 레이어값을 받아 놓는다.
        int rCollLayer = rObj.layer;

        //충돌한 객체가 Bottom일때 Idle 애니메이션으로 변경한다.
        if (m_bottomLayer == rCollLayer)
        {
            // Landing on the bottom layer switches to the idle animation. This check runs
            // independently of the checks below.
            m_ani.SetAniIdle();
        }

        //충돌한 객체가 장애물일 때
        if (m_trapLayer == rCollLayer)
        {
            //플레이어가 무적 상태가 아닐때 게임 오버 처리, 게임오버 함수에 게임오버 관련 코드를 처라
            if (m_state == PLAYER_STATE.IMMOTAL)
            {
                // While invulnerable, touching a trap only resets the animation.
                m_ani.SetAniIdle();
            }
            else if (m_isSield) //쉴드 사용 시
            {
                // The shield absorbs the trap: it is used up, and 0.5 s of blinking
                // invulnerability follows.
                m_ani.SetAniIdle();
                m_state = PLAYER_STATE.IMMOTAL;

                SfxManager.Instance.Play(SFX.BREAK_SHIELD, 3);
                m_isSield = false;

                m_itemBuff.BreakShield();

                m_ImmotalTime = 0.5f;
                m_rendererCtrl.BlingStart();    //이펙트 깜빡임
                StartCoroutine(ImmotalStateStr);
            }
            else
            {
                // Otherwise the trap ends the run. Input is locked here, and the rigidbody's
                // velocity and Kinematic are left as they are.
                SfxManager.Instance.Play(SFX.PLAYER_DEATH, 3);
                m_ani.SetAniDie();
                m_lockInput = true;
                GameManager.Instance.GameOver();

                CommentManager.Instance.Die();
            }
        }
        else if (m_bossHitLayer == rCollLayer && !bHit)
        {
            // Damage is Power + level × 3 × Boost: Power 10, level 2 and Boost 1.5 give 10 + 9 =
            // 19. StopBoost then runs, and the knockback speed of 2 per level uses CurrLevel as
            // read after StopBoost. The player also drops 0.3 units and input pauses for 0.2 s.
            if (m_state == PLAYER_STATE.BOOST)
            {
                rObj.SendMessage("Hit", PlayInfo.Power + (m_boostMgr.CurrLevel * 3f * PlayInfo.Boost));
                m_boostMgr.StopBoost();
                m_rigidBodyState.Velocity = -Vector3.up * m_boostMgr.CurrLevel * 2;
                m_rigidBodyState.Position = m_rigidBodyState.Position - Vector2.up * 0.3f;
                PauseInput(0.2f);
            }
            else
            {
                // A hit without boost deals Power plus half of Boost rounded down: Power 10 and
                // Boost 3 give 11. A smaller knockback and a 0.1 s pause follow, and the gauge
                // charges unless the player is invulnerable.
                rObj.SendMessage("Hit", PlayInfo.Power + Mathf.FloorToInt(PlayInfo.Boost * 0.5f));
                m_rigidBodyState.Velocity = -Vector3.up * 0.5f;
                m_rigidBodyState.Position = m_rigidBodyState.Position - Vector2.up * 0.2f;
                PauseInput(0.1f);

                if (m_state != PLAYER_STATE.IMMOTAL)
                {
                    m_boostMgr.BossHitCharge();
                }
            }
            bHit = true;
            //bHit처리 해주지 않으면 아직 안끝났을떄 다시 사라지기떄문에 처리
        }

    }

    /// <summary>
    /// The delay goes into a field that InputLockWait reads at its start, so each pause uses its
    /// own duration.
    /// </summary>
    private void PauseInput(float pauseTime)
    {
        m_inputLockTime = pauseTime;
        m_lockInput = true;
        StartCoroutine(inputLockFncStr);
    }

    /// <summary>
    /// Input is unlocked afterwards only if the game is still in PLAY, so a game over during the
    /// pause keeps it locked. bHit is cleared either way.
    /// </summary>
    private IEnumerator InputLockWait()
    {
        yield return new WaitForSeconds(m_inputLockTime);

        if (GameManager.Instance.GameState == GAME_STATE.PLAY)
            m_lockInput = false;

        bHit = false;
    }

    /// <summary>
    /// Player 장애물 처리
    /// </summary>
    ///<param name="other">Player와 충돌한 객체</param>
    public void OnTriggerExit2D(Collider2D other)
    {
        GameObject rObj = other.gameObject;

        // Leaving a collider tagged swamp ends the swamp state, but only if the player is still in
        // SWAMP.
        if (rObj.tag == "swamp")
        {
            if (m_state == PLAYER_STATE.SWAMP)
                ExitSwamp();
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        GameObject rObj = other.gameObject;
        int rCollLayer = rObj.layer;

        // Every trigger is ignored outside PLAY. The layer branches below are exclusive and tested
        // in order.
        if (GameManager.Instance.GameState == GAME_STATE.PLAY)
        {
            if (m_obstacleLayer == rCollLayer)
            {
                // Obstacles hurt only outside IMMOTAL and BOOST. A swamp-tagged obstacle traps the
                // player instead of ending the run.
                if (m_state != PLAYER_STATE.IMMOTAL && m_state != PLAYER_STATE.BOOST)
                {
                    if (rObj.tag == "swamp")
                    {
                        // The swamp object must carry a ForestLevel08Model component.
                        ForestLevel08 swamp = rObj.GetComponent<ForestLevel08Model>().Level08;

                        swamp.StartTimeLife();
                        m_swampSave = swamp;
                        EnterSwamp();
                        CommentManager.Instance.InSwamp();
                        return;
                    }

                    //장애물
                    ForestObstacleModel obstacleModel = rObj.GetComponent<ForestObstacleModel>();

                    GameOver(obstacleModel);
                }
            }
            else if (m_passLayer == rCollLayer) //통과 레이어와 충돌하면
            {
                // Only this collider component is destroyed, not its GameObject, so each pass
                // marker counts once.
                Destroy(other);
                GameManager.Instance.PassStep();
                m_boostMgr.CheckStepCheck();
                WeatherManager.Instance.PassStep();
                // Outside boost, passing a step resets the boost manager's timer and posts a
                // comment.
                if (m_state != PLAYER_STATE.BOOST)
                {
                    m_boostMgr.InitTime();
                    CommentManager.Instance.PassStep();
                }
            }
            else if (m_worldItemLayer == rCollLayer) //아이템 레이어와 충돌하면
            {
                //아이템 인스턴스 불러오기
                WorldItem itemInstance = rObj.GetComponent<WorldItem>();

                //아이템 습득
                itemInstance.TakeItem();
            }
            else if (m_enterObsLayer == rCollLayer) //레이어와 충돌하면
            {
                //장애물 진입 이벤트 기능 실행 시작
                WorldItemMgr.Instance.EnterObstacle(rObj.transform.parent.position.y);
                // Removing this collider stops the obstacle-entry event from firing again. The y
                // passed above comes from the parent's position.
                Destroy(other);
            }
            else if (m_enemyLayer == rCollLayer)
            {
                // Enemies react only while the player moves up or holds still (y ≥ 0). A boost
                // kills at once through OneShot. Otherwise the enemy takes a single hit per input
                // pause, with a small knockback. The receiver needs methods named OneShot and hit.
                if (m_rigidBodyState.Velocity.y >= 0)
                {
                    if (m_state == PLAYER_STATE.BOOST)
                    {
                        rObj.SendMessage("OneShot");
                    }
                    else if (!bHit)
                    {
                        m_rigidBodyState.Velocity = -Vector3.up * 0.5f;
                        m_rigidBodyState.Position = m_rigidBodyState.Position - Vector2.up * 0.15f;
                        PauseInput(0.1f);
                        rObj.SendMessage("hit", PlayInfo.Power);
                        bHit = true;
                    }
                }
            }
            else if (m_bossEnterLayer == rCollLayer)
            {
                // The message goes to the parent, and this trigger's whole GameObject is
                // destroyed, so boss entry happens once.
                rObj.transform.parent.SendMessage("EnterBoss");
                Destroy(rObj);
            }
            else if (m_bossAttackLayer == rCollLayer && (m_state != PLAYER_STATE.IMMOTAL && m_state != PLAYER_STATE.BOOST))
            {
                //보스 충돌
                GameOver(null, true);
            }
        }
    }

    /// <summary>
    /// 플레이어 게임오버 시의 셋팅
    /// </summary>
    public void GameOver(ForestObstacleModel obstacleModel, bool isBoss = false)
    {
        //sheild 사용중시 예외처리
        if (m_isSield && m_state != PLAYER_STATE.SWAMP)
        {
            // Reached only with a shield outside SWAMP. In the swamp the shield is ignored, stays
            // set, and the run ends.
            m_state = PLAYER_STATE.IMMOTAL;

            SfxManager.Instance.Play(SFX.BREAK_SHIELD, 3);
            m_isSield = false;

            m_itemBuff.BreakShield();

            m_ImmotalTime = 0.5f;
            m_rendererCtrl.BlingStart();    //이펙트 깜빡임
            StartCoroutine(ImmotalStateStr);
        }
        else
        {
            // Stops the obstacle that caused the death. It is null for boss attacks.
            if (null != obstacleModel)
            {
                obstacleModel.Stop();
            }

            m_ani.SetAniDie();

            //다시는 움직일 수 없도록 리지드바디로 잠금
            m_rigidBodyState.Velocity = Vector3.zero;
            m_rigidBodyState.Kinematic = true;

            m_lockInput = true;

            SfxManager.Instance.Play(SFX.PLAYER_DEATH, 3);
            GameManager.Instance.GameOver();

            CommentManager.Instance.Die();

            // A boss death also spawns an unparented particle at the player's position.
            if (isBoss)
                Instantiate(m_bossDieParticlePrefab, m_myTrs.position, Quaternion.identity);
        }
    }

    public void CharacterDisappear(float value)
    {
        // PlayerRenderCtrl clamps the value to 0–1 before using it.
        m_rendererCtrl.Disappear(value);
    }

    /// <summary>
    /// Stops the player and switches to swamp physics. ExitSwamp can release a swamp only if
    /// m_swampSave was set beforehand, as OnTriggerEnter2D does.
    /// </summary>
    public void EnterSwamp()
    {
        m_state = PLAYER_STATE.SWAMP;
        m_rigidBodyState.Velocity = Vector2.zero;
        m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.SWAMP);
    }

    /// <summary>
    /// Releases the stored swamp once and returns to NOMAL only if the player is still in SWAMP.
    /// That state change must come before the weather step, because ChangeWeatherState refuses in
    /// SWAMP. It then pushes the player up at speed 2 and locks input for 0.1 s.
    /// </summary>
    private void ExitSwamp()
    {
        if (null != m_swampSave)
        {
            m_swampSave.ExitObstacle();
            m_swampSave = null;
        }

        if (m_state == PLAYER_STATE.SWAMP)
            m_state = PLAYER_STATE.NOMAL;

        m_rigidBodyState.Velocity = Vector2.up * 2;

        #region 날씨
        if (WeatherManager.Instance.weather != WEATHER.NONE)
        {
            if (!ChangeWeatherState(WeatherManager.Instance.weather))
                m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
        }
        else
            m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
        #endregion
        

        m_rendererCtrl.Disappear(1);
        PauseInput(0.1f);
    }

    /// <summary>
    /// 아이템 부스트 시작, 부스트 상태로 변경 및 리지드바디 설정
    /// </summary>
    public void ItemBoost(int maxStep)
    {
        // Works like the button boost, with three differences: speed comes from ItemBoostSpeed
        // after ItemBoostStart(maxStep), music track 2 is fixed, and m_isItemBoost marks the boost
        // for ItemBoostStop.
        if (m_state != PLAYER_STATE.BOOST && GameManager.Instance.GameState == GAME_STATE.PLAY)
        {
            if (m_state == PLAYER_STATE.SWAMP)
            {
                ExitSwamp();
            }

            //상태 boost로 변경 및 리지드바디 설정
            m_state = PLAYER_STATE.BOOST;
            m_boostMgr.ItemBoostStart(maxStep);

            m_rigidBodyState.Velocity = new Vector2(0, m_boostMgr.ItemBoostSpeed);
            m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.BOOST);

            m_ani.SetAniMove();
            m_doBoost = true;

            m_boostParticle.Enable();
            m_cameraMove.BoostMove();
            EnableItemHelper(); //아이템 툴팁 활성화

            WorldItem.lerpSpeed = 2.5f;

            BgmManager.Instance.BoostPlay(2);

            CommentManager.Instance.Boost();

            m_isItemBoost = true;
        }
    }

    /// <summary>
    /// 아이템 부스트 해제
    /// </summary>
    public void ItemBoostStop()
    {
        // BoostFinish acts only during PLAY, but the skip flags and the item-boost mark are
        // cleared regardless.
        BoostFinish();
        PlayInfo.m_usingSkipBoost = false;
        PlayInfo.m_usingItemSkipBoost = false;
        m_isItemBoost = false;
    }

    /// <summary>
    /// 날씨 상태 변경
    /// </summary>
    public bool ChangeWeatherState(WEATHER weather)
    {
        // Returns true only when a profile was applied. That never happens in SWAMP or BOOST, or
        // for any weather other than WIND, RAIN and SNOW, including NONE. In those cases physics
        // stays unchanged, and callers fall back to DEFUALT.
        bool successChanger = false;
        if (m_state != PLAYER_STATE.SWAMP && m_state != PLAYER_STATE.BOOST)
        {
            switch (weather)
            {
                case WEATHER.WIND:
                    m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.WEATHER_WIND);
                    successChanger = true;
                    break;
                case WEATHER.RAIN:
                    m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.WEATHER_RAIN);
                    successChanger = true;
                    break;
                case WEATHER.SNOW:
                    m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.WEATHER_SNOW);
                    successChanger = true;
                    break;
            }
        }

        return successChanger;
    }

    /// <summary>
    /// 날씨 상태 종료
    /// </summary>
    public void FinishWeatherState()
    {
        // Swamp and boost keep their own physics, and any other state goes back to default.
        if (m_state != PLAYER_STATE.SWAMP && m_state != PLAYER_STATE.BOOST)
            m_rigidBodyState.SetValue(PlayRigidbodyState.STATE.DEFUALT);
    }
}
