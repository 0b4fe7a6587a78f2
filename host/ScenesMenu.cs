// The scene 10_Menu, built as the saved scene holds it: the menu managers, the UI under "UI Root"
// (top bar, centre, character cards, bottom bars, info panel, user comment, pop-ups, wait block).
using UnityEngine;
using static Build;

/// <summary>
/// Builds the 10_Menu scene by making its objects and handing each menu component the objects and
/// components it works with; the main camera, background sprite and UI root come first, so the
/// later steps can hang their parts on them.
/// </summary>
public static class ScenesMenu
{
    public static void Register()
    {
        // BuildMenu is passed as a delegate, not called, so no menu object exists until Scene
        // invokes it.
        Scene("10_Menu", BuildMenu);
    }

    static void BuildMenu()
    {
        Camera cam = MainCamera();
        GameObject back = Obj("MenuBack");
        // At z 10 the back sprite lies farther along z than the viewport corners placed at z 0
        // below.
        back.transform.position = new Vector3(0f, 0f, 10f);
        Add<SpriteRenderer>(back);
        Add<BackSize>(back);

        Transform ui = UIRoot();
        UITexture background = Texture("Background", ui);
        // BackSizeResolution is put on the background texture's own object and given that same
        // UITexture.
        Set(Add<BackSizeResolution>(background.gameObject), "m_texture", background);
        Obj("LeftAnchor", ui);

        // 위: 골드, 광고 버튼, 유니티 광고, 디버그 줄
        Transform top = Obj("Top", ui).transform;
        // The gold label is made here with the top bar but is only handed to the shop manager near
        // the end, once that manager exists.
        UILabel gold = Label("GoldLabel", top);
        GameObject mainButton = Obj("MenuMainButton", top);
        UIButton adButton = Button("AdButton", mainButton.transform, "ad_btn");
        MenuMainButton menuMain = Add<MenuMainButton>(mainButton);
        // MenuMainButton gets both the ad button and its sprite, taken from the same object.
        Set(menuMain, "m_adButtonSprite", adButton.GetComponent<UISprite>());
        Set(menuMain, "m_adButton", adButton);
        Add<UnityAdsActivate>(Button("UnityAds", top, "unityads_btn").gameObject);
        Add<ButtonTest>(Button("ButtonTest", top).gameObject);
        Set(Add<MenuDebug>(Obj("MenuDebug", top)), "m_label", Label("DebugLabel", top));

        // 가운데: 게임 시작 버튼과 제목
        UI_Menu_Center center = Add<UI_Menu_Center>("Center", ui);
        Set(center, "m_gamePlay", Button("PlayButton", center.transform, "play_btn").gameObject);
        Set(center, "m_title", Sprite("Title", center.transform, "title").gameObject);

        // 캐릭터 보기 영역 (뷰포트 카메라)
        GameObject viewport = Obj("ViewportCamera");
        Add<Camera>(viewport);
        UIViewport port = Add<UIViewport>(viewport);
        // NGUI's UIViewport fits this camera's rect to the screen area between topLeft and
        // bottomRight as sourceCamera sees them, so the main camera must be assigned here.
        port.sourceCamera = cam;
        port.topLeft = Obj("ViewTopLeft", viewport).transform;
        port.topLeft.position = new Vector3(-2f, 3f, 0f);
        port.bottomRight = Obj("ViewBottomRight", viewport).transform;
        // With corners at world (-2, 3) and (2, -3), the character view covers a box 4 wide and 6
        // tall around the world origin.
        port.bottomRight.position = new Vector3(2f, -3f, 0f);

        // 아래: 메인 버튼 줄, 캐릭터 버튼 줄, 캐릭터 정보
        UI_Menu_Buttom bottom = Add<UI_Menu_Buttom>("Bottom", ui);
        Set(bottom, "m_buttonTopObj", Obj("ButtonTop", bottom.transform));

        BottomButtonCtrl mainBar = Add<BottomButtonCtrl>("MainButtons", bottom.transform);
        // The main bar gets null for its cancel button; only the character bar has one.
        Bar(mainBar, null);
        Button("CharacterButton", mainBar.transform, "chr_btn");
        Button("InfoButton", mainBar.transform, "info_btn");
        Button("ShopButton", mainBar.transform, "shop_btn");

        CharcterButtonCtrl chrBar = Add<CharcterButtonCtrl>("CharacterButtons", bottom.transform);
        // The cancel button is a child of Bottom, not of the character bar, so it does not move
        // when the bar's position is changed or tweened.
        Bar(chrBar, Button("Cancel", bottom.transform, "cancel_btn").gameObject);
        // The four state buttons are stored in this order: Selected, Buy, Select, Event. Any code
        // that picks one by index depends on that order.
        Set(chrBar, "m_selectBtn", new GameObject[]
        {
            StateButton("Selected", chrBar.transform, "사용중"),
            StateButton("Buy", chrBar.transform, "구매"),
            StateButton("Select", chrBar.transform, "선택"),
            StateButton("Event", chrBar.transform, "이벤트"),
        });
        Button("LeftButton", chrBar.transform, "arrow_left");
        Button("RightButton", chrBar.transform, "arrow_right");

        // 캐릭터 정보는 화면 위에서 내려온다 (숨은 자리 y 370 은 화면 밖)
        Transform topAnchor = Obj("TopAnchor", ui).transform;
        // TopAnchor is a child of the UI root, so the info panel's local y of 370 puts it at 640 +
        // 370 = 1010 above the root's origin while hidden.
        topAnchor.localPosition = new Vector3(0f, 640f, 0f);
        UI_CharacterInfo info = Add<UI_CharacterInfo>("CharacterInfo", topAnchor);
        info.transform.localPosition = new Vector3(-55f, 370f, 0f);
        Transform it = info.transform;
        // The position tween is created with no duration argument, unlike the play scene's tweens,
        // which pass one.
        Set(info, "m_tweenPos", Tween<TweenPosition>(info.gameObject));
        Set(info, "m_name", Label("Name", it));
        Set(info, "m_hpSlider", StatBar("HpBar", it));
        Set(info, "m_powerSlider", StatBar("PowerBar", it));
        Set(info, "m_boostSlider", StatBar("BoostBar", it));
        Set(info, "m_priceIcon", Sprite("PriceIcon", it, "gold"));
        Set(info, "m_price", Label("Price", it));
        GameObject skill = Obj("Skill", it);
        Set(info, "m_skillObj", skill);
        Set(info, "m_skillLabel", Label("SkillLabel", skill.transform));
        UI_MenuCharacterComment chrComment = Add<UI_MenuCharacterComment>("CharacterComment", it);
        // The comment balloon gets its own GameObject as m_myObj, so it shows and hides itself as
        // a whole.
        Set(chrComment, "m_myObj", chrComment.gameObject);
        Set(chrComment, "m_labelTxt", Label("Line", chrComment.transform));
        Set(chrComment, "m_balloon", Sprite("Balloon", chrComment.transform, "balloon"));
        Set(chrComment, "m_lastTweenAlpha", Tween<TweenAlpha>(chrComment.gameObject));
        Set(info, "m_comment", chrComment);

        Set(bottom, "m_main", mainBar);
        Set(bottom, "m_character", chrBar);
        Set(bottom, "m_characterInfo", info);

        // 캐릭터 카드들: LeftMove / RightMove / SelectCurrCharacter
        UICharacterView chrView = Add<UICharacterView>("CharacterView", ui);
        // Character cards are spawned from the menu prefab and given both the character bar and
        // the bottom menu, so they can drive those buttons.
        Set(chrView, "m_viewPrefab", PrefabsMenu.CharacterEle);
        Set(chrView, "m_chrButtonCtrl", chrBar);
        Set(chrView, "m_menuButton", bottom);

        // 사용자 한 줄: 입력이 바뀌면 NoLine, 입력을 마치면(OnUpdate) 서버로
        UI_userCommnet comment = Add<UI_userCommnet>("UserComment", ui);
        UIInput input = Add<UIInput>("CommentInput", comment.transform);
        // NGUI routes touches only to widgets with a collider, so without this box the input could
        // not be selected for typing.
        Add<BoxCollider>(input.gameObject);
        input.label = Label("CommentLabel", input.transform);
        // NoLine is added to onChange, so it runs on every edit of the text, not only when the
        // edit is finished.
        EventDelegate.Add(input.onChange, comment.NoLine);
        Set(Add<UIInputCallBack>(input.gameObject), "m_userCommnet", comment);
        Set(comment, "m_input", input);
        // m_labelTxt is the same UILabel as input.label, so the comment and the input share one
        // label.
        Set(comment, "m_labelTxt", input.label);
        Set(comment, "m_lastTweenAlpha", Tween<TweenAlpha>(comment.gameObject));
        Sprite("Balloon", comment.transform, "comment_back");

        // 팝업들 (UI_popupManager.POPUP 순서)
        UI_popupManager popups = Add<UI_popupManager>("Popups", ui);
        Set(popups, "m_backBlock", Sprite("BackBlock", popups.transform, "back_block").gameObject);
        // All six builders return UI_popupInterface, so they can sit in one array; changing their
        // order changes which popup each index opens.
        Set(popups, "m_popupUI", new UI_popupInterface[]
        {
            UserInfoPopup(popups.transform),
            PaymentPopup(popups.transform),
            AlertPopup(popups.transform),
            ConfirmPopup(popups.transform),
            PresentPopup(popups.transform),
            StartReadyPopup(popups.transform),
        });

        UI_Menu uiMenu = Add<UI_Menu>("UI_Menu", ui);
        uiMenu.m_menuButtom = bottom;
        uiMenu.m_charcterVeiw = chrView;
        Set(uiMenu, "m_menuCenter", center);
        // The lock cover starts inactive because Off is applied to it as it is created.
        Set(uiMenu, "m_lockObj", Off(Sprite("Lock", ui, "back_block").gameObject));
        Set(uiMenu, "m_popupMgr", popups);
        Set(uiMenu, "m_menuMainButton", menuMain);
        Set(uiMenu, "m_userComment", comment);

        // 기다림 화면 (서버 응답, 광고 로드)
        AdLoadWait wait = Add<AdLoadWait>("AdLoadWait", ui);
        GameObject block = Off(Obj("Block", wait.transform));
        Sprite("Back", block.transform, "back_block");
        Set(wait, "m_blockObj", block);

        // 메뉴 관리자들
        GameObject mgrObj = Obj("MenuMgr");
        MenuMgr mgr = Add<MenuMgr>(mgrObj);
        mgr.m_uiMenu = uiMenu;
        // The shop manager lives on its own child object under MenuMgr. m_shopMgr is a public
        // field, so it is assigned before Set wires the gold label into it.
        mgr.m_shopMgr = Add<MenuShopMgr>("ShopMgr", mgrObj);
        Set(mgr.m_shopMgr, "m_goldLabel", gold);
        Set(mgr, "m_paymentMgr", Add<PaymentMgr>("PaymentMgr", mgrObj));
        Set(mgr, "m_pushCall", Add<ComeInPushCall>("PushCall", mgrObj));
        EventManager events = Add<EventManager>("EventMgr", mgrObj);
        Set(events, "m_eventIconPrefab", PrefabsMenu.EventIcons);
        Set(mgr, "m_eventMgr", events);
        mgr.m_noticeMgr = Add<NoticeManager>("NoticeMgr", mgrObj);
        Add<SharePresent>("SharePresent", mgrObj);
    }

