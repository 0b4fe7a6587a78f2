// The prefabs that the scene 20_Play points at from serialized fields (level blocks with their pass, entry
// and obstacle colliders, bosses, enemies, decorations, distance lines, world gold and items, weather,
// rank markers, item buttons, score digits, the game-over present box and coins, particles), as the
// project saved them. Sizes are world units: a block is 5.6 wide and stays within +-1.2 of its root.
using UnityEngine;
using static Build;

/// <summary>
/// Builds every prefab template the play scene points at and keeps each one in a public static
/// field or array, so the scene builder can read them only after Register has run (until then they
/// stay null). Register fills six groups, and inside each group the array index follows a game
/// table: level numbers, boss, enemy and decoration IDs, the WEATHER enum. Small helpers (Box, At,
/// Tex, Sheet, Particle, Block, Monster, WeatherBase) put together colliders, positions,
/// placeholder textures, sheet animations and particle children. Clips and inner templates such as
/// the bomb explosion are made once, before the templates that take them.
/// </summary>
public static class PrefabsPlay
{
    /// <summary>
    /// Full width of every pass, entry and full-row obstacle line, so those lines reach from -2.8
    /// to +2.8 around the block's root.
    /// </summary>
    public const float BlockWidth = 5.6f;

    /// <summary>
    /// Ten slots, one per ForestLevel number 0 to 9, filled by Blocks but not in numeric order.
    /// </summary>
    public static GameObject[] LevelBlocks;
    public static GameObject[] Bosses;
    public static GameObject[] Enemies;
    public static GameObject[] Decos;
    public static GameObject DistanceLine;
    /// <summary>
    /// Slot 0 is the gold coin; slots 1 to 5 are the pick-up items, in the same order as the take
    /// array in Items.
    /// </summary>
    public static GameObject[] WorldItems;
    /// <summary>
    /// Indexed by the WEATHER value cast to int; any slot that Weather does not assign stays null.
    /// </summary>
    public static GameObject[] Weathers;
    public static GameObject RankUIPrefab;
    public static GameObject ItemButtonPrefab;
    public static GameObject ScoreDigit;
    public static GameObject BoostParticle;
    public static GameObject BossDieParticle;
    public static GameObject PresentBoxPrefab;
    public static GameObject PresentGoldPrefab;

    /// <summary>
    /// Each group only reads templates and clips it makes itself, so the order here matters only in
    /// that all groups must finish before the play scene reads these fields.
    /// </summary>
    public static void Register()
    {
        Effects();
        Blocks();
        Foes();
        Items();
        Weather();
        Ui();
    }

    // 충돌 상자: 레이어는 상자의 오브젝트에
    public static BoxCollider2D Box(GameObject obj, string layer, float w, float h, bool trigger = true)
    {
        // With a null layer the object keeps whatever layer it already has, and only the collider
        // is added.
        if (layer != null)
        {
            obj.layer = LayerMask.NameToLayer(layer);
        }
        BoxCollider2D box = Add<BoxCollider2D>(obj);
        box.size = new Vector2(w, h);
        // Defaults to a trigger; the boss body is the only caller here that passes false and gets
        // a solid collider.
        box.isTrigger = trigger;
        return box;
    }

