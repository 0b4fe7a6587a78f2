using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Host;
using Xunit;
using static InGame;

// Starting a run and the climb through the host: each from the start, as a player types it.
public class BlockTests
{
    // Signed in by itself, the first-login pop-ups closed, the shop open.
    const string Ready = "wait 11\nsend Popups ClosePopUP\nsend MenuTuto(Clone) DestoryThis\nsend MenuMgr StartReady\nwait 1";
    const string Load = "send StartReady GoGo\nwait 3\nsend Toon(Clone) Ok\nwait 2\nsend PlayTuto(Clone) DestoryThis\nwait 3";

    // The shop's prices; a pick shows its line or is refused (gold, recovery on a life-0 character,
    // the 100-step boost on a character with that skill); a second touch releases it (its gold free again);
    // GoGo pays on the server.
    [Fact]
    public void ShopRefusesGoldLifeAndSkillClashesAndGoPaysOnTheServer()
    {
        string id = "block_shop_" + Guid.NewGuid().ToString("N");
        // Owns Bolt (skill: the 100-step boost) and Rocky (life 0, in use), with 1500 gold.
        foreach (string q in new[] { "InsertPlayer?name=Shopper", "updateMoney?gold=1500", "UpdateBuyCharacter?character=1&gold=0",
            "UpdateBuyCharacter?character=2&gold=0", "updateCharacterChange?character=2" })
        {
            Play.Db(q + "&id=" + id);
        }
        string output = Play.Run(Play.Script("wait 11", "send MenuMgr StartReady", "wait 1", "show StartReady",
            "send ItemView(Clone)[1] Click", "show Comment", "send ItemView(Clone)[5] Click", "show Comment",
            "send ItemView(Clone)[4] Click", "show Comment", "send ItemView(Clone)[5] Click", "show Comment",
            "send ItemView(Clone)[4] Click", "show Comment", "send Popups ClosePopUP", "send UI_Menu ChacterSelect", "send CharacterView LeftMove",
            "send CharacterView SelectCurrCharacter", "wait 2", "send UI_Menu MainUI", "send MenuMgr StartReady", "wait 1",
            "send ItemView(Clone)[5] Click", "show Comment", "send ItemView(Clone)[4] Click", "show Comment",
            "send StartReady GoGo", "wait 3"), "GAME_USER_ID=" + id);
        List<string> shows = Play.Shows(output);
        Assert.Equal("Price: 300G\nPrice: 500G\nPrice: 400G\nPrice: 500G\nPrice: 600G\nPrice: 1000G\n"
            + "Comment: 구매하신 아이템은 현재 게임에서만 적용됩니다\n", shows[0]);
        Assert.Equal(new[] { "체력'1'의 캐릭터는 사용할수 없습니다", "100단계까지 한번에 이동합니다", "소지금이 부족합니다",
            "구매하신 아이템은 현재 게임에서만 적용됩니다", "획득 골드가 2배가 됩니다", "캐릭터의 스킬이 존재합니다", "획득 골드가 2배가 됩니다" },
            shows.Skip(1).Select(s => s.Replace("Comment: ", "").TrimEnd('\n')));
        Assert.Contains("[scene] 20_Load", output);
        Assert.Equal(id + ",900,1,0", Play.Db("SelectPlayer?id=" + id));
    }

    // The first play shows the comic, then the tutorial, and 20_Play loads when that closes; it is
    // recorded, so later plays (same session, new login) load 20_Play at once.
    [Fact]
    public void FirstPlayShowsComicAndTutorialThenLaterPlaysLoadAtOnce()
    {
        string id = "block_load_" + Guid.NewGuid().ToString("N");
        string again = "send StartReady GoGo\nwait 3\nsend Toon(Clone) Ok\nshow TestDebug";
        string output = Play.Run(Play.Script(Ready, "send StartReady GoGo", "wait 3", "send Toon(Clone) Ok", "wait 3",
            "send PlayTuto(Clone) DestoryThis", "wait 3", "show TestDebug", "back", "send PopupGameExit ClickMainMenu", "wait 8",
            "send MenuMgr StartReady", "wait 1", again), "GAME_USER_ID=" + id);
        int tuto = output.IndexOf("> send PlayTuto(Clone) DestoryThis");
        Assert.True(output.IndexOf("[scene] 20_Load") < tuto && tuto < output.IndexOf("[scene] 20_Play"));
        Assert.DoesNotContain("[host] no active object PlayTuto(Clone)", output);
        Assert.Equal(1, Play.Count(output, "[host] no active object Toon(Clone)"));
        Assert.Equal(new[] { "Debug: PLAY : NOMAL\n", "Debug: PLAY : NOMAL\n" }, Play.Shows(output));
        Assert.Equal("1", Play.Db("SelectFirstPlay?id=" + id));

        output = Play.Run(Play.Script(Ready, again), "GAME_USER_ID=" + id);
        Assert.Contains("[host] no active object Toon(Clone)", output);
        Assert.Equal("Debug: PLAY : NOMAL\n", Play.Shows(output)[0]);
    }

