// Stand-in for NGUI's EventDelegate: a callback kept in a list (a tween's onFinished, a control's
// onChange) and run when that event happens. A script's method is also kept as its target and
// name, so a copied object (Instantiate) calls the method on its own copy of the script.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] private MonoBehaviour m_target;
    [SerializeField] private string m_methodName;
    private Callback m_callback;

    private EventDelegate()
    {
    }

    public EventDelegate(Callback call)
    {
        m_callback = call;
        m_target = call.Target as MonoBehaviour;
        m_methodName = call.Method.Name;
    }

    public void Execute()
    {
        // 복사본: 대상 스크립트의 같은 이름 메서드로 다시 만든다
        if (m_callback == null && m_target != null)
        {
            m_callback = (Callback)System.Delegate.CreateDelegate(typeof(Callback), m_target, m_methodName);
        }
        if (m_callback != null)
        {
            m_callback();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }

    // 목록 순서대로 호출 (호출 중에 목록이 바뀌어도 된다)
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            list[i].Execute();
        }
    }
}
