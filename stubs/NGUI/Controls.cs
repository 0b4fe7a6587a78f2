// Stand-in for NGUI's controls (UIProgressBar, UISlider, UIButtonColor, UIButton, UIInput,
// UIPopupList): each keeps its value and runs its onChange list when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] protected float m_value = 1f;

    public float value
    {
        get { return m_value; }
        set
        {
            float val = Mathf.Clamp01(value);
            if (m_value != val)
            {
                m_value = val;
                // Only the value is kept here: no foreground or thumb is resized, as NGUI's
                // progress bar would do.
                EventDelegate.Execute(onChange);
            }
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIButtonColor : MonoBehaviour
{
    public enum State
    {
        Normal,
        Hover,
        Pressed,
        Disabled,
    }

    [SerializeField] protected State m_state = State.Normal;

    public State state
    {
        get { return m_state; }
        // Setting the state here only stores it, while NGUI's UIButtonColor also moves the widget
        // to that state's colour.
        set { m_state = value; }
    }
}

public class UIButton : UIButtonColor
{
}

public class UIInput : MonoBehaviour
{
    // 입력한 글을 보여주는 라벨 (비어 있으면 defaultText)
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] private string m_value = "";
    [SerializeField] private string m_defaultText = "";

    public string value
    {
        get { return m_value; }
        set
        {
            string val = value ?? "";
            if (m_value != val)
            {
                m_value = val;
                UpdateLabel();
                EventDelegate.Execute(onChange);
            }
        }
    }

    public string defaultText
    {
        get { return m_defaultText; }
        set
        {
            m_defaultText = value;
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(m_value) ? m_defaultText : m_value;
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    // onChange 가 도는 동안의 목록
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    // 고른 값을 보이는 라벨
    public UILabel textLabel;
    [SerializeField] private string m_selected;

    public string value
    {
        get { return m_selected; }
        set
        {
            if (m_selected != value)
            {
                m_selected = value;
                if (textLabel != null)
                {
                    textLabel.text = value;
                }
                UIPopupList old = current;
                current = this;
                EventDelegate.Execute(onChange);
                current = old;
            }
        }
    }
}
