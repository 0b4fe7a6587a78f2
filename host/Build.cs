// The host's editor: builds scene objects and prefab templates as Unity would load them from the saved
// scenes and prefabs (objects, components, serialized fields, animation clips). Art and sound are blank.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Host;

public static class Build
{
    // 씬 등록: Application.LoadLevel(name) 이 build 를 부른다 (엔진이 "[scene] 이름" 을 찍는다)
    public static void Scene(string name, Action build)
    {
        Engine.RegisterScene(name, build);
    }

    // Resources.Load(path) 가 돌려줄 프리팹
    public static GameObject Resource(string path, Action<GameObject> build)
    {
        GameObject prefab = Template(path.Substring(path.LastIndexOf('/') + 1), build);
        Engine.RegisterPrefab(path, prefab);
        return prefab;
    }

    // 직렬화 필드가 가리키는 프리팹
    public static GameObject Template(string name, Action<GameObject> build)
    {
        return Engine.Prefab(name, build);
    }

    public static GameObject Obj(string name, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
        {
            Transform trs = obj.transform;
            trs.parent = parent;
            trs.localPosition = Vector3.zero;
            trs.localRotation = Quaternion.identity;
            trs.localScale = Vector3.one;
        }
        return obj;
    }

    public static GameObject Obj(string name, GameObject parent)
    {
        return Obj(name, parent.transform);
    }

    public static GameObject Off(GameObject obj)
    {
        obj.SetActive(false);
        return obj;
    }

    public static T Add<T>(GameObject obj) where T : Component
    {
        return obj.AddComponent<T>();
    }

    // 이름의 오브젝트를 만들고 컴포넌트 하나를 붙인다
    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    public static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Obj(name, parent.transform).AddComponent<T>();
    }

    // 직렬화 필드 (private 포함)
    public static T Set<T>(T target, string field, object value)
    {
        Engine.Set(target, field, value);
        return target;
    }

    public static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    public static UISprite Sprite(string name, Transform parent, string spriteName = "")
    {
        UISprite sprite = Add<UISprite>(name, parent);
        sprite.spriteName = spriteName;
        return sprite;
    }

    public static UITexture Texture(string name, Transform parent)
    {
        return Add<UITexture>(name, parent);
    }

    public static UISlider Slider(string name, Transform parent, float value = 0f)
    {
        UISlider slider = Add<UISlider>(name, parent);
        Sprite("Background", slider.transform);
        Sprite("Foreground", slider.transform);
        slider.value = value;
        return slider;
    }

    // 버튼: 스프라이트, 버튼 색, 터치 영역
    public static UIButton Button(string name, Transform parent, string spriteName = "")
    {
        GameObject obj = Obj(name, parent);
        Add<UISprite>(obj).spriteName = spriteName;
        Add<BoxCollider>(obj);
        return Add<UIButton>(obj);
    }

    // 버튼에 걸린 핸들러: "오브젝트.메서드" (인자로 버튼을 가르면 "오브젝트.메서드 인자") -> 그 버튼.
    // send 는 그 버튼이 화면에 있을 때 (판이 켜져 있을 때), 터치 영역이 켜져 있을 때만 닿는다
    public static readonly Dictionary<string, GameObject> Touches = new Dictionary<string, GameObject>();

    public static UIButton Touch(string handler, UIButton button)
    {
        Touches[handler] = button.gameObject;
        return button;
    }

    // 코드가 켜야 도는 트윈 (인스펙터에서 꺼 둔 것)
    public static T Tween<T>(GameObject obj, float duration = 0.3f) where T : UITweener
    {
        T tween = Add<T>(obj);
        tween.duration = duration;
        tween.enabled = false;
        return tween;
    }

    public static AnimationClip Clip(string name, float length, params (float time, string fn)[] events)
    {
        AnimationClip clip = new AnimationClip();
        clip.name = name;
        clip.length = length;
        foreach ((float time, string fn) e in events)
        {
            AnimationEvent ev = new AnimationEvent();
            ev.time = e.time;
            ev.functionName = e.fn;
            clip.AddEvent(ev);
        }
        return clip;
    }

    public static Animation Anim(GameObject obj, bool playAutomatically, params AnimationClip[] clips)
    {
        Animation ani = Add<Animation>(obj);
        foreach (AnimationClip clip in clips)
        {
            ani.AddClip(clip, clip.name);
        }
        if (clips.Length > 0)
        {
            ani.clip = clips[0];
        }
        ani.playAutomatically = playAutomatically;
        return ani;
    }

    // 팝업 판: 여닫는 애니메이션 (끝에서 View / UnView 이벤트)
    public static Animation BoardAnim(GameObject obj)
    {
        return Anim(obj, false,
            Clip("boardAnimation", 0.3f, (0.3f, "View")),
            Clip("boardEnd", 0.2f, (0.2f, "UnView")));
    }

    // 팝업: 스크립트가 붙은 오브젝트 + 애니메이션, 꺼진 자식 "Board" (m_object)
    public static Transform Popup(Component popup)
    {
        GameObject board = Off(Obj("Board", popup.transform));
        Sprite("Back", board.transform, "popup_back");
        Set(popup, "m_object", board);
        Set(popup, "m_ani", BoardAnim(popup.gameObject));
        return board.transform;
    }

    public static Camera MainCamera(float size = 6.4f)
    {
        GameObject obj = Obj("Main Camera");
        obj.tag = "MainCamera";
        Camera cam = Add<Camera>(obj);
        cam.orthographicSize = size;
        return cam;
    }

    // NGUI 의 UI Root 와 UI 카메라
    public static Transform UIRoot()
    {
        GameObject root = Obj("UI Root");
        Camera cam = Add<Camera>("Camera", root);
        cam.orthographicSize = 1f;
        return root.transform;
    }
}
