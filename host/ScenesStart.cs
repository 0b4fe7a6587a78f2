// The scenes 00_Logo, 05_Login, 20_Load and 40_Empty, built as the saved scenes hold them.
using UnityEngine;
using static Build;

/// <summary>
/// Each Scene call pairs a scene name with a lambda that builds its objects, and every builder
/// begins with MainCamera. The string passed to Set names the component field that receives the
/// value.
/// </summary>
public static class ScenesStart
{
    public static void Register()
    {
        // 로고: 테이블 로드 시작, 기기 연결, 광고, 로고 후 05_Login
        Scene("00_Logo", () =>
        {
            MainCamera();
            GameObject logo = Obj("Logo");
            Add<SpriteRenderer>(logo);
            Add<LogoView>(logo);
            Add<CheckTable>(Obj("CheckTable"));
            Add<UnityToAndroid>(Obj("UnityToAndroid"));
            Add<GoogleAdsManager>(Obj("GoogleAdsManager"));
            // HUDFPS is given a newly created, empty GUISkin instance instead of a saved asset.
            Add<HUDFPS>(Obj("HUDFPS")).skin = ScriptableObject.CreateInstance<GUISkin>();
        });

        // 로그인: LoginButton 이 LogInManager.StartLogin
        Scene("05_Login", () =>
        {
            MainCamera();
            Transform ui = UIRoot();
            UITexture back = Texture("Background", ui);
            // The background's BackSizeResolution is pointed at the UITexture on the same object.
            Set(Add<BackSizeResolution>(back.gameObject), "m_texture", back);
            Sprite("Title", ui, "title");

            UILabel state = Label("StateLabel", ui);
            GameObject progressObj = Obj("Progress", ui);
            UIProgressNumber progress = Add<UIProgressNumber>(progressObj);
            UIProgressBar bar = Add<UIProgressBar>(progressObj);
            Sprite("Foreground", progressObj.transform, "loading_bar");
            // The bar's value is set to 0, so it starts empty.
            bar.value = 0f;
            Set(progress, "m_progressBar", bar);
            // The Percent label is made a child of the Progress object, next to the Foreground
            // sprite, and UIProgressNumber is given both the bar and this label.
            Set(progress, "m_number", Label("Percent", progressObj.transform));

            Button("LoginButton", ui, "login_btn");

            // 새 버전 안내: Ok 는 스토어, Disable 은 그대로 로그인
            VersionConfirm confirm = Add<VersionConfirm>("VersionConfirm", ui);
            // The message and both buttons are placed under the transform that Popup returns for
            // the confirm component.
            Transform board = Popup(confirm);
            Label("Msg", board, "새로운 버전이 있습니다.\n업데이트 하시겠습니까?");
            Button("OkButton", board, "btn_ok");
            Button("CancelButton", board, "btn_cancel");

            LogInManager login = Add<LogInManager>(Obj("LogInManager"));
            // LogInManager is wired to the confirm popup, the state label and the progress number
            // created earlier in this builder.
            Set(login, "m_versionConfirm", confirm);
            Set(login, "m_stateLabel", state);
            Set(login, "m_progress", progress);
        });

        // 로딩: 첫 플레이면 만화, 아니면 바로 20_Play
        Scene("20_Load", () =>
        {
            MainCamera();
            Transform ui = UIRoot();
            UITexture back = Texture("Background", ui);
            Set(Add<BackSizeResolution>(back.gameObject), "m_texture", back);
            Label("Loading", ui, "Loading...");

            ToonMgr toon = Add<ToonMgr>(Obj("ToonMgr"));
            Set(toon, "m_toonPrefab", PrefabsMenu.Toon);
            // ToonMgr receives the Toon prefab and the UI root transform, and LoadingMgr then
            // receives that ToonMgr.
            Set(toon, "m_uiRootTrs", ui);
            Set(Add<LoadingMgr>(Obj("LoadingMgr")), "m_toonMgr", toon);
        });

        // 게임이 끝난 뒤: 점수 저장 후 10_Menu
        Scene("40_Empty", () =>
        {
            MainCamera();
            UIRoot();
            Add<EmptyManager>(Obj("EmptyManager"));
        });
    }
}
