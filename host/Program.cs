// The start: does Unity's part and the phone's, nothing of the game's. Registers the scenes, prefabs and
// animation clips, loads 00_Logo, prints every Debug.Log line and scene load, and reads the player's input,
// a line each, from standard input or from the file named as the first argument:
//   send <object> <Method> [arg]   a touch on the button wired to that handler (SendMessage on the active
//                                  object of that name or /path; "Name[2]" is the third sibling of that name;
//                                  a name with spaces goes in quotes; the arg is the rest of the line);
//                                  refused with a "[host] refused" line when no player could touch it: a button
//                                  whose pop-up board is hidden, a button the game greyed (collider off), and
//                                  the billing host's and the phone's messages (PaymentMgr's, UnityToAndroid's
//                                  isPush and isNetwork: GAME_PUSH and network on|off stand for those)
//   tap                            a touch on the play area (PlayerInput's OnPress, press then release)
//   back                           the phone's back key, for one frame
//   focus                          the app goes to the back and comes to the front again
//   network on|off                 the phone gains or loses its network
//   wait <seconds>                 lets that much game time run (no frames run otherwise)
//   show <object>                  the text of the active labels under that object
//   quit                           stops (so does the end of the input, or the game's Application.Quit)
// Lines starting with '#' are skipped.
//
// Useful sends (the objects that hold the handlers):
//   login:  send LogInManager StartLogin | send VersionConfirm Ok | send VersionConfirm Disable
//           show StateLabel | show Progress
//   menu:   send UI_Menu ChacterSelect | MainUI | ViewUserInfo | PaymentPopup | KakaoTalk | NothinkWeb
//                    | RenreviaWeb | AdsView | ButtonClickSound
//           send CharacterView LeftMove | RightMove | SelectCurrCharacter
//           send ShopMgr BuyCurrCharacter          send MenuMgr StartReady | ShowAchievementsUI | ShowLeaderboardUI
//           send Confirm Ok | Cancle               send Popups ClosePopUP
//           send NoticeMgr OpenNotice              send GoldBoxEvent(Clone) IconClick
//           send StarbucksEvent(Clone) Click       send MenuTuto(Clone) DestoryThis
//           send BgmSlider ValueUpdate 0.5         send SfxSlider ValueUpdate 0.5    (saved when UserInfo closes)
//           send CommentInput set_value hi there   send CommentInput OnUpdate        (typing, then done)
//           send Language set_value Korean         (a pick in the user info's language list)
//           send UnityAds ADClick                  send ButtonTest Click
//           send UnityToAndroid Purchase gold_10000 | gold_50000 | gold_100000 | gold_250000 | no_ads
//                                                  (the payment pop-up's products: while it is open; no_ads not once owned)
//           show Top | show CharacterInfo | show Popups | show UserComment
//   start:  send ItemView(Clone)[0] Click ... [5]  send StartReady GoGo               show StartReady
//   load:   send Toon(Clone) Ok                    send PlayTuto(Clone) DestoryThis
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Host;

public static class Program
{
    static bool s_registered;
    // 이번 명령이 프레임을 돌렸는지
    static bool s_framed;

    public static int Main(string[] args)
    {
        if (args.Length > 0)
        {
            if (!File.Exists(args[0]))
            {
                Console.Error.WriteLine("no such input file: " + args[0]);
                return 1;
            }
            using (TextReader file = File.OpenText(args[0]))
            {
                return Run(file);
            }
        }
        return Run(Console.In);
    }

    // 모든 씬, 프리팹, 클립 등록 (한 번)
    public static void Register()
    {
        if (s_registered)
        {
            return;
        }
        s_registered = true;
        Prefabs.Register();
        PrefabsMenu.Register();
        ScenesStart.Register();
        ScenesMenu.Register();
        ScenePlay.Register();
    }

    public static int Run(TextReader input)
    {
        Register();
        Application.LoadLevel("00_Logo");
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            if (input != Console.In || Console.IsInputRedirected)
            {
                Engine.Log("> " + line);
            }
            try
            {
                if (!Command(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                Engine.Log("[host] " + e.GetType().Name + ": " + e.Message);
            }
            if (Engine.QuitRequested && !s_framed)
            {
                // 프레임 밖에서 부른 Application.Quit: OnApplicationQuit 은 다음 프레임 끝에 간다
                Engine.Frame();
            }
        }
        return 0;
    }

    // 한 줄 실행; quit 이면 false
    public static bool Command(string line)
    {
        s_framed = false;
        List<string> words = Split(line);
        string cmd = words[0];
        switch (cmd)
        {
            case "send":
                if (words.Count < 3)
                {
                    Engine.Log("[host] send <object> <Method> [arg]");
                    break;
                }
                Send(words[1], words[2], words.Count > 3 ? words[3] : null);
                break;
            case "tap":
                Tap();
                break;
            case "back":
                Engine.SetKey(KeyCode.Escape, true);
                Frame();
                Engine.SetKey(KeyCode.Escape, false);
                break;
            case "focus":
                Engine.ApplicationFocus(false);
                Engine.ApplicationFocus(true);
                break;
            case "network":
                Settings.Network = words.Count < 2 || words[1] != "off";
                break;
            case "wait":
                Wait(words.Count > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
                break;
            case "show":
                Show(line.Length > 4 ? line.Substring(4).Trim().Trim('"') : "UI Root");
                break;
            case "quit":
                return false;
            default:
                Engine.Log("[host] unknown command: " + cmd);
                break;
        }
        return true;
    }

    // 명령, 대상 (따옴표 가능), 메서드, 나머지 한 덩어리
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        int i = 0;
        while (i < line.Length && words.Count < 3)
        {
            while (i < line.Length && line[i] == ' ')
            {
                i++;
            }
            if (i >= line.Length)
            {
                break;
            }
            int end;
            if (line[i] == '"' && (end = line.IndexOf('"', i + 1)) > 0)
            {
                words.Add(line.Substring(i + 1, end - i - 1));
                i = end + 1;
            }
            else
            {
                end = line.IndexOf(' ', i);
                if (end < 0)
                {
                    end = line.Length;
                }
                words.Add(line.Substring(i, end - i));
                i = end;
            }
        }
        if (i < line.Length && line.Substring(i).Trim().Length > 0)
        {
            words.Add(line.Substring(i).Trim());
        }
        return words;
    }

    // 이름 또는 /경로, "이름[n]" 은 같은 이름의 n 번째 형제
    static GameObject Find(string name)
    {
        int index = 0;
        int open = name.LastIndexOf('[');
        if (open > 0 && name.EndsWith("]") && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out index))
        {
            name = name.Substring(0, open);
        }
        GameObject first = GameObject.Find(name);
        if (first == null || index == 0)
        {
            return first;
        }
        Transform parent = first.transform.parent;
        if (parent == null)
        {
            return null;
        }
        string baseName = first.name;
        foreach (Transform trs in parent.GetComponentsInChildren<Transform>())
        {
            if (trs.parent == parent && trs.name == baseName && index-- == 0)
            {
                return trs.gameObject;
            }
        }
        return null;
    }