    // Taps climb the blocks step by step; ten steps show the level banner.
    [Fact]
    public void TapsClimbStepByStepToTheNextLevel()
    {
        Assert.Contains("Level: 2\n", Play.Shows(Play.Run(Play.Script(Ready, Load, Play.Taps(80, 0.3f, "show LevelUpView", null)))));
    }

    // The next rank and the steps to it; a rival's marker where it stopped, once near; two ranks on one
    // step pass together; the start item's boost to step 100 passes several ranks at once.
    [Fact]
    public void RankMarkersAndDistanceToTheNextRankFollowTheClimb()
    {
        // On a server of its own (rivals at 10, 10, 60, 90, 150 steps): the ranks don't depend on other tests' scores.
        string output = Play.RunWithServer(json => json.Replace("\"score\": 30", "\"score\": 10"), Play.Script(Ready, "send ItemView(Clone)[5] Click", Load,
            "show RankDistance", "show RankMarkers", Play.Taps(80, 0.3f, null, "show RankDistance\nshow RankMarkers"),
            "send StartItems/ItemButton(Clone) Click", "wait 30", "show RankDistance"));
        List<string> shows = Play.Shows(output);
        Assert.Equal("Rank: 5\nDistance: 10\n", shows[0]);
        Assert.Equal("", shows[1]);
        Assert.Contains("Name: Rival4\nName: Rival5\n", shows);
        Assert.Contains(shows, s => s.StartsWith("Rank: 3\nDistance: "));
        Assert.DoesNotContain(shows, s => s.Contains("Distance: -"));
        Assert.Equal("Rank: 1\nDistance: 50\n", shows.Last());
    }
}

// Blocks and foes in this process (long climbs, a look inside): passes, hits and pick-ups are the player's own
// trigger and collision calls on the scene's colliders, as the physics makes them.
[Collection("game")]
public class BlockInGameTests : IDisposable
{
    // Each test leaves the game at the menu.
    public void Dispose() => InGame.ToMenu();

    static PlayerManager Player => PlayerManager.Instance;

    // A solid body meets the player.
    static void Collide(Collider2D collider)
    {
        Player.OnCollisionEnter2D((Collision2D)Activator.CreateInstance(typeof(Collision2D),
            BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { collider }, null));
    }

    static Collider2D On(Component root, string layer) =>
        root.GetComponentsInChildren<Collider2D>(true).FirstOrDefault(c => c.gameObject.layer == LayerMask.NameToLayer(layer));

    static List<T> Under<T>(string name) => GameObject.Find(name).GetComponentsInChildren<T>().ToList();

    static List<LevelBlock> Blocks() => Under<LevelBlock>("ObstacleManager").OrderBy(b => b.Height).ToList();

    static List<WorldGold> Coins() => Under<WorldGold>("WorldItemMgr");

    static List<WorldItemObj> Drops() => Under<WorldItemObj>("WorldItemMgr");

    // Enters the lowest blocks not yet entered until one brings 5-6 coins up, each 0.7 above the one before
    // from the block's height.
    static List<WorldGold> Rise()
    {
        List<WorldGold> coins = new List<WorldGold>();
        foreach (LevelBlock block in Blocks().Skip(1).Where(b => On(b, "EnterObs") != null).Take(4))
        {
            List<WorldGold> before = Coins();
            Touch(On(block, "EnterObs"));
            Wait(1.5f);
            coins = Coins().Except(before).OrderBy(c => c.transform.position.y).ToList();
            if (coins.Count > 0)
            {
                Assert.All(coins, c => Assert.Equal(block.Height + 0.7f * coins.IndexOf(c), c.transform.position.y, 3));
                break;
            }
        }
        Assert.InRange(coins.Count, 5, 6);
        return coins;
    }

