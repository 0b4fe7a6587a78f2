using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Host;
using Xunit;
using static InGame;

// The play core (20_Play), each test played through the host from the start.
public class PlayTests
{
    // Signed in by itself; then the first-login present closes and a run starts (first play: comic, tutorial).
    static string Start(params int[] items)
    {
        List<string> lines = new List<string> { "wait 11", "send Popups ClosePopUP", "send MenuMgr StartReady", "wait 1" };
        lines.AddRange(items.Select(i => "send ItemView(Clone)[" + i + "] Click"));
        lines.AddRange(new[] { "send StartReady GoGo", "wait 3", "send Toon(Clone) Ok", "wait 2", "send PlayTuto(Clone) DestoryThis", "wait 3" });
        return string.Join("\n", lines);
    }

    // The character's lines: the fixed "no weather" line on a refused boost, pass lines while
    // climbing, a death line on a hit, a boost line on the start item's boost, the fixed line per item used.
    [Fact]
    public void CharacterCommentsFollowTheRun()
    {
        string output = Play.Run(Play.Script(Start(0, 3, 5), "send BoostButton ClickBoostButton", "show Comment", "wait 3", "show Comment",
            Play.Taps(40, 0.25f, "show Comment\nshow TestDebug", null), "send StartItems/ItemButton(Clone) Click", "show Comment", "wait 30",
            "send UseItems/ItemButton(Clone) Click", "show Comment", "wait 0.1", "send UseItems/ItemButton(Clone) Click", "show Comment"));
        List<string> shows = Play.Shows(output);
        Assert.Equal("Line: No boost in this weather!\n", shows[0]);
        Assert.Equal("", shows[1]);
        int hit = Enumerable.Range(1, 40).First(i => shows[2 * i + 1] == "Debug: PLAY : IMMOTAL\n");
        Assert.Contains("Line: Nice pass!\n", shows.Skip(2).Take(2 * hit - 2));
        Assert.Equal("Line: Ouch...\n", shows[2 * hit]);
        Assert.Equal("Line: Boost!\n", shows[82]);
        Assert.Contains("Line: A magnet! Gold comes to me.\n", shows.Skip(83));
        Assert.Contains("Line: Shield on!\n", shows.Skip(83));
    }

    // At the end of the run the snapshot is taken; share writes it where the device's share picks it
    // up (a PNG of the screen) and hands it to the device.
    [Fact]
    public void FinishSnapshotIsSavedAndShared()
    {
        string file = Path.Combine(Application.persistentDataPath, "ScreenShot.png");
        File.Delete(file);
        string output = Play.Run(Play.Script(Start(), Play.Taps(200, 0.25f, null, null), "wait 1", "send FinishCapture ClickShare"), "GAME_SEED=3");
        Assert.Contains("[phone] CallScreenShotShare", output);
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(file).Take(4).ToArray());
    }
}

// The play core inside this process, where a rule needs a long climb or a look at the game's state: passes and
// hits are the player's own triggers on the scene's pass lines and obstacles, as the physics would call them.
[Collection("game")]
public class PlayInGameTests
{
    // An obstacle of the lowest block touches the player.
    static void Hit()
    {
        Touch(GameObject.Find("ObstacleManager").GetComponentsInChildren<ForestObstacleModel>()[0].GetComponent<Collider2D>());
        Wait(0.1f);
    }

    static float Pitch()
    {
        return ((AudioSource[])Field(BgmManager.Instance, "m_bgmSource"))[0].pitch;
    }

    static bool Active(string name)
    {
        return GameObject.Find(name) != null;
    }

