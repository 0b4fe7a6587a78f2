using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Host;
using Xunit;
using static InGame;

// The menu (10_Menu), each test played through the host from the start.
public class MenuTests
{
    // The tables load, the version matches and sign-in runs by itself; then the first-login
    // present and the menu tutorial are closed.
    const string Login = "wait 11";
    const string Clear = "send Popups ClosePopUP\nsend MenuTuto(Clone) DestoryThis\nwait 1";

    // A new player's main screen on a server with the notice up and two events: gold, the notice
    // opened by the device, an icon per event (Starbucks opens its page).
    [Fact]
    public void MainScreenShowsGoldNoticeAndEventIcons()
    {
        string output = Play.RunWithServer(json => json.Replace("\"events\": \"0\"", "\"events\": \"0,1\""), Play.Script(Login,
            "show Top", "send Popups ClosePopUP", "send StarbucksEvent(Clone) Click", "show GoldBoxEvent(Clone)"));
        Assert.Contains("GoldLabel: 5000", Play.Shows(output)[0]);
        Assert.Contains("[phone] CallNotificationView", output);
        Assert.Contains("[phone] CallStarbucksEventMove", output);
        Assert.DoesNotContain("[host] no active object", output);
    }

    // The character cards: the info panel and right button follow LeftMove/RightMove, which stop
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

