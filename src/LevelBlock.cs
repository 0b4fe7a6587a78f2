/*
 * Base obstacle block. Awake caches the transform, points the per-frame delegate at an empty
 * method and calls AwakeInit. MoveStart waits the given delay in a coroutine, then calls StartInit
 * and switches the delegate to MoveUpdate, which Update runs every frame until StopMove switches
 * it back. Subclasses override these hooks; the default MoveUpdate swings all models left and
 * right. The static MoveSpeed is shared by every block.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 장애물 블록의 기본. ObstacleManager가 배치하고, 지연 후 움직임을 시작한다.
/// 기본 움직임은 모델들을 좌우로 왕복시키며, 하위 클래스가 MoveUpdate를 바꾼다.
/// </summary>
public class LevelBlock : MonoBehaviour
{
    private delegate void FncPointer();

    /// <summary>
    /// The coroutine is started and stopped by this name, because Unity's StopCoroutine(string)
    /// only stops coroutines started with the same string.
    /// </summary>
    const string MoveWaitFncStr = "MoveWait";

    public const float MinSpeed = 1f;
    public const float MaxSpeed = 3f;
    public static float MoveSpeed = MinSpeed;

    public Transform m_exitTrs;         // 통과 라인 (랭크 표시 위치)
    public Transform[] m_modelTrs;      // 움직이는 모델
    [SerializeField]    protected AudioSource m_AudioSource;
    [SerializeField]    bool m_createEnemy = true;
    [SerializeField]    float m_moveWidth = 1.5f;   // 모델 좌우 이동 폭

    private FncPointer MoveFnc;
    private Transform m_myTrs;
    private float m_delay;
    private float m_moveOffset;
    private float m_moveDir = 1f;

    public float Height { get { return m_myTrs.position.y; } }
    public bool CreateEnemy { get { return m_createEnemy; } }

    void Awake()
    {
        m_myTrs = transform;
        MoveFnc = new FncPointer(P_VoidFnc);
        AwakeInit();
    }

    void Update()
    {
        MoveFnc();
    }

    public void SetParent(Transform parent)
    {
        m_myTrs.parent = parent;
    }

    public void PositionInit(float height, bool rot)
    {
        Vector3 pos = m_myTrs.position;
        pos.x = 0f;
        pos.y = height;
        m_myTrs.position = pos;

        // 좌우 반전
        if (rot)
        {
            // Rotate is relative, so each call with rot true turns the block a further 180
            // degrees.
            m_myTrs.Rotate(Vector3.up, 180f);
        }
    }

    public void MoveStart(float delay)
    {
        m_delay = delay;
        // Stopping first means a repeated MoveStart restarts the wait instead of running two
        // waits.
        StopCoroutine(MoveWaitFncStr);
        StartCoroutine(MoveWaitFncStr);
    }

    IEnumerator MoveWait()
    {
        yield return new WaitForSeconds(m_delay);
        StartInit();
        MoveFnc = new FncPointer(P_MoveUpdate);
    }

    public void StopMove()
    {
        StopCoroutine(MoveWaitFncStr);
        // Cancels a pending wait as well, so StartInit will not run later for a block that has
        // been stopped.
        MoveFnc = new FncPointer(P_VoidFnc);
        AudioStop();
    }

    private void P_VoidFnc() { }
    private void P_MoveUpdate() { MoveUpdate(); }

    protected virtual void AwakeInit() { }
    protected virtual void StartInit() { }

    protected virtual void MoveUpdate()
    {
        // 폭 끝에서 방향을 바꾼다
        float move = Time.deltaTime * MoveSpeed * m_moveDir;
        m_moveOffset += move;
        // Example: with MoveSpeed 1 and width 1.5, the offset grows by deltaTime each frame until
        // it passes 1.5, then shrinks until it passes -1.5. The models therefore swing about ±1.5
        // around their start, overshooting by at most one frame's step.
        if (Mathf.Abs(m_moveOffset) > m_moveWidth)
        {
            m_moveDir = -m_moveDir;
        }

        for (int i = 0; i < m_modelTrs.Length; ++i)
        {
            Vector3 pos = m_modelTrs[i].localPosition;
            // Every model moves by the same step as the offset, so each one's shift from its start
            // always equals m_moveOffset.
            pos.x += move;
            m_modelTrs[i].localPosition = pos;
        }
    }

    public virtual void SetAudioClip(AudioClip clip)
    {
        m_AudioSource.clip = clip;
    }

    public void AudioPlay()
    {
        // The volume is read from SoundManager.m_sfx on every play, so a settings change applies
        // from the next sound.
        m_AudioSource.volume = SoundManager.m_sfx;
        m_AudioSource.Play();
    }

    public void AudioStop()
    {
        m_AudioSource.Stop();
    }
}
