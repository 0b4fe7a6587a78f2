using System;
using Xunit;

// Start and sign-in, played through the host from the start.
public class LoginTests
{
    const string NeedLogin = "StateLabel: 로그인이 필요 합니다.";

    // What the host printed before the first line holding marker (all of it when none).
    static string Before(string output, string marker)
    {
        int at = output.IndexOf(marker, StringComparison.Ordinal);
        return at < 0 ? output : output.Substring(0, at);
    }

    static string After(string output, string marker)
    {
        int at = output.IndexOf(marker, StringComparison.Ordinal);
        Assert.True(at >= 0, "no " + marker + " in:\n" + output);
        return output.Substring(at);
    }

    // The logo stays its view time, fades, loads 05_Login, fades out and goes away.
    [Fact]
    public void LogoFadesIntoTheLoginScene()
    {
        string output = Play.Run("wait 1\nshow Logo\nwait 1.5\nshow Logo\n");
        Assert.StartsWith("[scene] 00_Logo", output);
        string first = Before(output, "> wait 1.5");
        Assert.DoesNotContain("[scene] 05_Login", first);
        Assert.DoesNotContain("no active object Logo", first);
        Assert.Contains("[scene] 05_Login", After(output, "> wait 1.5"));
        Assert.EndsWith("[host] no active object Logo", output.TrimEnd());
    }

    // The game table (from the server) and the sound table load, and the version check
    // waiting on them goes on to sign-in. A failed fetch (no network) is logged and the login waits.
    [Fact]
    public void TablesLoadAndTheLoginGoesOn()
    {
        string output = Play.Run("wait 4\n");
        Assert.DoesNotContain("[error]", output);
        Assert.Contains("Version : 1", Before(output, "[scene] 05_Login"));
        Assert.Contains("[social] sign-in ", output);
        Assert.Contains("[scene] 10_Menu", output);

        string offline = Play.Run("wait 4\n", "GAME_NETWORK=0");
        Assert.Contains("Unable to resolve host", offline);
        Assert.DoesNotContain("[error]", offline);
        Assert.DoesNotContain("Version : ", offline);
    }

    // A newer server version opens VersionConfirm and holds the sign-in; Ok asks the phone
    // for the store, cancel goes on to sign-in and the menu.
    [Fact]
    public void NewerVersionOffersTheStoreAndCancelSignsIn()
    {
        string output = Play.RunWithServer(json => json.Replace("\"version\": \"1\"", "\"version\": \"2\""),
            "wait 3\nshow VersionConfirm\nsend VersionConfirm Ok\nwait 1\nsend VersionConfirm Disable\nwait 4\n");
        string asked = Before(output, "> send VersionConfirm Disable");
        Assert.Contains("[show] Msg: 새로운 버전이 있습니다.", asked);
        Assert.DoesNotContain("[social]", asked);
        Assert.Contains("[phone] CallMarketMove", After(output, "> send VersionConfirm Ok"));
        string cancelled = After(output, "> send VersionConfirm Disable");
        Assert.Contains("[social] sign-in ", cancelled);
        Assert.Contains("[scene] 10_Menu", cancelled);
    }

    // A new player signs in through the server chain to the menu with the tutorial and the
    // 5000-gold present; signing in again (same id) gives no present and keeps the server's gold.
    [Fact]
    public void NewPlayerGetsPresentAndTutorialOnlyOnce()
    {
        string id = "GAME_USER_ID=login" + Environment.ProcessId;
        string script = "wait 6\nshow Top\nshow Popups\nshow MenuTuto(Clone)\n";
        string first = Play.Run(script, id);
        Assert.Contains("[social] sign-in login", first);
        Assert.Contains("[scene] 10_Menu", first);
        Assert.Contains("[show] GoldLabel: 5000", first);
        Assert.Contains("[show] Title: 첫 접속 축하금", first);
        Assert.Contains("[show] Gold5000: 5000 Gold", first);
        Assert.DoesNotContain("no active object MenuTuto(Clone)", first);

        string again = Play.Run(script, id);
        Assert.Contains("[scene] 10_Menu", again);
        Assert.Contains("[show] GoldLabel: 5000", again);
        Assert.DoesNotContain("[show] Title:", again);
        Assert.Contains("no active object MenuTuto(Clone)", again);
    }

    // A refused sign-in shows the failure text, then asks to log in; a retry asks the
    // sign-in service again (the pending flag is cleared) and nothing is loaded.
    [Fact]
    public void RefusedSignInShowsFailureAndCanBeRetried()
    {
        string output = Play.Run("wait 2\nshow StateLabel\nwait 1\nshow StateLabel\nsend LogInManager StartLogin\nwait 0.1\nshow StateLabel\nwait 2\n",
            "GAME_SIGNIN_REFUSE=1");
        Assert.Contains("[show] StateLabel: 서비스 접속에 실패했습니다.", Before(output, "> wait 1"));
        Assert.Contains(NeedLogin, Before(output, "> send LogInManager StartLogin"));
        string retry = After(output, "> send LogInManager StartLogin");
        Assert.Contains("[social] sign-in refused", retry);
        Assert.Contains("[show] StateLabel: 서비스 접속에 실패했습니다.", retry);
        Assert.Equal(2, Play.Count(output, "[social] sign-in refused"));
        Assert.DoesNotContain("[scene] 10_Menu", output);
    }

    // The network drops after sign-in; the user data request fails into the ConnectError
    // alert; when the network returns the alert closes and the request runs again to the menu.
    [Fact]
    public void LostConnectionAlertsAndResumesTheLogin()
    {
        string output = Play.Run("wait 2\nnetwork off\nwait 3\nshow ConnectError(Clone)\nshow StateLabel\nnetwork on\nwait 4\nshow ConnectError(Clone)\nshow Top\n");
        string off = After(Before(output, "> network on"), "> network off");
        Assert.Contains("[show] Msg: 네트워크 연결을\\n확인하세요", off);
        Assert.Contains("[show] StateLabel: 게임정보를 불러오는 중입니다.", off);
        Assert.DoesNotContain("[scene] 10_Menu", off);
        string on = After(output, "> network on");
        Assert.Contains("[scene] 10_Menu", on);
        Assert.Contains("[host] no active object ConnectError(Clone)", on);
        Assert.Contains("[show] GoldLabel: 5000", on);
    }
}
