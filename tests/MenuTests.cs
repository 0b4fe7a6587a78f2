using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

// The menu jobs (10_Menu: jobs 6-18 and 34), each played through the host from the start.
public class MenuTests
{
    // The tables load, the version matches and sign-in runs by itself; then the first-login
    // present and the menu tutorial are closed.
    const string Login = "wait 11";
    const string Clear = "send Popups ClosePopUP\nsend MenuTuto(Clone) DestoryThis\nwait 1";

    static int Count(string output, string text)
    {
        return Regex.Matches(output, Regex.Escape(text)).Count;
    }

    // A request to the server stand-in as DBManager sends it: what the server keeps, or a player set up
    // as earlier play would have left it.
    internal static string Db(int port, string query)
    {
        using (HttpClient http = new HttpClient())
        {
            return http.GetStringAsync("http://127.0.0.1:" + port + "/db/" + query).Result;
        }
    }

    static string Db(string query)
    {
        return Db(Play.Port, query);
    }

    // Job 6: a new player's main screen on a server with the notice up and two events: gold and the
    // first-login present, the notice opened by the device, an icon per event (Starbucks opens its page).
    [Fact]
    public void MainScreenShowsGoldPresentNoticeAndEventIcons()
    {
        string settings = Path.GetTempFileName();
        File.WriteAllText(settings, "{\"version\":\"1\",\"events\":\"0,1\",\"notice\":true}");
        int port = Play.FreePort();
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "GameServer.dll") + "\" " + port);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        info.Environment["GAME_SERVER_SETTINGS"] = settings;
        using (Process server = Process.Start(info))
        {
            try
            {
                server.BeginOutputReadLine();
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Dispose(); break; }
                    catch (SocketException) { Thread.Sleep(100); }
                }
                string output = Play.Run(Play.Script(Login, "show Top", "show Popups", "send Popups ClosePopUP",
                    "send StarbucksEvent(Clone) Click", "show GoldBoxEvent(Clone)"), "GAME_SERVER_PORT=" + port);
                List<string> shows = Play.Shows(output);
                Assert.Contains("GoldLabel: 5000", shows[0]);
                Assert.Contains("Title: 첫 접속 축하금", shows[1]);
                Assert.Contains("Gold5000: 5000 Gold", shows[1]);
                Assert.Contains("[phone] CallNotificationView", output);
                Assert.Contains("[phone] CallStarbucksEventMove", output);
                Assert.DoesNotContain("[host] no active object", output);
            }
            finally
            {
                server.Kill();
                File.Delete(settings);
            }
        }
    }

    // Job 7: the character cards: the info panel and right button follow LeftMove/RightMove, which stop
    // at both ends; back on the character screen returns to the main buttons, not the quit question.
    [Fact]
    public void CharacterCardsShowInfoAndButtonAndStopAtTheEnds()
    {
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu ChacterSelect", "wait 1",
            "show CharacterInfo", "show CharacterButtons",
            "send CharacterView RightMove", "wait 1", "show CharacterInfo", "show CharacterButtons",
            "send CharacterView RightMove", "send CharacterView RightMove", "send CharacterView RightMove", "wait 1",
            "show CharacterInfo", "show CharacterButtons",
            "send CharacterView LeftMove", "send CharacterView LeftMove", "send CharacterView LeftMove",
            "send CharacterView LeftMove", "wait 1", "show CharacterInfo",
            "back", "wait 1", "show CharacterInfo", "show Popups"));
        List<string> shows = Play.Shows(output);
        Assert.Contains("Name: Pip\nPrice: 획득 완료", shows[0]);
        Assert.Equal("Text: 사용중\n", shows[1]);
        Assert.Contains("Name: Bolt\nPrice: 3000\nSkillLabel: 100 단계까지 단숨에 이동!", shows[2]);
        Assert.Equal("Text: 구매\n", shows[3]);
        Assert.Contains("Name: Star", shows[4]);
        Assert.Equal("Text: 이벤트\n", shows[5]);
        Assert.Contains("Name: Pip", shows[6]);
        Assert.Equal("", shows[7]);
        Assert.Equal("", shows[8]);
    }

    // Job 8: SelectCurrCharacter changes the character on the server: a later login starts with it.
    [Fact]
    public void ChangedCharacterIsKeptForTheNextLogin()
    {
        string id = "GAME_USER_ID=menu_change";
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu ChacterSelect", "send CharacterView RightMove",
            "send ShopMgr BuyCurrCharacter", "send Confirm Ok", "wait 2", "send Popups ClosePopUP",
            "send CharacterView LeftMove", "send CharacterView SelectCurrCharacter", "wait 2", "show Top",
            "send CharacterView RightMove", "show CharacterButtons", "send CharacterView SelectCurrCharacter", "wait 2",
            "show CharacterButtons"), id);
        List<string> shows = Play.Shows(output);
        Assert.EndsWith(": 0\n", shows[0]);
        Assert.Equal("Text: 선택\n", shows[1]);
        Assert.Equal("Text: 사용중\n", shows[2]);

        shows = Play.Shows(Play.Run(Play.Script(Login, "show Top", "send UI_Menu ChacterSelect", "wait 1", "show CharacterInfo"), id));
        Assert.EndsWith(": 1\n", shows[0]);
        Assert.Contains("Name: Bolt", shows[1]);
    }

    // Job 9: buying asks first, takes the gold on the server and marks the character owned; too little
    // gold asks to top up and opens the payment pop-up.
    [Fact]
    public void BuyingACharacterCostsGoldOrAsksToTopUp()
    {
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu ChacterSelect", "send CharacterView RightMove",
            "send ShopMgr BuyCurrCharacter", "wait 1", "show Popups", "send Confirm Ok", "wait 2",
            "show Popups", "show Top", "show CharacterInfo", "send Popups ClosePopUP", "wait 1",
            "send CharacterView RightMove", "send ShopMgr BuyCurrCharacter", "wait 1", "show Popups",
            "send Confirm Ok", "wait 1", "show Popups"), "GAME_USER_ID=menu_buy");
        List<string> shows = Play.Shows(output);
        Assert.Equal("Comment: 3000 Gold로\\n 구매하시겠습니까\n", shows[0]);
        Assert.Equal("Text: 구매가 완료 되었습니다.\n", shows[1]);
        Assert.Contains("GoldLabel: 2000", shows[2]);
        Assert.Contains("Name: Bolt\nPrice: 획득 완료", shows[3]);
        Assert.Contains("[social] achievement YOUR_ACHIEVEMENT_ID_CHARACTER_BUY", output);
        Assert.Equal("Comment: 6000 Gold가 부족합니다\\n 충전하시겠습니까\n", shows[4]);
        Assert.Equal("NoAdsPrice: 광고 제거\n", shows[5]);
        Assert.Equal("0,1", Db("GetCharacter?id=menu_buy"));
        Assert.Equal("menu_buy,2000,1,0", Db("SelectPlayer?id=menu_buy"));
    }

    // Job 10: the user info pop-up: the signed-in name, the server's total rank, play time in h/m/s.
    [Fact]
    public void UserInfoShowsNameRankAndPlayTime()
    {
        Db("InsertPlayer?id=menu_info&name=x");
        Db("UpdatePlayTime?id=menu_info&time=3725");
        string output = Play.Run(Play.Script(Login, "send UI_Menu ViewUserInfo", "wait 1", "show Popups"),
            "GAME_USER_ID=menu_info", "GAME_USER_NAME=Info Tester");
        string rank = Db("CheckOverallRanking?id=menu_info");
        Assert.Equal("Name: Info Tester\nRank: " + rank + "\nPlayTime: 1시 2분 5초\n", Play.Shows(output)[0]);
    }

    // Job 11: the sound sliders are saved to the PlayerPrefs file when the pop-up closes.
    [Fact]
    public void SoundSlidersPersistInPlayerPrefs()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "menu-sound-" + Guid.NewGuid().ToString("N") + ".txt");
        try
        {
            Play.Run(Play.Script(Login, Clear, "send UI_Menu ViewUserInfo", "wait 1", "send BgmSlider ValueUpdate 0.5",
                "send SfxSlider ValueUpdate 0.25", "send Popups ClosePopUP", "wait 2"), "GAME_PREFS=" + prefs);
            string[] lines = File.ReadAllLines(prefs);
            Assert.Contains("f\tinfo_bgm\t0.5", lines);
            Assert.Contains("f\tinfo_sfx\t0.25", lines);
        }
        finally
        {
            File.Delete(prefs);
        }
    }

    // Job 12 (NoLine mend: '%' used to become '\0'): the comment loses its '%', goes to the server with
    // '%' for spaces and comes back on the next login.
    [Fact]
    public void UserCommentDropsPercentAndComesBackNextLogin()
    {
        string id = "GAME_USER_ID=menu_comment";
        string output = Play.Run(Play.Script(Login, Clear, "send CommentInput set_value hi% there", "show UserComment",
            "send CommentInput OnUpdate", "wait 2"), id);
        Assert.Equal("CommentLabel: hi there\n", Play.Shows(output)[0]);
        Assert.Equal("hi%there", Db("SelectTalk?id=menu_comment"));
        Assert.Equal("CommentLabel: hi there\n", Play.Shows(Play.Run(Play.Script(Login, "show UserComment"), id))[0]);
    }

    // Job 13: the first KakaoTalk share opens the link and, back in the app, gives 1000 gold with the
    // present pop-up; a later share only opens the link.
    [Fact]
    public void FirstShareRewardsOnceLaterSharesOnlyOpenTheLink()
    {
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu KakaoTalk", "wait 1", "focus", "wait 1",
            "show Top", "show Popups", "send Popups ClosePopUP", "wait 1",
            "send UI_Menu KakaoTalk", "wait 1", "focus", "wait 1", "show Top", "show Popups"), "GAME_USER_ID=menu_share");
        List<string> shows = Play.Shows(output);
        Assert.Equal(2, Count(output, "[phone] sendKakaoTalkLink"));
        Assert.Contains("GoldLabel: 6000", shows[0]);
        Assert.Equal("Title: 카카오톡 친구초대 포상금\nGold1000: 1000 Gold\n", shows[1]);
        Assert.Contains("GoldLabel: 6000", shows[2]);
        Assert.Equal("", shows[3]);
        Assert.Equal("menu_share,6000,0,0", Db("SelectPlayer?id=menu_share"));
        Assert.Equal("1", Db("SelectKakaoLink?id=menu_share"));
    }

    // Job 13, state 2: a share whose app never came back owes the reward; the next login pays it once.
    [Fact]
    public void ShareRewardOwedIsPaidAtTheNextLogin()
    {
        string id = "GAME_USER_ID=menu_owed";
        Play.Run(Play.Script(Login, Clear, "send UI_Menu KakaoTalk", "wait 1"), id);
        Assert.Equal("2", Db("SelectKakaoLink?id=menu_owed"));
        List<string> shows = Play.Shows(Play.Run(Play.Script(Login, "show Top", "show Popups"), id));
        Assert.Contains("GoldLabel: 6000", shows[0]);
        Assert.Contains("Title: 카카오톡 친구초대 포상금", shows[1]);
        Assert.Equal("1", Db("SelectKakaoLink?id=menu_owed"));
        Assert.Contains("GoldLabel: 6000", Play.Shows(Play.Run(Play.Script(Login, "show Top"), id))[0]);
    }

    // Job 14: the gold box: the box animation runs (back is locked meanwhile), then the prize's gold and
    // the present pop-up; once the day's boxes are all opened the server's "-1" says so.
    [Fact]
    public void GoldBoxGivesAPrizeUntilAllAreOpened()
    {
        string again = "send Popups ClosePopUP\nsend GoldBoxEvent(Clone) IconClick\nwait 3";
        string output = Play.Run(Play.Script(Login, Clear, "send GoldBoxEvent(Clone) IconClick", "wait 1", "back",
            "wait 1", "show Popups", "wait 2", "show Top", "show Popups", again, again, again, "show Popups"));
        List<string> shows = Play.Shows(output);
        Assert.Equal("", shows[0]);
        Match prize = Regex.Match(shows[2], "^Title: 당첨\nGold(\\d+): ");
        Assert.True(prize.Success, shows[2]);
        Assert.Contains("GoldLabel: " + (5000 + int.Parse(prize.Groups[1].Value)), shows[1]);
        Assert.Equal("Text: 모든 상자가 열렸습니다\\n내일 다시 참여해주세요\n", shows[3]);
    }

    // Job 15: a launch from a push gives 500 gold and its present pop-up; the notice and web links are
    // opened by the device.
    [Fact]
    public void PushRewardAndLinksOpenedByTheDevice()
    {
        Db("InsertPlayer?id=menu_push&name=x");
        string output = Play.Run(Play.Script(Login, "show Top", "show Popups", "send Popups ClosePopUP",
            "send NoticeMgr OpenNotice", "send UI_Menu RenreviaWeb"), "GAME_USER_ID=menu_push", "GAME_PUSH=1");
        List<string> shows = Play.Shows(output);
        Assert.Contains("GoldLabel: 500", shows[0]);
        Assert.Equal("Title: 푸쉬 알람 포상금\nGold500: 500 Gold\n", shows[1]);
        Assert.Contains("[phone] CallNotificationView", output);
        Assert.Contains("[phone] CallRenreviaMove", output);
    }

    // Job 16: back closes the open pop-up, else asks to quit; AdsView shows the loaded interstitial and
    // quitting with an ad loaded quits.
    [Fact]
    public void BackClosesPopupThenAsksToQuit()
    {
        string output = Play.Run(Play.Script(Login, "back", "wait 1", "show Popups", "send MenuTuto(Clone) DestoryThis",
            "send UI_Menu AdsView", "back", "wait 1", "show Popups", "send Confirm Ok", "wait 1"));
        List<string> shows = Play.Shows(output);
        Assert.Equal("", shows[0]);
        Assert.Contains("[ads] interstitial", output);
        Assert.Equal("Comment: 게임을 종료하시겠습니까\n", shows[1]);
        Assert.Contains("[app] Quit", output);
    }

    // Job 16: with no ad loaded, quitting and AdsView wait for it, and back is locked while they wait.
    [Fact]
    public void WithoutAnAdQuitWaitsAndBackIsLocked()
    {
        string output = Play.Run(Play.Script(Login, Clear, "back", "wait 1", "show Popups", "send Confirm Ok", "wait 2",
            "back", "wait 1", "show Popups", "send UI_Menu AdsView", "wait 1"), "GAME_AD_FAIL=1");
        Assert.Equal("Comment: 게임을 종료하시겠습니까\n", Play.Shows(output)[0]);
        Assert.Equal("", Play.Shows(output)[1]);
        Assert.DoesNotContain("[app] Quit", output);
        Assert.DoesNotContain("[ads] interstitial", output);
    }

    // Job 17: the payment pop-up offers no-ads; a purchase goes to the billing host, which answers
    // unpaid: nothing is credited.
    [Fact]
    public void UnpaidPurchaseCreditsNothing()
    {
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu PaymentPopup", "wait 1", "show Popups",
            "send UnityToAndroid Purchase gold_10000", "wait 2", "show Top", "show Popups"), "GAME_USER_ID=menu_unpaid");
        List<string> shows = Play.Shows(output);
        Assert.Equal("NoAdsPrice: 광고 제거\n", shows[0]);
        Assert.Contains("[billing] CallPurchase gold_10000 unpaid", output);
        Assert.Contains("GoldLabel: 5000", shows[1]);
        Assert.Equal(shows[0], shows[2]);
        Assert.Equal("menu_unpaid,5000,0,0", Db("SelectPlayer?id=menu_unpaid"));
    }

    // Job 18: the achievements and leaderboard buttons open the sign-in service's screens.
    [Fact]
    public void AchievementsAndLeaderboardOpen()
    {
        string output = Play.Run(Play.Script(Login, "send MenuMgr ShowAchievementsUI", "send MenuMgr ShowLeaderboardUI"));
        Assert.Contains("[social] achievements UI", output);
        Assert.Contains("[social] leaderboard UI", output);
    }

    // Job 34: Unity Ads (unsupported off a phone) keeps waiting, ButtonTest logs, MenuDebug shows the user.
    [Fact]
    public void SmallMenuPartsDoTheirOneThing()
    {
        string output = Play.Run(Play.Script(Login, "send UnityAds ADClick", "send ButtonTest Click", "show Top"),
            "GAME_USER_ID=menu_small");
        Assert.Contains("AD init waiting...", output);
        Assert.Contains("\naaa\n", output.Replace("\r", ""));
        Assert.Contains("DebugLabel: True : menu_small : Player1 : 0", Play.Shows(output)[0]);
    }
}