    // 아래 버튼 줄: 보일 때와 숨을 때의 위치
    static void Bar(BottomButtonCtrl bar, GameObject cancel)
    {
        // The hidden y of -800 is 240 below the shown y of -560, and every bar starts at the
        // hidden position.
        Vector3 hide = new Vector3(0f, -800f, 0f);
        bar.transform.localPosition = hide;
        Set(bar, "m_tweenPos", Tween<TweenPosition>(bar.gameObject));
        Set(bar, "m_viewPos", new Vector3(0f, -560f, 0f));
        Set(bar, "m_hidePos", hide);
        Set(bar, "m_myTrs", bar.transform);
        Set(bar, "m_cancleBtn", cancel);
    }

    static GameObject StateButton(string name, Transform parent, string text)
    {
        UIButton button = Button(name, parent, "chr_state_btn");
        Label("Text", button.transform, text);
        return button.gameObject;
    }

    /// <summary>
    /// UISliderLerp sits on the slider's own object and is given that slider as its m_slider.
    /// </summary>
    static UISliderLerp StatBar(string name, Transform parent)
    {
        UISlider slider = Slider(name, parent);
        UISliderLerp lerp = Add<UISliderLerp>(slider.gameObject);
        Set(lerp, "m_slider", slider);
        return lerp;
    }