    public static GameObject At(GameObject obj, float x, float y, float z = 0f)
    {
        // Sets the position relative to the parent, and returns the object so calls can nest, as
        // in Box(At(Obj(...)), ...).
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    // 빈 텍스처 (그림 자리)
    public static Texture2D Tex(string name)
    {
        // A 4x4 blank texture stands where the art goes; the obstacle and gold code receives it
        // only through its name.
        Texture2D tex = new Texture2D(4, 4);
        tex.name = name;
        return tex;
    }

    // 시트 애니메이션: 렌더러 + TextureSprite (가로 x 세로 칸)
    public static TextureSprite Sheet(GameObject obj, int x, int y, bool autoPlay = false)
    {
        // The Renderer is added first so the same instance can go into m_renderer; x and y are
        // frame counts across and down, so Sheet(part, 2, 2) gives four cells.
        Renderer renderer = Add<Renderer>(obj);
        TextureSprite sprite = Add<TextureSprite>(obj);
        Set(sprite, "m_spriteSizeX", x);
        Set(sprite, "m_spriteSizeY", y);
        Set(sprite, "m_autoPlay", autoPlay);
        Set(sprite, "m_renderer", renderer);
        return sprite;
    }

    public static ParticleSystem Particle(string name, Transform parent)
    {
        return Add<ParticleSystem>(name, parent);
    }

    static void Effects()
    {
        BoostParticle = Template("BoostParticle", root =>
        {
            // The array order is Trail, then Spark.
            Set(Add<ParticleEffectCtrl>(root), "m_particle", new ParticleSystem[]
            {
                Particle("Trail", root.transform),
                Particle("Spark", root.transform),
            });
        });
        BossDieParticle = Template("BossDieParticle", root => Add<ParticleSystem>(root));
    }

    #region 장애물 블록
    // 블록 뿌리: 스크립트, 소리, 통과 라인 (m_exitTrs), 진입 라인
    static T Block<T>(GameObject root, bool createEnemy = true) where T : LevelBlock
    {
        // The script goes on first so every Set below has a target; m_createEnemy defaults to
        // true, and only level 8 passes false.
        T block = Add<T>(root);
        Set(block, "m_AudioSource", Add<AudioSource>(root));
        Set(block, "m_createEnemy", createEnemy);
        // The pass line sits at the top edge (y 1.2) and the entry line at the bottom edge (y
        // -1.2), so the block's lines span 2.4 units.
        GameObject pass = At(Obj("PassLine", root), 0f, 1.2f);
        Box(pass, "Pass", BlockWidth, 0.2f);
        // m_exitTrs and m_modelTrs are public fields and are set directly; m_modelTrs starts empty
        // so a block without moving models still has an array, and callers replace it.
        block.m_exitTrs = pass.transform;
        block.m_modelTrs = new Transform[0];
        Box(At(Obj("EnterLine", root), 0f, -1.2f), "EnterObs", BlockWidth, 0.2f);
        Add<SpriteRenderer>(Obj("Ground", root));
        return block;
    }

    // 좌우로 오가는 몬스터: 장애물 상자, 모델 관리, 이동/공격 시트
    static Transform Monster(LevelBlock block, string name, float x, float y)
    {
        // The monster is placed relative to its block, and one object carries the Obstacle
        // collider, both model scripts and the sheet animation.
        GameObject monster = At(Obj(name, block.gameObject), x, y);
        Box(monster, "Obstacle", 0.7f, 0.5f);
        Set(Add<ForestObstacleModel>(monster), "m_levelBlock", block);
        ObstacleAniCtrl ani = Add<ObstacleAniCtrl>(monster);
        Set(ani, "m_sprite", Sheet(monster, 4, 1));
        // The texture order is move, then attack.
        Set(ani, "m_aniTexture", new Texture2D[] { Tex(name + "_move"), Tex(name + "_attack") });
        Set(Add<ObstacleModelMgr>(monster), "m_levelBlock", block);
        // Looks up the ObstacleModelMgr added just above to give it the same ObstacleAniCtrl.
        Set(monster.GetComponent<ObstacleModelMgr>(), "m_ani", ani);
        return monster.transform;
    }

    static void Blocks()
    {
        // Index 3 is assigned after 4; all ten slots are filled by the end of this method.
        LevelBlocks = new GameObject[10];

        // 0, 1, 2, 4: 좌우로 오가는 몬스터들
        LevelBlocks[0] = Template("ForestLevel00", root =>
        {
            LevelBlock block = Block<LevelBlock>(root);
            block.m_modelTrs = new Transform[] { Monster(block, "Monster", 1.4f, 0f) };
            Set(block, "m_moveWidth", 1.6f);
        });
        LevelBlocks[1] = Template("ForestLevel01", root =>
        {
            LevelBlock block = Block<LevelBlock>(root);
            block.m_modelTrs = new Transform[] { Monster(block, "Monster", -1.6f, 0.4f) };
            Set(block, "m_moveWidth", 1.4f);
        });
        LevelBlocks[2] = Template("ForestLevel02", root =>
        {
            LevelBlock block = Block<LevelBlock>(root);
            // The two monsters are returned in A, B order, and that order carries into m_modelTrs.
            block.m_modelTrs = new Transform[] { Monster(block, "MonsterA", 1.5f, 0.5f), Monster(block, "MonsterB", 3.9f, -0.5f) };
            Set(block, "m_moveWidth", 1.4f);
        });
        LevelBlocks[4] = Template("ForestLevel04", root =>
        {
            LevelBlock block = Block<LevelBlock>(root);
            block.m_modelTrs = new Transform[] { Monster(block, "MonsterA", -1.5f, 0.6f), Monster(block, "MonsterB", 1.5f, -0.6f) };
            Set(block, "m_moveWidth", 1.2f);
        });

        // 3: 켜지고 꺼지는 가시 (짝수 둘과 가운데 홀수 하나가 번갈아)
        LevelBlocks[3] = Template("ForestLevel03", root =>
        {
            ForestLevel03 block = Block<ForestLevel03>(root);
            ForestLevel03Model[] models = new ForestLevel03Model[3];
            for (int i = 0; i < models.Length; i++)
            {
                // x = (i - 1) * 1.4 puts the three thorns at -1.4, 0 and 1.4; each has its own 2x2
                // sheet, 1.2 by 0.6 collider and Spark particle.
                GameObject part = At(Obj("Thorn" + i, root), (i - 1) * 1.4f, 0f);
                models[i] = Add<ForestLevel03Model>(part);
                Set(models[i], "m_levelBlock", block);
                Set(models[i], "m_ani", Sheet(part, 2, 2));
                Set(models[i], "m_collider", Box(part, "Obstacle", 1.2f, 0.6f));
                Set(models[i], "m_particle", Particle("Spark", part.transform));
            }
            Set(block, "m_models", models);
        });

        // 5: 가운데 폭탄, 도화선 뒤 터진다
        GameObject explosion = Template("BombExplosion", root => Add<ParticleSystem>(root));
        // One 1.5 second clip with no events is shared by every bomb; Anim is called with false,
        // so it does not start on load.
        AnimationClip bombClip = Clip("bomb_fuse", 1.5f);
        LevelBlocks[5] = Template("ForestLevel05", root =>
        {
            ForestLevel05 block = Block<ForestLevel05>(root);
            GameObject bomb = Obj("Bomb", root);
            ForestLevel05Model model = Add<ForestLevel05Model>(bomb);
            Set(model, "m_levelBlock", block);
            // m_levelBlock and m_parent both point at the same block.
            Set(model, "m_parent", block);
            Set(model, "m_renderer", Add<SpriteRenderer>(bomb));
            // A 2 by 2 collider centered on the block's root.
            Set(model, "m_collider", Box(bomb, "Obstacle", 2f, 2f));
            Set(model, "m_myTrs", bomb.transform);
            Set(model, "m_animation", Anim(bomb, false, bombClip));
            Set(model, "m_explosionPrefab", explosion);
            Set(block, "m_models", new ForestLevel05Model[] { model });
        });

        // 6: 가로 전체를 막는 전기줄이 켜졌다 꺼진다
        LevelBlocks[6] = Template("ForestLevel06", root =>
        {
            ForestLevel06 block = Block<ForestLevel06>(root);
            GameObject wire = Obj("Electric", root);
            // The wire spans the full BlockWidth at 0.3 high, and m_eletronicObj holds the whole
            // object, not one component.
            Box(wire, "Obstacle", BlockWidth, 0.3f);
            Add<SpriteRenderer>(wire);
            Set(Add<ForestObstacleModel>(wire), "m_levelBlock", block);
            Set(block, "m_eletronicObj", wire);
        });

        // 7: 일곱 칸이 차례로 켜진다
        LevelBlocks[7] = Template("ForestLevel07", root =>
        {
            ForestLevel07 block = Block<ForestLevel07>(root);
            TextureSprite[] anis = new TextureSprite[7];
            ForestLevel07Model[] models = new ForestLevel07Model[7];
            for (int i = 0; i < 7; i++)
            {
                // x = (i - 3) * 0.8 gives -2.4 to 2.4; with 0.8-wide colliders the seven cells
                // cover -2.8 to 2.8, exactly BlockWidth.
                GameObject part = At(Obj("Fire" + i, root), (i - 3) * 0.8f, 0f);
                anis[i] = Sheet(part, 4, 1);
                models[i] = Add<ForestLevel07Model>(part);
                Set(models[i], "m_levelBlock", block);
                Set(models[i], "m_collider", Box(part, "Obstacle", 0.8f, 0.6f));
            }
            // anis[i] and models[i] belong to the same Fire object, so both arrays share one
            // index.
            Set(block, "m_textureAni", anis);
            Set(block, "obstacleModel", models);
        });

        // 8: 늪 (적 없음)
        LevelBlocks[8] = Template("ForestLevel08", root =>
        {
            // Passes false so this block is built with m_createEnemy off.
            ForestLevel08 block = Block<ForestLevel08>(root, false);
            GameObject swamp = Obj("Swamp", root);
            swamp.tag = "swamp";
            // A full-width swamp, 1 unit high, tagged "swamp" on the Obstacle layer.
            Box(swamp, "Obstacle", BlockWidth, 1f);
            Add<SpriteRenderer>(swamp);
            ForestLevel08Model model = Add<ForestLevel08Model>(swamp);
            Set(model, "m_level08", block);
            Set(model, "m_levelBlock", block);
        });

        // 9: 가운데 축이 45도씩 돌고 날개 넷이 제자리에서 돈다
        AnimationClip turnClip = Clip("turn", 0.5f, (0.5f, "AniFinish"));
        LevelBlocks[9] = Template("ForestLevel09", root =>
        {
            ForestLevel09 block = Block<ForestLevel09>(root);
            GameObject hub = Obj("Hub", root);
            ForestLevel09Model[] models = new ForestLevel09Model[4];
            for (int i = 0; i < 4; i++)
            {
                // The formula gives (1.1, 0), (0, 1.1), (-1.1, 0) and (0, -1.1) for i = 0 to 3; as
                // children of Hub the blades move with it when it turns.
                GameObject blade = At(Obj("Blade" + i, hub), (i % 2 == 0 ? 1.1f : 0f) * (i < 2 ? 1f : -1f), (i % 2 == 1 ? 1.1f : 0f) * (i < 2 ? 1f : -1f));
                Box(blade, "Obstacle", 0.6f, 0.6f);
                Add<SpriteRenderer>(blade);
                models[i] = Add<ForestLevel09Model>(blade);
                Set(models[i], "m_levelBlock", block);
                Set(models[i], "m_myTrs", blade.transform);
            }
            // Only the hub goes into m_modelTrs, not the four blades.
            block.m_modelTrs = new Transform[] { hub.transform };
            Set(block, "m_models", models);
            GameObject helperObj = Obj("Helper", root);
            // The Animation goes on the Helper object, so the clip's AniFinish event reaches
            // Level9Helper, which holds the block.
            Set(Add<Level9Helper>(helperObj), "m_level09", block);
            Set(block, "m_ani", Anim(helperObj, false, turnClip));
        });
    }
    #endregion

    #region 보스, 적, 장식, 거리 표시
    static void Foes()
    {
        // 보스 테이블 0..4 순서: 몸통 (단단한 bossHit), 공격 판정, 진입 라인, 통과 라인
        Bosses = new GameObject[5];
        // The name is built at call time, giving Boss00 to Boss04; the lambda does not read b.
        for (int b = 0; b < Bosses.Length; b++)
        {
            Bosses[b] = Template("Boss0" + b, root =>
            {
                BossControl boss = Add<BossControl>(root);
                // The body is a solid 3 by 1.5 collider on bossHit, placed on the root itself.
                Set(boss, "m_collider", Box(root, "bossHit", 3f, 1.5f, false));
                GameObject model = Obj("Model", root);
                Add<SpriteRenderer>(model);
                Set(boss, "m_modelObj", model);
                // The attack area sits 1.5 below the body and is the same size, but it is a
                // trigger on bossAttack.
                GameObject attack = At(Obj("Attack", root), 0f, -1.5f);
                Box(attack, "bossAttack", 3f, 1.5f);
                Add<SpriteRenderer>(attack);
                Set(boss, "m_attackObj", attack);
                Set(boss, "m_attackTerm", 2f);
                Set(boss, "m_attackTime", 0.5f);
                // The boss's entry line at -3.5 and pass line at 1.5 reach further than a block's
                // +-1.2.
                Box(At(Obj("EnterLine", root), 0f, -3.5f), "bossEnter", BlockWidth, 0.2f);
                Box(At(Obj("PassLine", root), 0f, 1.5f), "Pass", BlockWidth, 0.2f);
            });
        }

        // 적 테이블 ID 순
        Enemies = new GameObject[4];
        for (int e = 0; e < Enemies.Length; e++)
        {
            Enemies[e] = Template("Enemy0" + e, root =>
            {
                // Enemies carry their collider on the root, on the Enemy layer.
                Box(root, "Enemy", 0.8f, 0.8f);
                Add<SpriteRenderer>(root);
                Set(Add<EnemyEle>(root), "m_chrHeight", 1f);
            });
        }

        // Two decorations, Deco00 and Deco01, each only a renderer and a DecoElement.
        Decos = new GameObject[2];
        for (int d = 0; d < Decos.Length; d++)
        {
            Decos[d] = Template("Deco0" + d, root =>
            {
                Add<SpriteRenderer>(root);
                Add<DecoElement>(root);
            });
        }

        DistanceLine = Template("DistanceLine", root =>
        {
            Add<SpriteRenderer>(root);
            // The distance text is a TextMesh on a child named Text.
            Set(Add<MapDistanceLine>(root), "m_text", Add<TextMesh>("Text", root));
        });
    }
    #endregion

    #region 월드 골드와 아이템
    static void Items()
    {
        // 골드: 뿌리가 피벗, 자식이 동전 (들어오기 gold01 끝에서 IncomeFinish, 이후 gold00/gold02)
        AnimationClip income = Clip("gold01", 0.5f, (0.5f, "IncomeFinish"));
        AnimationClip bounce = Clip("gold00", 1f, (1f, "IncomeFinish"));
        AnimationClip swing = Clip("gold02", 1f, (1f, "IncomeFinish"));
        WorldItems = new GameObject[6];
        WorldItems[0] = Template("WorldGold", root =>
        {
            GameObject coin = Obj("Gold", root);
            // The script, collider, sheet and animation all go on the Gold child, leaving the root
            // as the pivot.
            WorldGold gold = Add<WorldGold>(coin);
            Set(gold, "m_collider", Box(coin, "WorldItem", 0.5f, 0.5f));
            Set(gold, "m_sprite", Sheet(coin, 4, 1));
            Set(gold, "m_animation", Anim(coin, false, income, bounce, swing));
            Set(gold, "m_particle", Particle("GetParticle", coin.transform));
        });

        // 아이템: ITEM_STATE 순서, 먹으면 PlayerItemBuff 의 그 함수
        string[] take = { "MagnetWorldItem", "Recovery", "BoostBuff", "Shield", "MoneyBuff" };
        // take and names are parallel arrays; the loop runs over take's five entries and fills
        // WorldItems 1 to 5.
        string[] names = { "ItemMagnet", "ItemRecovery", "ItemBoost", "ItemShield", "ItemMoney" };
        for (int i = 0; i < take.Length; i++)
        {
            // Copying the string into a local means each template's lambda keeps its own function
            // name instead of reading the shared loop variable i.
            string fnc = take[i];
            WorldItems[i + 1] = Template(names[i], root =>
            {
                WorldItemObj item = Add<WorldItemObj>(root);
                Set(item, "m_collider", Box(root, "WorldItem", 0.6f, 0.6f));
                GameObject model = Obj("Model", root);
                Add<SpriteRenderer>(model);
                Set(item, "m_modelTrs", model.transform);
                Set(item, "m_takeFncName", fnc);
            });
        }
    }
    #endregion

    #region 날씨 (WEATHER 순서, NONE 자리는 비어 있다)
    /// <summary>
    /// Every weather gets one AudioSource, a given number of particle children named Particle0
    /// onwards, and the same 15 and 2 values for m_viewTime and m_destroyTime.
    /// </summary>
    static T WeatherBase<T>(GameObject root, int particles) where T : WeatherElemet
    {
        T weather = Add<T>(root);
        Set(weather, "m_audioSource", Add<AudioSource>(root));
        ParticleSystem[] ps = new ParticleSystem[particles];
        for (int i = 0; i < particles; i++)
        {
            ps[i] = Particle("Particle" + i, root.transform);
        }
        Set(weather, "m_particle", ps);
        Set(weather, "m_viewTime", 15f);
        Set(weather, "m_destroyTime", 2f);
        return weather;
    }

    static void Weather()
    {
        Weathers = new GameObject[5];
        // Wind and snow get two particle systems; rain and fog get one.
        Weathers[(int)WEATHER.WIND] = Template("WeatherWind", root => WeatherBase<WeatherWind>(root, 2));
        Weathers[(int)WEATHER.RAIN] = Template("WeatherRain", root =>
        {
            WeatherRain rain = WeatherBase<WeatherRain>(root, 1);
            Renderer back = Add<Renderer>("Back", root);
            // Rain adds a Back renderer with an RGBA tint of 0.3, 0.3, 0.4 at half alpha.
            back.material.SetColor("_TintColor", new Color(0.3f, 0.3f, 0.4f, 0.5f));
            Set(rain, "m_backRender", back);
        });
        Weathers[(int)WEATHER.SNOW] = Template("WeatherSnow", root => WeatherBase<WeatherSnow>(root, 2));
        Weathers[(int)WEATHER.FOG] = Template("WeatherFog", root => WeatherBase<WeatherFog>(root, 1));
    }
    #endregion

    #region UI 프리팹
    static void Ui()
    {
        // A flag sprite, plus a Name label that RankUI gets as m_name.
        RankUIPrefab = Template("RankUI", root =>
        {
            Sprite("Flag", root.transform, "rank_flag");
            Set(Add<RankUI>(root), "m_name", Label("Name", root.transform));
        });

        // 아이템 버튼: 누르면 Click
        ItemButtonPrefab = Template("ItemButton", root =>
        {
            // The collider and UIButton go on before ItemButton, on the same root; m_countLable
            // takes the Count label.
            Add<BoxCollider>(root);
            Add<UIButton>(root);
            ItemButton button = Add<ItemButton>(root);
            Set(button, "m_icon", Sprite("Icon", root.transform));
            Set(button, "m_countLable", Label("Count", root.transform));
        });

        // One UISprite per score digit.
        ScoreDigit = Template("NumberSprite", root => Add<UISprite>(root));

        // 게임오버 선물 상자: BoxWave, BoxOpen, 마지막에 AniFinish
        PresentBoxPrefab = Template("PresentBox", root =>
        {
            // Everything goes on the Box child, and the clip plays on load, so its BoxWave,
            // BoxOpen and AniFinish events at 0.2, 1.2 and 2 seconds reach PresentBox.
            GameObject box = Obj("Box", root);
            Add<SpriteRenderer>(box);
            Set(Add<PresentBox>(box), "m_audioSource", Add<AudioSource>(box));
            Anim(box, true, Clip("present_open", 2f, (0.2f, "BoxWave"), (1.2f, "BoxOpen"), (2f, "AniFinish")));
        });

        // 날아가는 동전
        PresentGoldPrefab = Template("PresentGold", root =>
        {
            // A 4x1 sheet on the root; autoPlay keeps its default of false.
            Set(Add<PresentGold>(root), "m_sprite", Sheet(root, 4, 1));
        });
    }
    #endregion
}