// The menu inside this process: a paid answer from the billing host, the one-argument click sound, the
// comment's newlines, the live volume.
[Collection("game")]
public class MenuInGameTests
{
    static object Field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    static void Menu()
    {
        InGame.Do("send Popups ClosePopUP", "send MenuTuto(Clone) DestoryThis", "send UI_Menu MainUI", "wait 1");
    }

    // Job 17: a paid answer credits the gold (here and on the server); paid no-ads sets bNoAds, swaps the
    // ad button and greys the no-ads product.
    [Fact]
    public void PaidPurchaseCreditsGoldAndNoAds()
    {
        Menu();
        int gold = UserInfo.Gold;
        Billing.PayForTest("gold_10000", "order-1");
        string log = InGame.Do("wait 1", "show Top", "show Popups");
        Assert.Equal(gold + 10000, UserInfo.Gold);
        Assert.Contains("GoldLabel: " + UserInfo.Gold, log);
        Assert.Contains("10000 Gold의 결제가", log);
        Assert.Equal(UserInfo.Gold.ToString(), MenuTests.Db(Play.Port, "SelectPlayer?id=" + UserInfo.socialD).Split(',')[1]);
        try
        {
            Billing.PayForTest("no_ads", "order-2");
            log = InGame.Do("wait 1", "send UI_Menu PaymentPopup", "wait 1", "show Popups");
            Assert.True(UserInfo.bNoAds);
            Assert.Equal("1", MenuTests.Db(Play.Port, "CheckAds?id=" + UserInfo.socialD));
            Assert.Equal("purchase04", GameObject.Find("AdButton").GetComponent<UISprite>().spriteName);
            Assert.False(GameObject.Find("no_ads").GetComponent<BoxCollider>().enabled);
            Assert.DoesNotContain("NoAdsPrice", log);
        }
        finally
        {
            UserInfo.bNoAds = false;
            MenuTests.Db(Play.Port, "UpdateAds?id=" + UserInfo.socialD + "&value=0");
            InGame.Do("send Popups ClosePopUP", "wait 1");
        }
    }

