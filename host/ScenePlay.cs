// The scene 20_Play and its prefabs, as the saved scene holds them: the player (body, box, animation,
// render, rigidbody presets, buffs in ITEM_STATE order, boost), the ground and the kill line under the
// camera, the game and block managers, world items, weather, enemies, decorations, rank markers, the main
// camera with the background, and the UI under "UI Root" (score, life, gold, boost gauge/time/level/ready,
// item bars, level banner, gauges, comment balloon, buff icons, rank distance, finish snapshot, pause and
// game-over pop-ups, present).
//
// Useful input in play (shop first: send ItemView(Clone)[i] Click, i in GOLD_ITEM order: 0 magnet,
// 1 recovery, 2 boost up, 3 shield, 4 money, 5 the 100-step boost; then send StartReady GoGo and the loading):
//   tap                                       lift the player (each tap adds force while it rises slower than 4)
//   send BoostButton ClickBoostButton         launch the boost (needs a charged level and a weather)
//   send StartItems/ItemButton(Clone) Click   start item or start skill (the 100-step boost)
//   send UseItems/ItemButton(Clone) Click     use item (first on the bar; "UseItems/ItemButton(Clone)[1]" the next)
//   back                                      pause pop-up; then send PopupGameExit ClickMainMenu | ClickRestart | ClickCancle
//                                             (only while its board is up)
//   send PopupGameOver ClickContinue          continue for gold (the price doubles each time; only while the game-over
//                                             board is up and with gold enough: the button is greyed otherwise)
//   send PopupGameOver ClickMainMenu          rank update, present, 40_Empty, 10_Menu (only while the board is up)
//   send FinishCapture ClickShare             save the end-of-run snapshot and share it
//   show "UI Root"                            the labels: Debug (game state : player state), Level, Line (comment),
//                                             Rank/Distance (next rank), Name (rank markers), pop-up texts, BaseGold
using UnityEngine;
using static Build;
using static PrefabsPlay;

public static class ScenePlay
{
    public static void Register()
    {
        PrefabsPlay.Register();
        Scene("20_Play", BuildPlay);
        // 프로젝트 설정의 레이어 충돌표: 아이템 레이어는 플레이어(Default)와 아이템 도우미에만 닿는다
        int item = LayerMask.NameToLayer("WorldItem");
        for (int layer = 1; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(item, layer, layer != item);
        }
    }

