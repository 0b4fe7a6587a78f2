/*
 * Keeps the orthographic camera at a fixed x above the player and moves it only upward during
 * play, keeping the background map matched to the camera's size and height. Boost calls start a
 * timed blend of size and look-ahead offset, which LateUpdate drives through the ZoomFnc delegate;
 * when no blend is running, ZoomFnc points at a no-op. BossMove adds a short sideways shake.
 * NomalMove resets size, offset and height at once and reinitialises the background.
 */
using UnityEngine;

/// <summary>
/// 메인 카메라: 플레이어 높이를 따라가고, 부스트 때 줌아웃 후 돌아온다.
/// 배경(BackGroundMap)의 크기, 높이 스크롤, 부스트 블렌드도 여기서 맞춘다.
/// </summary>
public class CameraMove : MonoBehaviour
{
    private delegate void FncPointer();

    [SerializeField]
    private Camera m_camera;
    [SerializeField]
    private Transform m_playerTrs;
    [SerializeField]
    private BackGroundMap m_backGround;

    //플레이어 위로 더 보여주는 거리
    [SerializeField]
    private float m_nomalOffset = 3f;
    [SerializeField]
    private float m_boostOffset = 6f;
    //부스트 때 카메라 사이즈 배율
    [SerializeField]
    private float m_boostZoom = 1.4f;
    [SerializeField]
    private float m_followSpeed = 8f;
    [SerializeField]
    private float m_zoomSpeed = 2f;
    //보스 등장 흔들림
    [SerializeField]
    private float m_shakeTime = 0.6f;
    [SerializeField]
    private float m_shakeWidth = 0.3f;

    private Transform m_myTrs;
    private FncPointer ZoomFnc;

    private float m_nomalSize;
    private float m_offset;
    private float m_zoomTime;
    private float m_startSize;
    private float m_endSize;
    private float m_startOffset;
    private float m_endOffset;
    private float m_defaultX;
    private float m_shakeRemain;

    void Awake()
    {
        m_myTrs = transform;
        m_nomalSize = m_camera.orthographicSize;
        m_offset = m_nomalOffset;
        m_defaultX = m_myTrs.position.x;
        ZoomFnc = P_VoidFnc;

        // 배경 크기는 BackGroundMap.Start 전에 정해져야 스크롤 비율이 맞는다
        m_backGround.SetDefaultSize(m_nomalSize);
    }

    void LateUpdate()
    {
        ZoomFnc();

        //올라가기만 한다: 떨어지는 플레이어는 화면 아래 데드라인(Trap)에 닿는다
        Vector3 pos = m_myTrs.position;
        // Lerp closes a fraction deltaTime*m_followSpeed of the gap each frame, about 0.13 at 60
        // fps with speed 8. Mathf.Max stops this step from ever moving the camera down.
        pos.y = Mathf.Max(pos.y, Mathf.Lerp(pos.y, m_playerTrs.position.y + m_offset, Time.deltaTime * m_followSpeed));
        pos.x = m_defaultX;
        if (m_shakeRemain > 0f)
        {
            m_shakeRemain -= Time.deltaTime;
            // The sway amplitude shrinks linearly as m_shakeRemain runs out. With width 0.3 and
            // time 0.6, halfway through the shake it is 0.3*0.5 = 0.15.
            pos.x += Mathf.Sin(m_shakeRemain * 60f) * m_shakeWidth * (m_shakeRemain / m_shakeTime);
        }
        m_myTrs.position = pos;

        m_backGround.SetHeight(pos.y);
    }

    private void P_VoidFnc() { }

    private void P_Zoom()
    {
        // With m_zoomSpeed 2 a blend takes 0.5 seconds. Because the time is clamped at 1, the last
        // frame lands exactly on the end values before the no-op takes over.
        m_zoomTime += Time.deltaTime * m_zoomSpeed;
        if (m_zoomTime > 1f)
        {
            m_zoomTime = 1f;
            ZoomFnc = P_VoidFnc;
        }

        m_offset = Mathf.Lerp(m_startOffset, m_endOffset, m_zoomTime);
        SetSize(Mathf.Lerp(m_startSize, m_endSize, m_zoomTime));
    }

    private void SetSize(float size)
    {
        m_camera.orthographicSize = size;
        m_backGround.SetDefaultSize(size);
    }

    private void ZoomStart(float size, float offset)
    {
        m_zoomTime = 0f;
        // The blend starts from the current size and offset. A BoostFinish during an unfinished
        // boost zoom therefore continues from where it is, without a jump.
        m_startSize = m_camera.orthographicSize;
        m_endSize = size;
        m_startOffset = m_offset;
        m_endOffset = offset;
        ZoomFnc = P_Zoom;
    }

    //처음 상태로: 줌 원래대로, 플레이어 위치로 바로 이동
    public void NomalMove()
    {
        ZoomFnc = P_VoidFnc;
        m_offset = m_nomalOffset;
        SetSize(m_nomalSize);

        Vector3 pos = m_myTrs.position;
        // Unlike LateUpdate, this sets the height directly, so here the camera can move down to
        // the player.
        pos.y = m_playerTrs.position.y + m_offset;
        m_myTrs.position = pos;

        m_backGround.Init();
    }

    public void BoostMove()
    {
        // With the default values, a normal size of 5 widens to 7 and the offset goes from 3 to 6.
        ZoomStart(m_nomalSize * m_boostZoom, m_boostOffset);
        m_backGround.BlendTex();
    }

    public void BoostFinish()
    {
        ZoomStart(m_nomalSize, m_nomalOffset);
        m_backGround.ViewOgrTex();
    }

    //보스 등장: 잠깐 좌우로 흔든다
    public void BossMove()
    {
        m_shakeRemain = m_shakeTime;
    }
}
