using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

// The engine rules that the scripts lean on.
public class EngineTests
{
    public class Probe : MonoBehaviour
    {
        public Probe m_other;
        public List<Transform> m_list = new List<Transform>();
        public List<string> m_log = new List<string>();

        void Awake() { m_log.Add("Awake"); }
        void Start() { m_log.Add("Start"); }
        void OnDestroy() { m_log.Add("OnDestroy"); }
        void OnTriggerEnter2D(Collider2D other) { m_log.Add("enter " + other.name); }
        void OnTriggerExit2D(Collider2D other) { m_log.Add("exit " + other.name); }

        public IEnumerator Steps()
        {
            m_log.Add("step 1");
            yield return null;
            m_log.Add("step 2");
            yield return new WaitForSeconds(1f);
            m_log.Add("step 3");
        }
    }

    public EngineTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void DestroyTakesEffectAtFrameEndThenEqualsNull()
    {
        Probe probe = new GameObject("probe").AddComponent<Probe>();
        List<string> log = probe.m_log;
        Object.Destroy(probe.gameObject);
        Assert.True(probe != null);
        Engine.Frame();
        Assert.True(probe == null);
        Assert.Equal(new[] { "Awake", "Start", "OnDestroy" }, log);
    }

    [Fact]
    public void InstantiatePointsInnerReferencesAtTheClones()
    {
        GameObject outside = new GameObject("outside");
        GameObject prefab = Engine.Prefab("box", root =>
        {
            Probe a = root.AddComponent<Probe>();
            Probe b = new GameObject("child").AddComponent<Probe>();
            b.transform.parent = root.transform;
            a.m_other = b;
            a.m_list.Add(b.transform);
            a.m_list.Add(outside.transform);
        });
        Assert.Empty(prefab.GetComponent<Probe>().m_log);

        Probe clone = ((GameObject)Object.Instantiate(prefab)).GetComponent<Probe>();
        Probe original = prefab.GetComponent<Probe>();
        Assert.Equal("box(Clone)", clone.name);
        Assert.Same(clone.GetComponentsInChildren<Probe>()[1], clone.m_other);
        Assert.Same(clone.m_other.transform, clone.m_list[0]);
        Assert.Same(outside.transform, clone.m_list[1]);
        Assert.NotSame(original.m_list, clone.m_list);
        Assert.Equal(new[] { "Awake" }, clone.m_log);
        Assert.Null(GameObject.Find("box"));
    }

    [Fact]
    public void CoroutineRunsToFirstYieldThenByFramesAndScaledTime()
    {
        Probe probe = new GameObject("probe").AddComponent<Probe>();
        probe.StartCoroutine(probe.Steps());
        Assert.Contains("step 1", probe.m_log);
        Engine.Frame();
        Assert.Contains("step 2", probe.m_log);
        Time.timeScale = 0.5f;
        Engine.RunSeconds(1.5f);
        Assert.DoesNotContain("step 3", probe.m_log);
        Engine.RunSeconds(0.6f);
        Assert.Contains("step 3", probe.m_log);
    }

    [Fact]
    public void FallingBodyEntersAndLeavesATrigger()
    {
        GameObject body = new GameObject("body");
        Probe probe = body.AddComponent<Probe>();
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        body.transform.position = new Vector3(0f, 3f, 0f);

        GameObject line = new GameObject("line");
        line.layer = LayerMask.NameToLayer("Pass");
        BoxCollider2D trigger = line.AddComponent<BoxCollider2D>();
        trigger.isTrigger = true;
        trigger.size = new Vector2(4f, 0.2f);

        Engine.RunSeconds(2f);
        Assert.Equal(new[] { "Awake", "Start", "enter line", "exit line" }, probe.m_log);
    }

    [Fact]
    public void FetchedFileIsDoneNoSoonerThanTheNextFrame()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "data");
        WWW www = new WWW(path);
        Assert.False(www.isDone);
        Engine.Frame();
        Assert.True(www.isDone);
        Assert.Equal("data", www.text);
        Assert.Null(www.error);
    }
}