    static List<WeatherElemet> Effects() => Under<WeatherElemet>("WeatherPivot");

    // The lowest enemy, climbing on until one has come.
    static EnemyEle LowestEnemy()
    {
        for (int i = 0; i < 50 && Under<EnemyEle>("EnemyManager").Count == 0; i++)
        {
            Pass(1);
        }
        return Under<EnemyEle>("EnemyManager").OrderBy(e => e.transform.position.y).First();
    }

    static float[] Physics()
    {
        Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
        return new[] { body.mass, body.drag, body.gravityScale };
    }

    // Hit from below until it dies.
    static void Kill(EnemyEle enemy)
    {
        for (int i = 0; i < 20 && enemy != null; i++)
        {
            Touch(enemy);
            Wait(0.2f);
        }
        Assert.True(enemy == null);
    }

    // Five blocks of the first two kinds, 6.5 apart, moving, each with its sound and a decoration; a
    // pass adds one; a level is ten blocks; the gap shrinks to 4 and the kinds grow over ten levels; level 11
    // starts wide again with the first kinds, faster. The banner shows every ten steps.
    [Fact]
    public void BlocksComeInLevelsOfTenCloserAndFaster()
    {
        InGame.ToPlay();
        GameLevelManager levels = GameObject.Find("ObstacleManager").GetComponent<GameLevelManager>();
        List<LevelBlock> blocks = Blocks();
        Assert.Equal(new[] { 6.5f, 13f, 19.5f, 26f, 32.5f }, blocks.Select(b => b.Height));
        Assert.All(blocks, b => Assert.Matches("^ForestLevel0[01]", b.name));
        Assert.All(blocks, b => Assert.Same(SfxManager.Instance.m_obstacleClips[b.name[12] - '0'], b.GetComponent<AudioSource>().clip));
        Assert.Equal(blocks.Select(b => b.Height), Under<DecoElement>("DecoManager").Select(d => d.transform.position.y).OrderBy(y => y));
        float[] x = blocks.Select(b => b.m_modelTrs[0].localPosition.x).ToArray();
        Wait(0.5f);
        Assert.All(blocks, b => Assert.NotEqual(x[blocks.IndexOf(b)], b.m_modelTrs[0].localPosition.x));

        Pass(5);
        Assert.Equal(2, levels.CurrLevel);
        Pass(5);
        blocks = Blocks();
        Assert.Equal(Mathf.Lerp(6.5f, 4f, 1f / 9f), blocks[9].Height - blocks[8].Height, 3);
        Assert.Contains("[show] Level: 2", InGame.Do("show LevelUpView"));

        Pass(85);
        Assert.Equal(11, levels.CurrLevel);
        blocks = Blocks();
        Assert.All(blocks.Skip(1), b => Assert.Equal(4f, b.Height - blocks[blocks.IndexOf(b) - 1].Height, 3));
        Assert.Contains(blocks, b => string.CompareOrdinal(b.name, "ForestLevel02") >= 0);
        Assert.Equal(Mathf.Lerp(LevelBlock.MinSpeed, LevelBlock.MaxSpeed, Mathf.Log(2, 100)), LevelBlock.MoveSpeed, 3);
        float boss = ((BossControl)UnityEngine.Object.FindObjectOfType(typeof(BossControl))).transform.position.y;
        Pass(1);
        Assert.Equal(boss + 6.5f, Blocks().Last().Height, 3);
        Assert.Matches("^ForestLevel0[01]", Blocks().Last().name);
    }

    // ForestObstacleModel.Stop: a hit stops the block that hit; the others move on.
    [Fact]
    public void HitStopsTheBlockThatHit()
    {
        InGame.ToPlay();
        Transform hit = Blocks()[0].m_modelTrs[0], other = Blocks()[1].m_modelTrs[0];
        int life = PlayInfo.UserLife;
        Touch(hit);
        Assert.Equal(life - 1, PlayInfo.UserLife);
        float hitX = hit.localPosition.x, otherX = other.localPosition.x;
        Wait(0.5f);
        Assert.Equal(hitX, hit.localPosition.x);
        Assert.NotEqual(otherX, other.localPosition.x);
    }