    // Passes within the step time charge the gauge (5 a level, shown on the button, MAX with its line);
    // without weather the button refuses with its line; in weather it launches (zoom, boost BGM, a boost line),
    // each step spends a point, and it ends in short invincibility, the button back at its size.
    [Fact]
    public void BoostChargesLaunchesInWeatherAndEndsInInvincibility()
    {
        InGame.ToPlay();
        try
        {
            PlayerBoostMgr boost = PlayerBoostMgr.Instance;
            UISprite button = GameObject.Find("BoostButton").GetComponent<UISprite>();
            List<string> fixedLines = Comments(COMMENT_STATE.WEATHER);
            Pass(6);
            Assert.Equal(1, boost.CurrLevel);
            Assert.Equal("booster_lv1", button.spriteName);
            Wait(3);
            Pass(1);
            Assert.Equal(5, (int)Field(boost, "m_gage"));
            Pass(5);
            Assert.Equal("booster_lv2", button.spriteName);
            Pass(5);
            Assert.Equal(3, boost.CurrLevel);
            Assert.Equal("booster_max", button.spriteName);
            Assert.True(Active("BoostMax"));
            Assert.Equal(fixedLines[fixedLines.Count - 1], Line());

            InGame.Do("send BoostButton ClickBoostButton");
            Assert.Equal(WEATHER.NONE, WeatherManager.Instance.weather);
            Assert.Equal(PLAYER_STATE.NOMAL, PlayerManager.Instance.State);
            Assert.Equal(fixedLines[fixedLines.Count - 2], Line());

            while (WeatherManager.Instance.weather == WEATHER.NONE && PlayInfo.PassStep < 80)
            {
                Pass(1);
            }
            Assert.Equal(0, PlayInfo.PassStep % 20);
            float size = Camera.main.orthographicSize;
            int step = PlayInfo.PassStep;
            InGame.Do("send BoostButton ClickBoostButton", "wait 1");
            Assert.Equal(PLAYER_STATE.BOOST, PlayerManager.Instance.State);
            Assert.False(Active("BoostMax"));
            Assert.Contains(Line(), Comments(COMMENT_STATE.BOOST));
            Assert.Equal(size * 1.4f, Camera.main.orthographicSize, 3);
            Assert.Equal(1.5f, Pitch(), 3);

            for (int i = 0; i < 100 && PlayerManager.Instance.State == PLAYER_STATE.BOOST; i++)
            {
                Wait(0.2f);
            }
            Wait(0.1f);
            Assert.Equal(PLAYER_STATE.IMMOTAL, PlayerManager.Instance.State);
            Assert.Equal(step + 15, PlayInfo.PassStep);
            Assert.Equal(0, boost.CurrLevel);
            Wait(1.5f);
            Assert.Equal(1f, button.transform.localScale.x, 3);
            Assert.Equal(PLAYER_STATE.NOMAL, PlayerManager.Instance.State);
            Assert.Equal(size, Camera.main.orthographicSize, 3);
            Assert.Equal(1f, Pitch(), 3);
        }
        finally
        {
            InGame.ToMenu();
        }
    }

    // The game over and the lives: each hit costs a life and gives invincibility (a hit then costs nothing); a hit with
    // no life left ends the run: the snapshot and the game-over pop-up (back key refused there); continuing pays
    // 500 here and on the server, restores the lives, and the next price is 1000; main menu updates the rank
    // table, saves score and play time, reports the score, shows the ad and comes back to the menu.
    [Fact]
    public void GameOverContinuesForDoublingGoldThenMainMenuSavesTheRun()
    {
        InGame.ToPlay();
        try
        {
            int life = TableData.m_characterTable[UserInfo.characterID].Life;
            int best = UserInfo.Score, time = int.Parse(Play.Db("CheckPlayTime?id=" + UserInfo.socialD));
            Pass(3);
            Assert.Equal(life, PlayInfo.UserLife);
            Hit();
            Assert.Equal(life - 1, PlayInfo.UserLife);
            Assert.Equal(PLAYER_STATE.IMMOTAL, PlayerManager.Instance.State);
            Assert.Contains(Line(), Comments(COMMENT_STATE.DIE));
            Hit();
            Assert.Equal(life - 1, PlayInfo.UserLife);
            for (int i = 1; i < life; i++)
            {
                Wait(3.1f);
                Hit();
            }
            Assert.Equal(GAME_STATE.PLAY, GameManager.Instance.GameState);
            Wait(3.1f);
            Hit();
            Assert.Equal(GAME_STATE.OVER, GameManager.Instance.GameState);
            InGame.Do("wait 1.5", "back", "wait 0.5");
            Assert.False(Active("PopupGameExit/Board"));
            Assert.True(Active("PopupGameOver/Board"));
            Assert.Equal("500", GameObject.Find("ContinuePay").GetComponent<UILabel>().text);
            Assert.True(Active("ShareButton"));
            Assert.Same(CaptureMgr.Instance.m_captureTex, GameObject.Find("Photo").GetComponent<UITexture>().mainTexture);

            int gold = UserInfo.Gold;
            InGame.Do("send PopupGameOver ClickContinue", "wait 1");
            Assert.Equal(gold - 500, UserInfo.Gold);
            Assert.Equal(UserInfo.Gold.ToString(), Play.Db("SelectPlayer?id=" + UserInfo.socialD).Split(',')[1]);
            Assert.Equal(life, PlayInfo.UserLife);
            Assert.Equal(GAME_STATE.PLAY, GameManager.Instance.GameState);
            Assert.Equal(PLAYER_STATE.IMMOTAL, PlayerManager.Instance.State);
            Assert.False(Active("Snapshot"));
            for (int i = 0; i <= life; i++)
            {
                Wait(3.1f);
                Hit();
            }
            Wait(1.5f);
            Assert.Equal("1000", GameObject.Find("ContinuePay").GetComponent<UILabel>().text);

            int step = PlayInfo.PassStep, score = Math.Max(step, best);
            string log = InGame.Do("send PopupGameOver ClickMainMenu", "wait 10");
            Assert.Matches(@"\d+ : " + Regex.Escape(UserInfo.userName) + " : " + step + "\r?\n", log);
            Assert.Matches(@"\[scene\] 40_Empty[\s\S]*\[social\] score " + score + @" [\s\S]*\[ads\] interstitial[\s\S]*\[scene\] 10_Menu", log);
            string[] player = Play.Db("SelectPlayer?id=" + UserInfo.socialD).Split(',');
            Assert.Equal(score.ToString(), player[3]);
            Assert.Contains("GoldLabel: " + player[1] + "\n", InGame.Do("show Top"));
            Assert.True(int.Parse(Play.Db("CheckPlayTime?id=" + UserInfo.socialD)) > time);
        }
        finally
        {
            InGame.ToMenu();
        }
    }