    // SelectCurrCharacter changes the character on the server: a later login starts with it; a change
    // the server refuses shows the failure and leaves the menu unlocked.
    [Fact]
    public void ChangedCharacterIsKeptForTheNextLogin()
    {
        string id = "GAME_USER_ID=menu_change";
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu ChacterSelect", "send CharacterView RightMove",
            "send ShopMgr BuyCurrCharacter", "send Confirm Ok", "wait 2", "send Popups ClosePopUP",
            "send CharacterView LeftMove", "send CharacterView SelectCurrCharacter", "wait 2", "show Top",
            "send CharacterView RightMove", "show CharacterButtons", "send CharacterView SelectCurrCharacter", "wait 2",
            "show CharacterButtons", "send CharacterView RightMove", "send CharacterView SelectCurrCharacter", "wait 2",
            "show Popups", "show Lock"), id);
        List<string> shows = Play.Shows(output);
        Assert.EndsWith(": 0\n", shows[0]);
        Assert.Equal("Text: 선택\n", shows[1]);
        Assert.Equal("Text: 사용중\n", shows[2]);
        // The server refuses a character not owned: the failure shows and the menu's lock comes off.
        Assert.Equal("Text: 캐릭터 변경에 실패 했습니다.\n", shows[3]);
        Assert.Contains("> show Lock\n[host] no active object Lock", output.Replace("\r", ""));

        shows = Play.Shows(Play.Run(Play.Script(Login, "show Top", "send UI_Menu ChacterSelect", "wait 1", "show CharacterInfo"), id));
        Assert.EndsWith(": 1\n", shows[0]);
        Assert.Contains("Name: Bolt", shows[1]);
    }

    // Buying asks first, takes the gold on the server and marks the character owned; too little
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
        Assert.Equal("0,1", Play.Db("GetCharacter?id=menu_buy"));
        Assert.Equal("menu_buy,2000,1,0", Play.Db("SelectPlayer?id=menu_buy"));

        // A character without its art (Bolt's) is left out of the cards: the next card is the one after
        // it, and buying it changes to that character.
        string root = Path.Combine(Path.GetTempPath(), "game-test-root-" + System.Environment.ProcessId);
        foreach (string file in Directory.GetFiles(Path.Combine(Play.Root, "Assets"), "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(root, Path.GetRelativePath(Play.Root, file));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(file, to, true);
        }
        File.Delete(Path.Combine(root, "Assets", "Resources", "character", "chr1", "main.png"));
        Play.Run(Login, "GAME_USER_ID=menu_noart");
        Play.Db("updateMoney?id=menu_noart&gold=5000");
        shows = Play.Shows(Play.Run(Play.Script(Login, Clear, "send UI_Menu ChacterSelect", "send CharacterView RightMove", "wait 1",
            "show CharacterInfo", "send ShopMgr BuyCurrCharacter", "wait 1", "send Confirm Ok", "wait 2", "show Popups"),
            "GAME_USER_ID=menu_noart", "GAME_ROOT=" + root));
        Assert.Contains("Name: Rocky\nPrice: 8000", shows[0]);
        Assert.Equal("Text: 구매가 완료 되었습니다.\n", shows[1]);
        Assert.Equal("0,2", Play.Db("GetCharacter?id=menu_noart"));
        Assert.StartsWith("menu_noart,2000,2,", Play.Db("SelectPlayer?id=menu_noart"));
    }

    // The user info pop-up: the signed-in name, the server's total rank, play time in h/m/s; and its
    // language list, filled from the localization data.
    [Fact]
    public void UserInfoShowsNameRankAndPlayTime()
    {
        Play.Db("InsertPlayer?id=menu_info&name=x");
        Play.Db("UpdatePlayTime?id=menu_info&time=3725");
        string output = Play.Run(Play.Script(Login, "send UI_Menu ViewUserInfo", "wait 1", "show Popups"),
            "GAME_USER_ID=menu_info", "GAME_USER_NAME=Info Tester");
        string rank = Play.Db("CheckOverallRanking?id=menu_info");
        Assert.Equal("Name: Info Tester\nRank: " + rank + "\nPlayTime: 1시 2분 5초\nLanguageLabel: Korean\n", Play.Shows(output)[0]);
    }

    // The first KakaoTalk share opens the link and, back in the app, gives 1000 gold with the
    // present pop-up; a later share only opens the link.
    [Fact]
    public void FirstShareRewardsOnceLaterSharesOnlyOpenTheLink()
    {
        string output = Play.Run(Play.Script(Login, Clear, "send UI_Menu KakaoTalk", "wait 1", "focus", "wait 1",
            "show Top", "show Popups", "send Popups ClosePopUP", "wait 1",
            "send UI_Menu KakaoTalk", "wait 1", "focus", "wait 1", "show Top", "show Popups"), "GAME_USER_ID=menu_share");
        List<string> shows = Play.Shows(output);
        Assert.Equal(2, Play.Count(output, "[phone] sendKakaoTalkLink"));
        Assert.Contains("GoldLabel: 6000", shows[0]);
        Assert.Equal("Title: 카카오톡 친구초대 포상금\nGold1000: 1000 Gold\n", shows[1]);
        Assert.Contains("GoldLabel: 6000", shows[2]);
        Assert.Equal("", shows[3]);
        Assert.Equal("menu_share,6000,0,0", Play.Db("SelectPlayer?id=menu_share"));
        Assert.Equal("1", Play.Db("SelectKakaoLink?id=menu_share"));
    }

    // Share state 2: a share whose app never came back owes the reward; the next login pays it once.
    [Fact]
    public void ShareRewardOwedIsPaidAtTheNextLogin()
    {
        string id = "GAME_USER_ID=menu_owed";
        Play.Run(Play.Script(Login, Clear, "send UI_Menu KakaoTalk", "wait 1"), id);
        Assert.Equal("2", Play.Db("SelectKakaoLink?id=menu_owed"));
        List<string> shows = Play.Shows(Play.Run(Play.Script(Login, "show Top", "show Popups"), id));
        Assert.Contains("GoldLabel: 6000", shows[0]);
        Assert.Contains("Title: 카카오톡 친구초대 포상금", shows[1]);
        Assert.Equal("1", Play.Db("SelectKakaoLink?id=menu_owed"));
        Assert.Contains("GoldLabel: 6000", Play.Shows(Play.Run(Play.Script(Login, "show Top"), id))[0]);
    }

    // The gold box: the box animation runs (back is locked meanwhile), then the prize's gold and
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

    // A launch from a push gives 500 gold and its present pop-up; the notice and web links are
    // opened by the device.
    [Fact]
    public void PushRewardAndLinksOpenedByTheDevice()
    {
        Play.Db("InsertPlayer?id=menu_push&name=x");
        string output = Play.Run(Play.Script(Login, "show Top", "show Popups", "send Popups ClosePopUP",
            "send NoticeMgr OpenNotice", "send UI_Menu RenreviaWeb"), "GAME_USER_ID=menu_push", "GAME_PUSH=1");
        List<string> shows = Play.Shows(output);
        Assert.Contains("GoldLabel: 500\n", shows[0]);
        Assert.Equal("Title: 푸쉬 알람 포상금\nGold500: 500 Gold\n", shows[1]);
        Assert.Contains("[phone] CallNotificationView", output);
        Assert.Contains("[phone] CallRenreviaMove", output);
    }

    // Back closes the open pop-up, else asks to quit; AdsView shows the loaded interstitial and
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

    // With no ad loaded, quitting and AdsView wait for it, and back is locked while they wait.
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

    // The payment pop-up offers no-ads; a purchase goes to the billing host, which answers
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
        Assert.Equal("menu_unpaid,5000,0,0", Play.Db("SelectPlayer?id=menu_unpaid"));
    }

    // The achievements and leaderboard buttons open the sign-in service's screens.
    [Fact]
    public void AchievementsAndLeaderboardOpen()
    {
        string output = Play.Run(Play.Script(Login, "send MenuMgr ShowAchievementsUI", "send MenuMgr ShowLeaderboardUI"));
        Assert.Contains("[social] achievements UI", output);
        Assert.Contains("[social] leaderboard UI", output);
    }

    // Unity Ads (unsupported off a phone) keeps waiting, ButtonTest logs, MenuDebug shows the user.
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