    static void BuildPlay()
    {
        // 메인 카메라: 플레이어를 따라가고 배경은 자식
        Camera cam = MainCamera(6.4f);
        cam.transform.position = new Vector3(0f, 3f, -10f);
        GameObject backObj = At(Obj("BackGround", cam.transform), 0f, 0f, 20f);
        BackGroundMap back = Add<BackGroundMap>(backObj);
        Set(back, "m_renderer", Add<Renderer>(backObj));
        Set(back, "m_blendTex", new Texture2D[] { Tex("map_blend0"), Tex("map_blend1") });
        Transform weatherPivot = At(Obj("WeatherPivot", cam.transform), 0f, 0f, 5f).transform;
        // 화면 아래 끝: 떨어진 플레이어가 닿으면 끝 (단단한 Trap; 무적이면 그 위에 선다)
        Box(At(Obj("DeadLine", cam.transform), 0f, -7.4f, 10f), "Trap", 10f, 1f, false);

        // 바닥: 시작 자리 아래의 단단한 상자
        GameObject bottom = At(Obj("Bottom"), 0f, -0.9f);
        Box(bottom, "Bottom", 10f, 1f, false);
        Add<SpriteRenderer>(bottom);

        // UI 와 UI 카메라 (NGUI: 화면 높이 1280 픽셀이 월드 2)
        Transform ui = UIRoot();
        ui.localScale = Vector3.one * (2f / 1280f);
        Camera uiCam = ui.GetComponentInChildren<Camera>();

        // 플레이어
        GameObject player = Obj("Player");
        Rigidbody2D body = Add<Rigidbody2D>(player);
        Box(player, null, 0.5f, 0.8f, false);
        GameObject model = Obj("Model", player);
        TextureSprite playerSprite = Sheet(model, 4, 1);
        Transform head = At(Obj("Head", player), 0f, 0.8f).transform;
        // 부스트와 자석 때 켜지는 아이템 도우미: 아이템 레이어의 넓은 범위라 아이템에만 닿는다
        GameObject itemHelp = Obj("ItemHelp", player);
        Box(itemHelp, "WorldItem", 4f, 4f);
        Add<SpriteRenderer>(itemHelp);

        PlayRigidbodyState rigid = Add<PlayRigidbodyState>(player);
        Set(rigid, "m_rigidbody", body);
        PlayerAni ani = Add<PlayerAni>(player);
        Set(ani, "m_sprite", playerSprite);
        PlayerRenderCtrl render = Add<PlayerRenderCtrl>(player);
        Set(render, "m_renderer", model.GetComponent<Renderer>());
        PlayerBoostMgr boostMgr = Add<PlayerBoostMgr>(player);
        PlayerItemBuff itemBuff = Add<PlayerItemBuff>(player);

        CameraMove cameraMove = Add<CameraMove>(cam.gameObject);
        Set(cameraMove, "m_camera", cam);
        Set(cameraMove, "m_playerTrs", player.transform);
        Set(cameraMove, "m_backGround", back);

        PlayerManager playerMgr = Add<PlayerManager>(player);
        Set(playerMgr, "m_rigidBodyState", rigid);
        Set(playerMgr, "m_ani", ani);
        Set(playerMgr, "m_rendererCtrl", render);
        Set(playerMgr, "m_boostMgr", boostMgr);
        Set(playerMgr, "m_itemBuff", itemBuff);
        Set(playerMgr, "m_cameraMove", cameraMove);
        Set(playerMgr, "m_boostParticlePrefab", BoostParticle);
        Set(playerMgr, "m_ItemHelp", itemHelp);
        Set(playerMgr, "m_bossDieParticlePrefab", BossDieParticle);

        // 버프 아이콘 (오른쪽 밖에서 들어온다)
        Transform buffs = At(Obj("Buffs", ui), 300f, 300f).transform;
        BuffUIElemnet magnetUI = BuffIcon("MagnetIcon", buffs, 0f, "magnet_up_buy");
        BuffUIElemnet boostUI = BuffIcon("BoostIcon", buffs, -100f, "booster_up_buy");
        BuffUIElemnet shieldUI = BuffIcon("ShieldIcon", buffs, -200f, "shield_up_buy");
        BuffUIElemnet moneyUI = BuffIcon("MoneyIcon", buffs, -300f, "money_up_buy");

        // 버프: 0 자석, 1 회복, 2 부스트, 3 방패, 4 돈
        BuffMagnet magnet = Buff<BuffMagnet>("Magnet", player, 1);
        Set(magnet, "m_buffUI", magnetUI);
        Set(magnet, "buffTime", 5f);
        BuffRecovery recovery = Buff<BuffRecovery>("Recovery", player, 1);
        BuffBoost boostBuff = Buff<BuffBoost>("Boost", player, 1);
        Set(boostBuff, "m_buffUI", boostUI);
        Set(boostBuff, "buffTime", 5f);
        BuffShield shield = Buff<BuffShield>("Shield", player, 1);
        GameObject shieldModel = Obj("ShieldModel", shield.gameObject);
        Add<SpriteRenderer>(shieldModel);
        Set(shield, "m_particleEnd", new ParticleSystem[] { Particle("Break", shield.transform) });
        Set(shield, "m_buffUI", shieldUI);
        Set(shield, "m_shieldObj", shieldModel);
        Set(shield, "m_shieldTrs", shieldModel.transform);
        BuffMoney money = Buff<BuffMoney>("Money", player, 1);
        Set(money, "m_buffUI", moneyUI);
        Set(money, "buffTime", 5f);
        itemBuff.m_buff = new BuffInterface[] { magnet, recovery, boostBuff, shield, money };

        // 장애물, 레벨, 거리 표시
        GameObject obstacleObj = Obj("ObstacleManager");
        ObstacleManager obstacle = Add<ObstacleManager>(obstacleObj);
        MapDistanceLineMgr lines = Add<MapDistanceLineMgr>("DistanceLines", obstacleObj);
        Set(lines, "m_linePrefab", DistanceLine);
        Set(obstacle, "m_distanceLine", lines);
        Set(obstacle, "m_levelPrefab", LevelBlocks);
        Set(obstacle, "m_levelManager", Add<GameLevelManager>(obstacleObj));
        Set(obstacle, "m_bossPrefab", Bosses);

        WorldItemMgr worldItems = Add<WorldItemMgr>(Obj("WorldItemMgr"));
        Set(worldItems, "m_worldItem", WorldItems);
        Set(worldItems, "m_itemTake", itemBuff);

        WeatherManager weather = Add<WeatherManager>(Obj("WeatherManager"));
        Set(weather, "m_myTrs", weatherPivot);
        Set(weather, "m_weatherPrefab", Weathers);

        Set(Add<EnemyManager>(Obj("EnemyManager")), "m_enemyPrefab", Enemies);
        Set(Add<DecoManager>(Obj("DecoManager")), "m_decoPrefab", Decos);
        Add<CaptureMgr>(Obj("CaptureMgr"));

        // ---- UI ----
        // 화면 터치 영역
        GameObject playArea = Obj("PlayArea", ui);
        Add<BoxCollider>(playArea);
        Add<PlayerInput>(playArea);

        // 위: 점수, 목숨, 골드
        ScoreViewer score = Digits("Score", At(Obj("ScoreBox", ui), 0f, 560f).transform, ScoreViewer.PIVOT.CENTER);
        Animation scoreAni = Anim(score.gameObject, false, Clip("score_pop", 0.2f));
        UIHp life = Add<UIHp>(At(Obj("Life", ui), -250f, 560f));
        Set(life, "m_slider", Slider("HpBar", life.transform, 0f));
        UIGold gold = Add<UIGold>(At(Obj("Gold", ui), 250f, 560f));
        Sprite("GoldIcon", gold.transform, "gold");
        Set(gold, "m_number", Digits("GoldNumber", gold.transform, ScoreViewer.PIVOT.RIGHT));

        // 아래: 부스트 시간, 게이지, 버튼 (레벨, MAX, 준비 표시)
        UIBoostChage boostTime = Add<UIBoostChage>(At(Obj("BoostTime", ui), 0f, -520f));
        Set(boostTime, "m_uislider", Slider("TimeBar", boostTime.transform, 0f));
        UIBoostGage boostGage = Add<UIBoostGage>(At(Obj("BoostGage", ui), 0f, -560f));
        Set(boostGage, "m_uislider", Slider("GageBar", boostGage.transform, 0f));
        UIBoostLevel boostLevel = BoostButton(ui);

        // 아이템 줄: 시작 아이템 (가운데 아래), 사용 아이템과 스킬 (오른쪽)
        StartItemManager startItems = Add<StartItemManager>(At(Obj("StartItems", ui), 0f, -400f));
        Set(startItems, "m_itemIconPrefab", ItemButtonPrefab);
        Set(startItems, "m_myTrs", startItems.transform);
        UseItemManager useItems = Add<UseItemManager>(At(Obj("UseItems", ui), 290f, 0f));
        Set(useItems, "m_itemIconPrefab", ItemButtonPrefab);
        Set(useItems, "m_myTrs", useItems.transform);
        Set(useItems, "m_itemBuff", itemBuff);

        // 레벨 표시: 클립 끝에서 AniFinish 가 스스로 숨긴다
        GameObject levelObj = Off(At(Obj("LevelUpView", ui), 0f, 200f));
        UILevelUpView levelUp = Add<UILevelUpView>(levelObj);
        Sprite("Banner", levelObj.transform, "level_up");
        Set(levelUp, "m_label", Label("Level", levelObj.transform));
        Set(levelUp, "m_ani", Anim(levelObj, false, Clip("level_up", 1.5f, (1.5f, "AniFinish"))));
        Set(levelUp, "m_obj", levelObj);

        // 보스, 적 게이지: 대상 머리 위를 따라간다
        UIBossGage bossGage = Add<UIBossGage>(Obj("BossGage", ui));
        UISlider bossSlider = Slider("Gage", bossGage.transform, 1f);
        Set(bossGage, "m_mainCamera", cam);
        Set(bossGage, "m_uiCamera", uiCam);
        Set(bossGage, "m_gageSlider", bossSlider);
        Set(bossGage, "m_gageBar", bossSlider.GetComponentsInChildren<UISprite>()[1]);
        Set(bossGage, "m_viewHeight", 1.2f);
        UIEnemyGage enemyGage = Add<UIEnemyGage>(Obj("EnemyGage", ui));
        Set(enemyGage, "m_mainCamera", cam);
        Set(enemyGage, "m_uiCamera", uiCam);
        Set(enemyGage, "m_gageSlider", Slider("Gage", enemyGage.transform, 1f));

        // 캐릭터 말풍선 (알파 트윈이 끝나면 TweenFinish)
        GameObject commentObj = Obj("Comment", ui);
        UIComment comment = Add<UIComment>(commentObj);
        Set(comment, "m_default", Add<UIWidget>(commentObj));
        Set(comment, "m_balloon", Sprite("Balloon", commentObj.transform, "balloon"));
        Set(comment, "m_labelTxt", Label("Line", commentObj.transform));
        Set(comment, "m_playerPivot", head);
        Set(comment, "m_objCamera", cam);
        Set(comment, "m_uiCamera", uiCam);
        TweenAlpha commentAlpha = Tween<TweenAlpha>(commentObj, 0.5f);
        commentAlpha.from = 1f;
        commentAlpha.to = 0f;
        EventDelegate.Add(commentAlpha.onFinished, comment.TweenFinish);
        Set(comment, "m_tweenAlpha", commentAlpha);
        Set(Add<CommentManager>(Obj("CommentManager")), "m_comment", comment);

        // 순위 표시와 다음 순위까지 거리
        Transform markers = Obj("RankMarkers", ui).transform;
        GameObject distanceObj = Off(At(Obj("RankDistance", ui), -250f, 480f));
        RankDistance distance = Add<RankDistance>(distanceObj);
        Set(distance, "m_myObj", distanceObj);
        Set(distance, "m_rank", Label("Rank", distanceObj.transform));
        Set(distance, "m_distance", Label("Distance", distanceObj.transform));
        Set(distance, "m_slider", Slider("DistanceBar", distanceObj.transform, 0f));
        RankViewMgr rankView = Add<RankViewMgr>(Obj("RankViewMgr"));
        Set(rankView, "m_rankUIPrefab", RankUIPrefab);
        Set(rankView, "m_uiParent", markers);
        Set(rankView, "m_mainCamera", cam);
        Set(rankView, "m_uiCamera", uiCam);
        Set(rankView, "m_rankDistance", distance);

        // 끝난 화면 사진: 플레이어 자리에서 미끄러져 들어오고, 다 오면 공유 버튼
        FinishCapture capture = Add<FinishCapture>(Obj("FinishCapture", ui));
        GameObject snapshot = Off(Obj("Snapshot", capture.gameObject));
        Set(capture, "m_mainCmr", cam);
        Set(capture, "m_uiCmr", uiCam);
        Set(capture, "m_targetTrs", player.transform);
        Set(capture, "m_myObj", snapshot);
        Set(capture, "m_tex", Texture("Photo", snapshot.transform));
        Set(capture, "m_shareObj", Button("ShareButton", snapshot.transform, "share_btn").gameObject);

        // 팝업: 나가기 (메인 메뉴, 다시 하기, 취소), 게임 오버 (이어하기, 메인 메뉴), 선물
        UIPopupMgr popups = Add<UIPopupMgr>(Obj("Popups", ui));
        GameObject block = Off(Sprite("BlockBack", popups.transform, "back_block").gameObject);
        Set(popups, "m_blockBack", block);
        Set(popups, "m_popupGameExit", ExitPopup(popups.transform));
        Set(popups, "m_popupGameOver", GameOverPopup(popups.transform, Present(ui, gold.transform)));

        UIManager uiMgr = Add<UIManager>(Obj("UIManager", ui));
        Set(uiMgr, "m_score", score);
        Set(uiMgr, "m_scoreAni", scoreAni);
        Set(uiMgr, "m_life", life);
        Set(uiMgr, "m_gold", gold);
        uiMgr.m_PopupMgr = popups;
        uiMgr.m_boostTime = boostTime;
        uiMgr.m_boostGage = boostGage;
        uiMgr.m_boostLevel = boostLevel;
        uiMgr.m_finishTexture = capture;

        // 디버그 줄: 게임 상태 : 플레이어 상태
        TestDebug debug = Add<TestDebug>(At(Obj("TestDebug", ui), 0f, 620f));
        Set(debug, "m_label", Label("Debug", debug.transform));
        Set(debug, "mmm", playerMgr);

        GameManager game = Add<GameManager>(Obj("GameManager"));
        Set(game, "m_startItemMgr", startItems);
        Set(game, "m_useItemMgr", useItems);
        Set(game, "m_levelUpView", levelUp);
        Set(game, "m_cameraMove", cameraMove);
    }