    // The start item's boost: it climbs by itself to step 100 and stops there in invincibility; no weather
    // comes on the way and the boss of step 100 is skipped.
    [Fact]
    public void ItemBoostClimbsToStepHundredSkippingWeatherAndBoss()
    {
        InGame.ToPlay(5);
        try
        {
            InGame.Do("send StartItems/ItemButton(Clone) Click", "wait 0.5");
            Assert.Equal(PLAYER_STATE.BOOST, PlayerManager.Instance.State);
            bool weather = false;
            for (int i = 0; i < 120 && PlayerManager.Instance.IsItemBoost; i++)
            {
                weather |= WeatherManager.Instance.weather != WEATHER.NONE;
                Wait(0.5f);
            }
            Assert.False(weather);
            Assert.Equal(100, PlayInfo.PassStep);
            Assert.Equal(PLAYER_STATE.IMMOTAL, PlayerManager.Instance.State);
            Assert.False(PlayInfo.m_usingItemSkipBoost);
            Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(BossControl)));
        }
        finally
        {
            InGame.ToMenu();
        }
    }

    // The back key pauses under the exit pop-up and stops time (the player holds still); cancel lets it
    // run again; restart begins a new run: step 0 (the rank distance as at the start), full lives, no weather, the
    // player back at the start; main menu leaves through 40_Empty and the ad without saving the run.
    [Fact]
    public void BackKeyPausesAndExitPopupCancelsRestartsOrQuits()
    {
        InGame.ToPlay();
        try
        {
            int life = TableData.m_characterTable[UserInfo.characterID].Life, gold = UserInfo.Gold;
            string player0 = Play.Db("SelectPlayer?id=" + UserInfo.socialD), distance = InGame.Do("show RankDistance");
            Pass(3);
            Assert.NotEqual(distance, InGame.Do("show RankDistance"));
            Hit();
            InGame.Do("tap", "wait 0.1", "back", "wait 0.5");
            Transform player = PlayerManager.Instance.transform;
            Vector3 pos = player.position;
            Assert.Equal(GAME_STATE.PAUSE, GameManager.Instance.GameState);
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Active("PopupGameExit/Board"));
            Wait(1);
            Assert.Equal(pos, player.position);
            InGame.Do("send PopupGameExit ClickCancle", "wait 0.5");
            Assert.Equal(GAME_STATE.PLAY, GameManager.Instance.GameState);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Active("PopupGameExit/Board"));
            Assert.NotEqual(pos, player.position);

            InGame.Do("back", "wait 0.5", "send PopupGameExit ClickRestart", "wait 0.5");
            Assert.Equal(GAME_STATE.PLAY, GameManager.Instance.GameState);
            Assert.Equal(0, PlayInfo.PassStep);
            Assert.Equal(life, PlayInfo.UserLife);
            Assert.Equal(WEATHER.NONE, WeatherManager.Instance.weather);
            Assert.True(player.localPosition.y < 0.5f);
            Assert.Equal(distance, InGame.Do("show RankDistance"));

            string log = InGame.Do("back", "wait 0.5", "send PopupGameExit ClickMainMenu", "wait 8");
            Assert.Matches(@"\[scene\] 40_Empty[\s\S]*\[ads\] interstitial[\s\S]*\[scene\] 10_Menu", log);
            Assert.DoesNotContain("[social] score", log);
            Assert.Equal(gold, UserInfo.Gold);
            Assert.Equal(player0, Play.Db("SelectPlayer?id=" + UserInfo.socialD));
        }
        finally
        {
            InGame.ToMenu();
        }
    }

    // Play(MENU) with one argument (the play scene's UIManager button sound) plays the click on
    // source 1.
    [Fact]
    public void OneArgumentMenuSoundPlaysOnSourceOne()
    {
        InGame.ToPlay();
        try
        {
            SfxManager sfx = SfxManager.Instance;
            AudioSource[] sources = (AudioSource[])Field(sfx, "m_sfxSource");
            AudioClip click = ((Dictionary<MENU, AudioClip>)Field(sfx, "m_menuClips"))[MENU.MOUSE_CLICK];
            sources[1].clip = null;
            InGame.Do("send UIManager ButtonClickSound", "wait 0.1");
            Assert.NotNull(click);
            Assert.Same(click, sources[1].clip);
            Assert.True(sources[1].isPlaying);
        }
        finally
        {
            InGame.ToMenu();
        }
    }
}