    // Enemies come by level; a hit takes the player's power off their life (gauge); at zero they die
    // and drop gold or an item; in a boost one touch kills and drops gold.
    [Fact]
    public void EnemiesComeByLevelTakeHitsAndDieToABoost()
    {
        InGame.ToPlay();
        GameLevelManager levels = GameObject.Find("ObstacleManager").GetComponent<GameLevelManager>();
        HashSet<EnemyEle> seen = new HashSet<EnemyEle>(Under<EnemyEle>("EnemyManager"));
        Assert.All(seen, e => Assert.Equal(0, e.ID));
        for (int i = 0; i < 40; i++)
        {
            int now = levels.CurrLevel;
            Pass(1);
            Assert.All(Under<EnemyEle>("EnemyManager").Where(e => seen.Add(e)), e => Assert.True(TableData.m_enemyTable[e.ID].m_comeInLevel <= now));
        }
        Assert.Contains(seen, e => e.ID > 0);

        EnemyEle enemy = LowestEnemy();
        float life = TableData.m_enemyTable[enemy.ID].m_life;
        Touch(enemy);
        Wait(0.2f);
        Assert.Equal(life - PlayInfo.Power, enemy.Hp);
        Assert.Equal((life - PlayInfo.Power) / life, UIEnemyGage.Instance.GetComponentInChildren<UISlider>().value, 3);
        int drops = Coins().Count + Drops().Count;
        Kill(enemy);
        Assert.False(UIEnemyGage.Instance.gameObject.activeSelf);
        Assert.True(Coins().Count + Drops().Count > drops);

        enemy = LowestEnemy();
        int coins = Coins().Count, level = TableData.m_enemyTable[enemy.ID].m_comeInLevel;
        Player.ItemBoost(1000);
        Touch(enemy);
        Wait(0.1f);
        Assert.True(enemy == null);
        Assert.InRange(Coins().Count - coins, level, level + 1);
    }