    // 버튼 터치: 핸들러가 있는 오브젝트로 SendMessage, 인자는 받는 메서드의 형으로
    static void Send(string target, string method, string arg)
    {
        GameObject obj = Find(target);
        if (obj == null)
        {
            Engine.Log("[host] no active object " + target);
            return;
        }
        string refused = Refused(obj, method, arg);
        if (refused != null)
        {
            Engine.Log("[host] refused " + target + " " + method + (arg != null ? " " + arg : "") + ": " + refused);
            return;
        }
        if (arg == null)
        {
            obj.SendMessage(method);
            return;
        }
        object value = arg;
        foreach (MonoBehaviour c in obj.GetComponentsInChildren<MonoBehaviour>())
        {
            for (Type t = c.GetType(); c.gameObject == obj && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == method && m.GetParameters().Length == 1)
                    {
                        value = Convert(arg, m.GetParameters()[0].ParameterType);
                    }
                }
            }
        }
        obj.SendMessage(method, value);
    }

    // 플레이어가 닿을 수 없는 핸들러면 그 까닭: 결제 호스트나 기기의 답, 꺼진 판의 버튼, 회색 버튼
    static string Refused(GameObject obj, string method, string arg)
    {
        if (obj.GetComponent<PaymentMgr>() != null)
        {
            return "PaymentMgr's messages are the billing host's answers, not a touch";
        }
        if (obj.GetComponent<UnityToAndroid>() != null && (method == "isPush" || method == "isNetwork"))
        {
            return "the phone's message, not a touch (" + (method == "isPush" ? "GAME_PUSH" : "network on|off") + " stands for it)";
        }
        GameObject button;
        if (!(arg != null && Build.Touches.TryGetValue(obj.name + "." + method + " " + arg, out button))
            && !Build.Touches.TryGetValue(obj.name + "." + method, out button))
        {
            return null;
        }
        if (button == null)
        {
            return "its button is not on screen";
        }
        if (!button.activeInHierarchy || !OnScreen(button.transform))
        {
            return "its button " + button.name + " is not on screen (" + button.transform.parent.parent.name + "'s board is hidden)";
        }
        Collider collider = button.GetComponent<Collider>();
        if (collider != null && !collider.enabled)
        {
            return "its button " + button.name + " is greyed out (collider off)";
        }
        return null;
    }

    static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg, true);
        }
        if (type == typeof(string) || type == typeof(object))
        {
            return arg;
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    // 플레이 화면 터치: PlayerInput 의 OnPress 두 번 (누름, 뗌)
    static void Tap()
    {
        PlayerInput input = (PlayerInput)UnityEngine.Object.FindObjectOfType(typeof(PlayerInput));
        if (input == null)
        {
            Engine.Log("[host] no PlayerInput to tap");
            return;
        }
        input.gameObject.SendMessage("OnPress");
        input.gameObject.SendMessage("OnPress");
    }

    static void Frame()
    {
        Engine.Frame();
        s_framed = true;
    }

    static void Wait(float seconds)
    {
        int frames = Mathf.CeilToInt(seconds / Settings.FrameStep - 0.001f);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++)
        {
            Frame();
        }
    }

    // 화면에 보이는 글: 켜진 라벨들
    static void Show(string target)
    {
        GameObject obj = Find(target);
        if (obj == null)
        {
            Engine.Log("[host] no active object " + target);
            return;
        }
        foreach (UILabel label in obj.GetComponentsInChildren<UILabel>())
        {
            if (label.enabled && label.alpha > 0.01f && label.text.Length > 0 && OnScreen(label.transform))
            {
                Engine.Log("[show] " + label.name + ": " + label.text.Replace("\n", "\\n"));
            }
        }
    }

    // UI Root 아래 좌표는 화면 높이 1280 기준 픽셀: 밖으로 밀려난 판은 보이지 않는다
    static bool OnScreen(Transform trs)
    {
        Transform root = trs;
        while (root.parent != null)
        {
            root = root.parent;
        }
        if (root.name != "UI Root")
        {
            return true;
        }
        Vector3 pos = trs.position - root.position;
        float halfWidth = 640f * Screen.width / Screen.height;
        return Mathf.Abs(pos.y) <= 640f && Mathf.Abs(pos.x) <= halfWidth;
    }
}