    // Issue 5's mend: Play(MENU) with one argument (UIManager's button sound) plays the click on source 1.
    [Fact]
    public void OneArgumentMenuSoundPlaysOnSourceOne()
    {
        Menu();
        SfxManager sfx = SfxManager.Instance;
        AudioSource[] sources = (AudioSource[])Field(sfx, "m_sfxSource");
        AudioClip click = ((Dictionary<MENU, AudioClip>)Field(sfx, "m_menuClips"))[MENU.MOUSE_CLICK];
        sources[1].clip = null;
        GameObject caller = new GameObject("ClickCaller");
        caller.SetActive(false);
        caller.AddComponent<UIManager>().ButtonClickSound();
        UnityEngine.Object.Destroy(caller);
        InGame.Do("wait 0.1");
        Assert.NotNull(click);
        Assert.Same(click, sources[1].clip);
        Assert.True(sources[1].isPlaying);
    }

    // Job 12, the NoLine mend's other half (a host line cannot hold a newline): newlines are removed.
    [Fact]
    public void CommentInputDropsNewlines()
    {
        Menu();
        UIInput input = GameObject.Find("CommentInput").GetComponent<UIInput>();
        input.value = "up\nup\n%up";
        Assert.Equal("upupup", input.value);
        input.value = "";
    }

    // Job 11: a slider sets the BGM volume at once, while the pop-up is still open.
    [Fact]
    public void BgmSliderAppliesAtOnce()
    {
        Menu();
        InGame.Do("send UI_Menu ViewUserInfo", "wait 1", "send BgmSlider ValueUpdate 0.3");
        Assert.Equal(0.3f, ((AudioSource[])Field(BgmManager.Instance, "m_bgmSource"))[0].volume, 3);
        InGame.Do("send BgmSlider ValueUpdate " + SoundManager.m_bgm.ToString(System.Globalization.CultureInfo.InvariantCulture),
            "send Popups ClosePopUP", "wait 1");
    }
}