    static T Buff<T>(string name, GameObject player, int particles) where T : BuffInterface
    {
        T buff = Add<T>(name, player);
        ParticleSystem[] ps = new ParticleSystem[particles];
        for (int i = 0; i < particles; i++)
        {
            ps[i] = Particle("Particle" + i, buff.transform);
        }
        Set(buff, "m_particle", ps);
        return buff;
    }

    // 버프 아이콘: 쉴 자리는 y, In 은 오른쪽 128 에서 제자리로
    static BuffUIElemnet BuffIcon(string name, Transform parent, float y, string spriteName)
    {
        GameObject obj = At(Obj(name, parent), 0f, y);
        BuffUIElemnet icon = Add<BuffUIElemnet>(obj);
        UISprite sprite = Sprite("Icon", obj.transform, spriteName);
        Set(icon, "m_icon", sprite);
        TweenPosition tween = Tween<TweenPosition>(obj, 0.3f);
        tween.from = new Vector3(128f, y, 0f);
        tween.to = new Vector3(0f, y, 0f);
        Set(icon, "m_tweenPos", tween);
        return icon;
    }

    // 숫자 스프라이트 줄
    static ScoreViewer Digits(string name, Transform parent, ScoreViewer.PIVOT pivot)
    {
        ScoreViewer viewer = Add<ScoreViewer>(name, parent);
        Set(viewer, "m_scorePrefab", ScoreDigit);
        Set(viewer, "m_numberSprite", new System.Collections.Generic.List<UISprite>());
        viewer.m_numberPivot = pivot;
        return viewer;
    }

