using System;
using System.IO;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

public class ServerTests
{
    public ServerTests()
    {
        Engine.Reset();
        Settings.ServerPort = Play.Port;
    }

    // Sends one request the way the callers do (callback set after the call) and runs frames until
    // it answers; an answer given inside the call would never reach the callback.
    static Tuple<bool, string> Ask(Action send)
    {
        Tuple<bool, string> answer = null;
        send();
        DBManager.Instance.WaitCallBackFnc = (ok, msg) => answer = Tuple.Create(ok, msg);
        for (int i = 0; i < 50 && answer == null; i++)
        {
            Engine.Frame();
        }
        Assert.NotNull(answer);
        return answer;
    }

    static string Reply(Action send)
    {
        Tuple<bool, string> answer = Ask(send);
        Assert.True(answer.Item1, answer.Item2);
        return answer.Item2;
    }

    static DBManager Db
    {
        get { return DBManager.Instance; }
    }

    // LogInManager's chain for a new player, each reply in the shape its callback parses.
    [Fact]
    public void LoginChainAnswersANewPlayer()
    {
        const string id = "login1";
        Assert.Equal(1f, float.Parse(Reply(() => Db.CheckGameVersion())));
        Assert.Equal("1", Reply(() => Db.InsertPlayer(id, "Login One")));
        Assert.Equal("0", Reply(() => Db.InsertPlayer(id, "Login One")));
        Assert.Equal("0", Reply(() => Db.SelectFirstPlay(id)));
        Reply(() => Db.UpdateSocialNameChange(id, "Login, One"));
        Assert.Equal(id + ",0,0,0", Reply(() => Db.StartCoroutine(Db.SelectPlayer(id))));
        Assert.Equal("0", Reply(() => Db.StartCoroutine(Db.GetCharacter(id))));
        Assert.Equal("0", Reply(() => Db.CheckMap()));
        Assert.Equal("0", Reply(() => Db.CheckAds(id)));
        Assert.Equal("0", Reply(() => Db.CheckPlayTime(id)));
        Assert.True(int.Parse(Reply(() => Db.CheckOverallRanking(id))) > 1);
        Assert.Equal("0", Reply(() => Db.SelectKakaoLink(id)));
        Assert.Equal("0", Reply(() => Db.SelectFaceBook(id)));
        Assert.Equal("0", Reply(() => Db.SelectHomePage(id)));
        Assert.Equal("0", Reply(() => Db.CheckEvent()));
        Reply(() => Db.UpdateNoticeToday());
        Assert.Contains(Reply(() => Db.SelectNoticeToday()), new[] { "0", "1" });
        string[] rank = Reply(() => Db.SelectTopRank()).Split(',');
        Assert.Equal(0, rank.Length % 2);
        Assert.Equal("150", rank[Array.IndexOf(rank, "Rival1") - 1]);
        Assert.Equal("", Reply(() => Db.SelectTalk(id)));
    }

    // One update of each kind, read back through the request that reports it.
    [Fact]
    public void UpdatesAreKeptPerPlayer()
    {
        const string id = "update1";
        Reply(() => Db.InsertPlayer(id, "Update One"));
        Reply(() => Db.updateMoney(id, 5000));
        Assert.Equal("0", Reply(() => Db.UpdateBuyCharacter(id, 1, -3000)));
        Assert.NotEqual("0", Reply(() => Db.UpdateBuyCharacter(id, 1, -3000)));
        Assert.NotEqual("0", Reply(() => Db.UpdateBuyCharacter(id, 2, -8000)));
        Assert.Equal("0,1", Reply(() => Db.StartCoroutine(Db.GetCharacter(id))));
        Reply(() => Db.updateCharacterChange(id, 1));
        Assert.False(Ask(() => Db.updateCharacterChange(id, 2)).Item1);
        Reply(() => Db.UpdateScore(id, 500));
        Reply(() => Db.UpdateScore(id, 20));
        Assert.Equal(id + ",2000,1,500", Reply(() => Db.StartCoroutine(Db.SelectPlayer(id))));
        Assert.Equal("1", Reply(() => Db.CheckOverallRanking(id)));
        Assert.StartsWith("500,Update One,", Reply(() => Db.SelectTopRank()));

        Reply(() => Db.UpdatePlayTime(id, 30));
        Reply(() => Db.UpdatePlayTime(id, 45));
        Assert.Equal("75", Reply(() => Db.CheckPlayTime(id)));
        Reply(() => Db.UpdateFirstPlay(id, 1));
        Assert.Equal("1", Reply(() => Db.SelectFirstPlay(id)));
        Reply(() => Db.UpdateAds(id, 1));
        Assert.Equal("1", Reply(() => Db.CheckAds(id)));
        Reply(() => Db.UpdateKakaoLink(id, 2));
        Reply(() => Db.UpdateFaceBook(id, 1));
        Reply(() => Db.UpdateHomePage(id, 2));
        Assert.Equal("2", Reply(() => Db.SelectKakaoLink(id)));
        Assert.Equal("1", Reply(() => Db.SelectFaceBook(id)));
        Assert.Equal("2", Reply(() => Db.SelectHomePage(id)));
        Reply(() => Db.UpdateTalk(id, "hi%there&100%"));
        Assert.Equal("hi%there&100%", Reply(() => Db.SelectTalk(id)));
        Reply(() => Db.InsertLog(id, "Update One", "gold_1", 10000, "order.true"));

        Assert.Equal("3", Reply(() => Db.CheckEventGoldBox(id)));
        Assert.Equal("2", Reply(() => Db.UpdateEventGoldBox(id, 1)));
        Assert.Equal("1", Reply(() => Db.UpdateEventGoldBox(id, 1)));
        Assert.Equal("0", Reply(() => Db.UpdateEventGoldBox(id, 1)));
        Assert.Equal("-1", Reply(() => Db.UpdateEventGoldBox(id, 1)));
    }

    // A request nobody answers, or one the server refuses, comes back as (false, error).
    [Fact]
    public void FailedRequestAnswersFalse()
    {
        Tuple<bool, string> answer = Ask(() => Db.StartCoroutine(Db.SelectPlayer("nobody")));
        Assert.False(answer.Item1);
        Settings.ServerPort = Play.FreePort();
        answer = Ask(() => Db.CheckGameVersion());
        Assert.False(answer.Item1);
        Assert.NotNull(answer.Item2);
    }
}