// The menu inside this process: a paid answer from the billing host, the user comment with its newlines,
// the sound sliders' live volume.
[Collection("game")]
public class MenuInGameTests
{
    static void Menu()
    {
        InGame.Do("send Popups ClosePopUP", "send MenuTuto(Clone) DestoryThis", "send UI_Menu MainUI", "wait 1");
    }

    // A paid answer credits the gold (here and on the server); paid no-ads sets bNoAds, swaps the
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
        Assert.Equal(UserInfo.Gold.ToString(), Play.Db("SelectPlayer?id=" + UserInfo.socialD).Split(',')[1]);
        try
        {
            Billing.PayForTest("no_ads", "order-2");
            log = InGame.Do("wait 1", "send UI_Menu PaymentPopup", "wait 1", "show Popups");
            Assert.True(UserInfo.bNoAds);
            Assert.Equal("1", Play.Db("CheckAds?id=" + UserInfo.socialD));
            Assert.Equal("purchase04", GameObject.Find("AdButton").GetComponent<UISprite>().spriteName);
            Assert.False(GameObject.Find("no_ads").GetComponent<BoxCollider>().enabled);
            Assert.DoesNotContain("NoAdsPrice", log);
        }
        finally
        {
            UserInfo.bNoAds = false;
            Play.Db("UpdateAds?id=" + UserInfo.socialD + "&value=0");
            InGame.Do("send Popups ClosePopUP", "wait 1");
        }
    }

    // The user comment (NoLine: '%' used to become '\0'; a host line cannot hold a newline): typing drops newlines
    // and '%'; done, the comment goes to the server with '%' for spaces (DBManager escapes the '&') and comes
    // back on the next login.
    [Fact]
    public void UserCommentDropsNewlinesAndPercentAndComesBackNextLogin()
    {
        Menu();
        UIInput input = GameObject.Find("CommentInput").GetComponent<UIInput>();
        input.value = "hi%\n there&\n100";
        Assert.Equal("hi there&100", input.value);
        Assert.Contains("[show] CommentLabel: hi there&100", InGame.Do("show UserComment", "send CommentInput OnUpdate", "wait 2"));
        Assert.Equal("hi%there&100", Play.Db("SelectTalk?id=" + UserInfo.socialD));
        string next = Play.Run(Play.Script("wait 11", "show UserComment"), "GAME_USER_ID=" + UserInfo.socialD);
        Assert.Equal("CommentLabel: hi there&100\n", Play.Shows(next)[0]);
        input.value = "";
    }

    // A slider sets the volume at once, while the pop-up is still open; closing it saves both to the
    // PlayerPrefs file.
    [Fact]
    public void SoundSlidersApplyAtOnceAndPersistInPlayerPrefs()
    {
        Menu();
        string bgm = SoundManager.m_bgm.ToString(CultureInfo.InvariantCulture), sfx = SoundManager.m_sfx.ToString(CultureInfo.InvariantCulture);
        try
        {
            InGame.Do("send UI_Menu ViewUserInfo", "wait 1", "send BgmSlider ValueUpdate 0.5", "send SfxSlider ValueUpdate 0.25");
            Assert.Equal(0.5f, ((AudioSource[])Field(BgmManager.Instance, "m_bgmSource"))[0].volume, 3);
            InGame.Do("send Popups ClosePopUP", "wait 1");
            string[] lines = File.ReadAllLines(Settings.PrefsPath);
            Assert.Contains("f\tinfo_bgm\t0.5", lines);
            Assert.Contains("f\tinfo_sfx\t0.25", lines);
        }
        finally
        {
            InGame.Do("send UI_Menu ViewUserInfo", "wait 1", "send BgmSlider ValueUpdate " + bgm, "send SfxSlider ValueUpdate " + sfx,
                "send Popups ClosePopUP", "wait 1");
        }
    }
}