    // 내 정보: 이름, 전체 순위, 플레이 시간, 소리 설정, 언어
    static UI_popupInterface UserInfoPopup(Transform parent)
    {
        UI_UserInfo popup = Add<UI_UserInfo>("UserInfo", parent);
        Transform board = Popup(popup);
        Set(popup, "m_name", Label("Name", board));
        Set(popup, "m_rank", Label("Rank", board));
        Set(popup, "m_playTime", Label("PlayTime", board));

        UI_SoundOption sound = Add<UI_SoundOption>("SoundOption", board);
        PopUPSlideValue bgm = SoundSlider("BgmSlider", sound.transform);
        PopUPSlideValue sfx = SoundSlider("SfxSlider", sound.transform);
        // BgmUpdate and SfxUpdate are called from each slider's onChange, so every drag updates
        // the matching sound setting.
        EventDelegate.Add(bgm.GetComponent<UISlider>().onChange, sound.BgmUpdate);
        EventDelegate.Add(sfx.GetComponent<UISlider>().onChange, sound.SfxUpdate);
        Set(sound, "m_bgmSlider", bgm);
        Set(sound, "m_sfxSlider", sfx);

        GameObject language = Obj("Language", board);
        // The language list shows its current choice in LanguageLabel, and LanguageSelection sits
        // on the same object.
        Add<UIPopupList>(language).textLabel = Label("LanguageLabel", language.transform);
        Add<LanguageSelection>(language);
        return popup;
    }

