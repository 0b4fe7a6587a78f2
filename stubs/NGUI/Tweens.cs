// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha): while enabled, each
// frame moves from `from` to `to` over duration (after delay), then Once stops and runs onFinished;
// Loop starts over, PingPong goes back and forth.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private bool m_started;
    private float m_delayLeft;
    private float m_factor;
    private float m_direction = 1f;

    public void ResetToBeginning()
    {
        m_started = false;
        m_factor = 0f;
        m_direction = 1f;
        Sample(0f);
    }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!m_started)
        {
            m_started = true;
            m_delayLeft = delay;
        }
        if (m_delayLeft > 0f)
        {
            m_delayLeft -= delta;
            return;
        }

        // The factor grows linearly with time, because this stub has no easing method or animation
        // curve, unlike NGUI's tweener, which passes the factor through both.
        m_factor += (duration > 0f) ? m_direction * delta / duration : m_direction;

        if (style == Style.Loop)
        {
            if (m_factor > 1f)
            {
                m_factor -= Mathf.Floor(m_factor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (m_factor > 1f)
            {
                m_factor = Mathf.Clamp01(2f - m_factor);
                m_direction = -1f;
            }
            else if (m_factor < 0f)
            {
                m_factor = Mathf.Clamp01(-m_factor);
                m_direction = 1f;
            }
        }
        else
        {
            m_factor = Mathf.Clamp01(m_factor);
        }

        Sample(m_factor);

        // 한 번 재생은 끝에서 멈추고 onFinished 를 부른다
        if (style == Style.Once && m_factor >= 1f)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected void OnDisable()
    {
        m_started = false;
    }

    protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    private UIRect m_rect;

    protected override void Sample(float factor)
    {
        // 이 오브젝트(없으면 자식)의 위젯
        if (m_rect == null)
        {
            m_rect = GetComponentInChildren<UIRect>();
        }
        if (m_rect != null)
        {
            m_rect.alpha = from * (1f - factor) + to * factor;
        }
    }
}