    static UIBoostLevel BoostButton(Transform ui)
    {
        UIButton button = Button("BoostButton", ui, "booster_lv0");
        button.transform.localPosition = new Vector3(-260f, -440f, 0f);
        GameObject obj = button.gameObject;
        UIBoostLevel level = Add<UIBoostLevel>(obj);
        Set(level, "m_sprite", obj.GetComponent<UISprite>());
        Set(level, "m_ani", Anim(obj, false, Clip("booster_change", 0.3f)));
        Set(level, "m_boostBtnTrs", obj.transform);
        Set(level, "m_minScale", new Vector2(1f, 1f));
        Set(level, "m_maxScale", new Vector2(1.15f, 1.15f));
        GameObject max = Obj("BoostMax", obj);
        Sprite("MaxIcon", max.transform, "booster_max_icon");
        Set(level, "m_boosMaxObj", max);
        Set(level, "m_boostMaxTween", Tween<TweenScale>(max, 0.4f));

        GameObject readyObj = Obj("BoostReady", obj);
        UIBoostReady ready = Add<UIBoostReady>(readyObj);
        Set(ready, "m_ani", Anim(readyObj, false, Clip("ready_blink", 0.5f)));
        GameObject[] readyLevel = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            readyLevel[i] = Sprite("Ready" + (i + 1), readyObj.transform, "booster_ready" + (i + 1)).gameObject;
        }
        Set(ready, "m_boostLevel", readyLevel);
        Set(level, "m_boostReady", ready);
        return level;
    }

    // 나가기: 판이 열리면 View (일시정지), 닫히면 UnView
    static PopupGameExit ExitPopup(Transform parent)
    {
        PopupGameExit popup = Add<PopupGameExit>("PopupGameExit", parent);
        GameObject board = Off(Obj("Board", popup.gameObject));
        Sprite("Back", board.transform, "popup_back");
        Label("Title", board.transform, "게임을 그만 하시겠습니까?");
        Touch("PopupGameExit.ClickMainMenu", Button("MainMenuButton", board.transform, "btn_mainmenu"));
        Touch("PopupGameExit.ClickRestart", Button("RestartButton", board.transform, "btn_restart"));
        Touch("PopupGameExit.ClickCancle", Button("CancelButton", board.transform, "btn_cancel"));
        Set(popup, "m_myObj", board);
        Set(popup, "m_ani", BoardAnim(popup.gameObject));
        return popup;
    }

    static PopupGameOver GameOverPopup(Transform parent, PresentMgr present)
    {
        PopupGameOver popup = Add<PopupGameOver>("PopupGameOver", parent);
        GameObject board = Off(Obj("Board", popup.gameObject));
        Sprite("Back", board.transform, "popup_back");
        Label("Title", board.transform, "GAME OVER");
        UIButton cont = Touch("PopupGameOver.ClickContinue", Button("ContinueButton", board.transform, "btn_continue"));
        Set(popup, "m_continuePay", Label("ContinuePay", cont.transform));
        Set(popup, "m_continueBtn", cont);
        Set(popup, "m_continueCollider", cont.GetComponent<BoxCollider>());
        Touch("PopupGameOver.ClickMainMenu", Button("MainMenuButton", board.transform, "btn_mainmenu"));
        Set(popup, "m_myObj", board);
        Set(popup, "m_ani", BoardAnim(popup.gameObject));
        Set(popup, "m_presentMgr", present);
        return popup;
    }

    // 선물: 상자가 열리면 배율 슬롯이 돌고, 동전이 골드 표시로 날아간다 (Start 에서 스스로 숨는다)
    static PresentMgr Present(Transform ui, Transform goldTrs)
    {
        GameObject obj = Obj("Present", ui);
        PresentMgr present = Add<PresentMgr>(obj);
        Sprite("Back", obj.transform, "present_back");
        Set(present, "m_gold", Label("BaseGold", obj.transform));
        GameObject slot = At(Obj("Multiply", obj), 120f, 0f);
        RotUV rot = Add<RotUV>(slot);
        Set(rot, "m_texture", Texture("Reel", slot.transform));
        Set(rot, "m_division", 5);
        Set(rot, "m_audioSource", Add<AudioSource>(slot));
        Set(present, "m_multyUI", rot);
        Set(present, "m_goldStartPos", Obj("GoldStart", obj).transform);
        Set(present, "m_goldEndPos", goldTrs);
        Set(present, "m_goldPrefab", PresentGoldPrefab);
        Set(present, "m_boxPrefab", PresentBoxPrefab);
        return present;
    }
}