    // The 100th block is a boss, 8 above the last; entering shows its gauge; a hit takes power + boost/2
    // and drops an item and ten coins; in a boost power + 3 x level x boost, ending the boost; its attack
    // costs a life; at zero its body goes and it drops coins worth its table life and three items.
    [Fact]
    public void BossAtStepHundredTakesHitsDropsAndAttacks()
    {
        InGame.ToPlay();
        Pass(94);
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(BossControl)));
        Pass(1);
        BossControl boss = (BossControl)UnityEngine.Object.FindObjectOfType(typeof(BossControl));
        Assert.Equal(Blocks().Last().Height + 8f, boss.transform.position.y, 3);
        Touch(On(boss, "bossEnter"));
        Wait(0.2f);
        UISlider gage = UIBossGage.Instance.GetComponentInChildren<UISlider>();
        Assert.Equal(1f, gage.value);
        float hp = TableData.m_bossTable[0].m_hp;
        Collider2D body = On(boss, "bossHit");
        int coins = Coins().Count, items = Drops().Count;
        Collide(body);
        Wait(0.2f);
        hp -= PlayInfo.Power + PlayInfo.Boost / 2;
        Assert.Equal(hp / TableData.m_bossTable[0].m_hp, gage.value, 3);
        Assert.Equal(coins + 10, Coins().Count);
        Assert.Equal(items + 1, Drops().Count);

        int level = PlayerBoostMgr.Instance.CurrLevel;
        Assert.True(level > 0);
        Player.ItemBoost(1000);
        Collide(body);
        Wait(0.2f);
        hp -= PlayInfo.Power + level * 3 * PlayInfo.Boost;
        Assert.Equal(hp / TableData.m_bossTable[0].m_hp, gage.value, 3);
        Assert.Equal(PLAYER_STATE.IMMOTAL, Player.State);

        GameObject attack = On(boss, "bossAttack").gameObject;
        for (int i = 0; i < 50 && !(attack.activeSelf && Player.State == PLAYER_STATE.NOMAL); i++)
        {
            Wait(0.1f);
        }
        int life = PlayInfo.UserLife;
        Touch(attack.transform);
        Assert.Equal(life - 1, PlayInfo.UserLife);

        List<WorldGold> before = null;
        for (int i = 0; i < 20 && gage.gameObject.activeInHierarchy; i++)
        {
            before = Coins();
            items = Drops().Count;
            Wait(0.2f);
            Collide(body);
        }
        Wait(0.1f);
        Assert.False(gage.gameObject.activeInHierarchy);
        Assert.False(body.enabled);
        Assert.Equal(items + 3, Drops().Count);
        int money = PlayInfo.PlayMoney;
        foreach (WorldGold coin in Coins().Except(before))
        {
            Touch(coin);
        }
        Assert.Equal(money + TableData.m_bossTable[0].m_hp, PlayInfo.PlayMoney);
    }

    // The swamp holds the player (heavy, no gravity) and fades it with its gauge, with a line; leaving
    // restores the body; staying until the gauge runs out costs a life.
    [Fact]
    public void SwampHoldsAndFadesUntilLeftOrItsGaugeRunsOut()
    {
        InGame.ToPlay();
        for (int i = 0; i < 300 && !Blocks().Any(b => b is ForestLevel08); i++)
        {
            Pass(1);
        }
        // until any weather is over, so leaving the swamp gives the default body
        for (int i = 0; i < 20 && (i == 0 || Effects().Count > 0); i++)
        {
            Wait(1f);
        }
        Collider2D mud = Blocks().First(b => b is ForestLevel08).GetComponentsInChildren<Collider2D>().First(c => c.gameObject.tag == "swamp");
        Material look = Player.GetComponentInChildren<Renderer>().material;
        float[] normal = Physics();
        Touch(mud);
        Assert.Equal(PLAYER_STATE.SWAMP, Player.State);
        Assert.Equal(new[] { 40f, 2f, 0f }, Physics());
        Assert.Contains(Line(), Comments(COMMENT_STATE.WEATHER));
        Wait(2f);
        Assert.InRange(look.GetTextureOffset("_BlendTex").y, 0.2f, 0.35f);
        Player.gameObject.SendMessage("OnTriggerExit2D", mud);
        Assert.Equal(PLAYER_STATE.NOMAL, Player.State);
        Assert.Equal(normal, Physics());
        Assert.Equal(0.5f, look.GetTextureOffset("_BlendTex").y);

        int life = PlayInfo.UserLife;
        Wait(0.5f);
        Touch(mud);
        Wait(8f);
        Assert.Equal(life, PlayInfo.UserLife);
        Wait(3f);
        Assert.Equal(life - 1, PlayInfo.UserLife);
    }

    // Every 20 steps a weather may come: effect, sound, the player's body for it, a line; it ends by
    // itself. Each weather plays its own clip.
    [Fact]
    public void WeatherComesEveryTwentyStepsWithItsSoundAndBodyAndEndsByItself()
    {
        InGame.ToPlay();
        float[] normal = Physics();
        while (WeatherManager.Instance.weather == WEATHER.NONE && PlayInfo.PassStep < 200)
        {
            Pass(1);
        }
        WEATHER weather = WeatherManager.Instance.weather;
        Assert.Equal(0, PlayInfo.PassStep % 20);
        WeatherElemet effect = Effects().Single();
        Assert.Equal(PrefabsPlay.Weathers[(int)weather].name + "(Clone)", effect.name);
        Assert.True(effect.GetComponent<AudioSource>().isPlaying);
        Dictionary<WEATHER, float[]> bodies = new Dictionary<WEATHER, float[]>
        {
            { WEATHER.WIND, new[] { 1.3f, 0.1f, 1f } }, { WEATHER.RAIN, new[] { 1.5f, 2f, 0.5f } },
            { WEATHER.SNOW, new[] { 1f, 0.1f, 0.8f } }, { WEATHER.FOG, normal },
        };
        Assert.Equal(bodies[weather], Physics());
        Assert.Contains(Line(), Comments(COMMENT_STATE.WEATHER));
        Pass(1);
        Assert.Equal(weather, WeatherManager.Instance.weather);
        Wait(15f);
        Assert.Equal(WEATHER.NONE, WeatherManager.Instance.weather);
        Assert.Equal(normal, Physics());
        Wait(2.5f);
        Assert.Empty(Effects());

        foreach (WEATHER each in bodies.Keys)
        {
            WeatherManager.Instance.InstantiateWeather(each);
            Wait(0.1f);
            Assert.Same(SfxManager.Instance.m_sfxClips[(SFX)Enum.Parse(typeof(SFX), "WEATHER_" + each)],
                Effects().Single().GetComponent<AudioSource>().clip);
        }
        WeatherManager.Instance.Relese();
    }

    // Entering a block may bring 5-6 coins up from its height; each adds to the run's gold; a dropped
    // item taken starts its buff with its line (recovery: a life).
    [Fact]
    public void CoinsOnEnteringABlockPayAndItemsTakenStartTheirBuffs()
    {
        InGame.ToPlay();
        Touch(Blocks()[0].m_modelTrs[0]);
        InGame.Do("tap", "wait 2");
        List<WorldGold> coins = Rise();
        int money = PlayInfo.PlayMoney;
        coins.ForEach(Touch);
        Assert.Equal(money + coins.Count, PlayInfo.PlayMoney);
        // Coins back in the pool after their flight, then coins still flying at a restart, come up again
        // from the next block's height.
        Wait(1.5f);
        Rise().ForEach(Touch);
        InGame.Do("back", "wait 0.5", "send PopupGameExit ClickRestart", "wait 0.5");
        Rise();

        WorldItemObj item = null;
        for (int i = 0; i < 15 && item == null; i++)
        {
            List<WorldItemObj> before = Drops();
            Kill(LowestEnemy());
            item = Drops().Except(before).FirstOrDefault();
        }
        int life = PlayInfo.UserLife;
        Touch(item);
        List<string> lines = Comments(COMMENT_STATE.WEATHER);
        Assert.Equal(lines[lines.Count - 7 + item.myType], Line());
        if (item.myType == (int)ITEM_STATE.RECOVERY)
            Assert.Equal(life + 1, PlayInfo.UserLife);
        else
            Assert.True(Player.ItemBuff.m_buff[item.myType].IsActive);
    }

    // The picks as buttons (100-step boost on the start bar, others on the use bar); a use item starts
    // its buff (a shield takes a hit for a life); the start item launches the boost, during which none works.
    [Fact]
    public void RunItemButtonsStartBuffsAndTheItemBoost()
    {
        InGame.ToPlay(0, 3, 4, 5);
        Assert.Equal(new[] { 5 }, Under<ItemButton>("StartItems").Select(b => b.ItemIdx));
        Assert.Equal(new[] { 0, 3, 4 }, Under<ItemButton>("UseItems").Select(b => b.ItemIdx));
        InGame.Do("send UseItems/ItemButton(Clone) Click", "wait 0.1", "send UseItems/ItemButton(Clone) Click", "wait 0.1");
        Assert.True(Player.ItemBuff.m_buff[(int)ITEM_STATE.MAGNET].IsActive);
        Assert.True(Player.IsShield);
        Assert.Equal(new[] { 4 }, Under<ItemButton>("UseItems").Select(b => b.ItemIdx));
        int life = PlayInfo.UserLife;
        Touch(Blocks()[0].m_modelTrs[0]);
        Assert.Equal(life, PlayInfo.UserLife);
        Assert.False(Player.IsShield);

        InGame.Do("wait 1", "send StartItems/ItemButton(Clone) Click", "wait 0.1", "send UseItems/ItemButton(Clone) Click", "wait 0.1");
        Assert.Equal(PLAYER_STATE.BOOST, Player.State);
        Assert.True(Player.IsItemBoost && PlayInfo.m_usingItemSkipBoost);
        Assert.Empty(Under<ItemButton>("StartItems"));
        Assert.Single(Under<ItemButton>("UseItems"));
        Assert.Equal(1, PlayInfo.MoneyMultiply);
    }

    // A refused item and a skill with a use left stay on the use bar, so a restart's new bar
    // replaces them (Rocky: the shield skill, two uses).
    [Fact]
    public void RestartReplacesTheRefusedItemAndTheSkillWithUsesLeft()
    {
        InGame.ToPlay(3);
        UserInfo.characterID = 2;
        try
        {
            InGame.Do("back", "send PopupGameExit ClickRestart", "wait 1");
            InGame.Do("send UseItems/ItemButton(Clone) Click", "wait 0.1", "send UseItems/ItemButton(Clone)[1] Click", "wait 0.1");
            Assert.True(Player.IsShield);
            Assert.Equal(2, Under<ItemButton>("UseItems").Count);
            InGame.Do("back", "send PopupGameExit ClickRestart", "wait 1");
            Assert.Equal(2, Under<ItemButton>("UseItems").Count);
        }
        finally
        {
            UserInfo.characterID = 0;
        }
    }
}