    static PopUPSlideValue SoundSlider(string name, Transform parent)
    {
        UISlider slider = Slider(name, parent, 1f);
        // Like the comment input, each sound slider needs a collider to receive drags.
        Add<BoxCollider>(slider.gameObject);
        PopUPSlideValue slide = Add<PopUPSlideValue>(slider.gameObject);
        Set(slide, "m_slider", slider);
        return slide;
    }

    // 결제: 광고 제거 상품은 산 뒤 회색
    static UI_popupInterface PaymentPopup(Transform parent)
    {
        UI_Payment popup = Add<UI_Payment>("Payment", parent);
        Transform board = Popup(popup);
        // Unlike the gold products, the no-ads button uses the sprite purchase04. Its collider is
        // stored so the popup can disable it.
        UIButton noAds = Touch("UnityToAndroid.Purchase no_ads", Button("no_ads", board, "purchase04"));
        Set(popup, "m_noAdsBtn", noAds);
        Set(popup, "m_noAdsCollider", noAds.GetComponent<BoxCollider>());
        Set(popup, "m_noAdsIcon", Sprite("NoAdsIcon", noAds.transform, "noads_icon"));
        Set(popup, "m_noAdsPrice", Label("NoAdsPrice", noAds.transform, "광고 제거"));
        // 상품 버튼 (UnityToAndroid.Purchase 의 sku)
        foreach (string sku in new string[] { "gold_10000", "gold_50000", "gold_100000", "gold_250000" })
        {
            // Each sku is used three times. For gold_10000 this gives an object named gold_10000,
            // the sprite purchase_gold_10000, and the touch text "UnityToAndroid.Purchase
            // gold_10000".
            Touch("UnityToAndroid.Purchase " + sku, Button(sku, board, "purchase_" + sku));
        }
        return popup;
    }

    static UI_popupInterface AlertPopup(Transform parent)
    {
        UI_Alert popup = Add<UI_Alert>("Alert", parent);
        Transform board = Popup(popup);
        Set(popup, "m_errorLabel", Label("Text", board));
        Button("OkButton", board, "btn_ok");
        return popup;
    }

    static UI_popupInterface ConfirmPopup(Transform parent)
    {
        UI_Confirm popup = Add<UI_Confirm>("Confirm", parent);
        Transform board = Popup(popup);
        Set(popup, "m_comment", Label("Comment", board));
        Button("OkButton", board, "btn_ok");
        Button("CancelButton", board, "btn_cancel");
        return popup;
    }

    // 선물: 제목과 금액 (GOLD 순서)
    static UI_popupInterface PresentPopup(Transform parent)
    {
        UI_EventPresent popup = Add<UI_EventPresent>("Present", parent);
        Transform board = Popup(popup);
        Set(popup, "m_title", Label("Title", board));
        // One label is made per PrizeGold entry, in the same order; for example, an entry of 1000
        // gives an object named Gold1000 showing "1000 Gold".
        GameObject[] money = new GameObject[UI_EventPresent.PrizeGold.Length];
        for (int i = 0; i < money.Length; i++)
        {
            string amount = UI_EventPresent.PrizeGold[i].ToString();
            money[i] = Label("Gold" + amount, board, amount + " Gold").gameObject;
        }
        Set(popup, "m_moneyObj", money);
        Button("OkButton", board, "btn_ok");
        return popup;
    }

    // 시작 준비: 아이템 목록, 설명 줄, GoGo
    static UI_popupInterface StartReadyPopup(Transform parent)
    {
        GameStartMenu popup = Add<GameStartMenu>("StartReady", parent);
        Transform board = Popup(popup);
        Set(popup, "m_itemViewPrefab", PrefabsMenu.ItemView);
        Set(popup, "m_itemViewPivot", Obj("Items", board).transform);
        // With both spacings set to 180, item views are spaced evenly along both axes from the
        // Items pivot.
        Set(popup, "m_xSpace", 180f);
        Set(popup, "m_ySpace", 180f);
        Set(popup, "m_commentLabel", Label("Comment", board));
        Button("GoButton", board, "go_btn");
        return popup;
    }
}
