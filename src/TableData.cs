/*
 * Holds the game's static lookup tables. They are filled by downloading a versioned table bundle
 * and then a local sound bundle. Init starts the first download, and its callback parses each
 * sheet into dictionaries keyed by the ID column. It then chains AudioTableLoad, whose callback
 * parses the sound sheets, sets IsDone and runs each queued WaitCallBack once. If either download
 * fails, parsing stops there and IsDone stays false.
 */
using UnityEngine;
using System.Collections.Generic;

public static class TableData {
    #region 코멘트
    /// <summary>
    /// Reused for each sheet in turn. CharacterComment reads whatever sheet it currently holds, so
    /// the comment sheet must be loaded into it first.
    /// </summary>
    private static ExcelReadData readData;
    #endregion
    #region 캐릭터 스텟
    public static Dictionary<int, CharacterData> m_characterTable = new Dictionary<int, CharacterData>();
    public static Dictionary<int, EnemyData> m_enemyTable = new Dictionary<int, EnemyData>();
    #endregion

    #region 맵 파일
    public static Dictionary<int, MapData> m_mapDataTable = new Dictionary<int, MapData>();
    public static Dictionary<int, AudioData> m_bgmAudioTable = new Dictionary<int,AudioData>();
    public static Dictionary<int, AudioData> m_menuAudioTable = new Dictionary<int, AudioData>();
    public static Dictionary<int, AudioData> m_sfxAudioTable = new Dictionary<int, AudioData>();
    public static Dictionary<int, AudioData> m_obstacleAudioTable = new Dictionary<int, AudioData>();

    /// <summary>
    /// Read from the client version sheet; when it has several rows, the last row wins.
    /// </summary>
    public static int m_ClinetVersion = 0;

    #endregion   

    /// <summary>
    /// Maps a character ID to a list of comment lines for each COMMENT_STATE.
    /// </summary>
    public static Dictionary<int, Dictionary<COMMENT_STATE, List<string>>> m_chrComment = new Dictionary<int, Dictionary<COMMENT_STATE, List<string>>>();

    public static Dictionary<int, ItemData> m_itemTable = new Dictionary<int, ItemData>();
    public static Dictionary<int, BossData> m_bossTable = new Dictionary<int, BossData>();
    
    private static bool isDone = false;
    public static bool IsDone {
        get { return isDone; }
    }
    /// <summary>
    /// Loader for whichever bundle is downloading. AudioTableLoad replaces it, and it is cleared
    /// once both bundles finish.
    /// </summary>
    private static WWWAssetLoader www;

    public delegate void FncPointer();
    /// <summary>
    /// Null until Init runs and again after loading completes, so WaitCallBack may only be set
    /// between those points. Callers check IsDone first, as LoadingMgr does.
    /// </summary>
    private static List<FncPointer> WaitCallBackFnc;
    public static FncPointer WaitCallBack {
        set { WaitCallBackFnc.Add(value); }
    }

    public static bool m_debug = false;

    /// <summary>
    /// Must run before any WaitCallBack is set. The version string becomes a path segment, and
    /// m_debug swaps it for a fixed edit path.
    /// </summary>
    public static void Init(string version) {
        string tablePath;
        if(m_debug) {
            tablePath = "http://game-studio.example/gamedata/trainningcenter/edit/game_table.pelmeria";
        } else {
            tablePath = "http://game-studio.example/gamedata/trainningcenter/" + version + "/game_table.pelmeria";
        }
         
        www = ((GameObject)GameObject.Instantiate(Resources.Load("WWWAssetLoader"))).GetComponent<WWWAssetLoader>();
        www.StartLoad(tablePath, CharacterTableInit);
        isDone = false;
        WaitCallBackFnc = new List<FncPointer>();
    }

    private static void CharacterTableInit(bool bSuccess) {
        int i, tableSize;
        int index_ID;
        CharacterData charData;    
        // 받지 못한 테이블은 로드 실패로 남긴다 (WWWAssetLoader 가 에러를 로그)
        if(!bSuccess) {
            return;
        }
        AssetBundle tableBundle = www.LoadData.assetBundle;
        readData = (ExcelReadData)tableBundle.Load("character");
        readData.DecodeString();

        // Sheet layout: m_offset[c].x is where column c starts in the flat m_data array, and
        // m_offset[0].y is the row count. Row i of column c is therefore m_data[m_offset[c].x +
        // i]. For example, if column 3 starts at 40, row 2's Life is m_data[42].
        tableSize = (int)readData.m_offset[0].y;
        for(i = 0; i < tableSize; i++) {
            charData = new CharacterData();
            // Column 0 always holds the ID. Dictionary.Add throws ArgumentException on a repeated
            // ID, which aborts the rest of the parse.
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);   
            charData.m_name = readData.m_data[(int)readData.m_offset[1].x + i];
            charData.m_path = readData.m_data[(int)readData.m_offset[2].x + i];
            charData.Life = int.Parse(readData.m_data[(int)readData.m_offset[3].x + i]);            
            charData.Power = int.Parse(readData.m_data[(int)readData.m_offset[4].x + i]);
            charData.Boost = int.Parse(readData.m_data[(int)readData.m_offset[5].x + i]);
            charData.Price = int.Parse(readData.m_data[(int)readData.m_offset[6].x + i]);
            // Only the exact string "1" marks a character as sellable.
            charData.m_sell = readData.m_data[(int)readData.m_offset[7].x + i] == "1"? true:false;
            charData.Skill = int.Parse(readData.m_data[(int)readData.m_offset[8].x + i]);
            charData.SkillLength = int.Parse(readData.m_data[(int)readData.m_offset[9].x + i]);
            m_characterTable.Add(index_ID, charData);
        }

        readData = (ExcelReadData)tableBundle.Load("enemy");
        readData.DecodeString();

        tableSize = (int)readData.m_offset[0].y;
        EnemyData enemyData;
        for(i = 0; i < tableSize; i++) {
            enemyData = new EnemyData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            enemyData.m_life = int.Parse(readData.m_data[(int)readData.m_offset[1].x + i]);
            enemyData.m_comeInLevel = int.Parse(readData.m_data[(int)readData.m_offset[2].x + i]);
            m_enemyTable.Add(index_ID, enemyData);
        }

        readData = (ExcelReadData)tableBundle.Load("map");
        readData.DecodeString();

        tableSize = (int)readData.m_offset[0].y;
        MapData mapData;
        for (i = 0; i < tableSize; i++) {
            mapData = new MapData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            mapData.m_path = readData.m_data[(int)readData.m_offset[1].x + i];           
            mapData.m_fileName = readData.m_data[(int)readData.m_offset[2].x + i];
            m_mapDataTable.Add(index_ID, mapData);
        }
        
        readData = (ExcelReadData)tableBundle.Load("client version");
        readData.DecodeString();        
        // Each row overwrites the value, leaving the version from the last row.
        for (i = 0; i < (int)readData.m_offset[0].y; i++) {            
            m_ClinetVersion = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            Debug.Log("Version : " + m_ClinetVersion);
        }
        
        readData = (ExcelReadData)tableBundle.Load("comment");
        readData.DecodeString();
        // Must follow the load of the comment sheet, since it parses whatever readData holds.
        CharacterComment();

        readData = (ExcelReadData)tableBundle.Load("item");
        readData.DecodeString();

        tableSize = (int)readData.m_offset[0].y;
        ItemData item_Data;
        for(i = 0; i < tableSize; i++) {
            item_Data = new ItemData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            item_Data.m_price = int.Parse(readData.m_data[(int)readData.m_offset[1].x + i]);
            // Unlike m_sell, any value other than "0" counts as a start item.
            item_Data.m_isStartItem = readData.m_data[(int)readData.m_offset[2].x + i] != "0";
            m_itemTable.Add(index_ID, item_Data);
        }

        readData = (ExcelReadData)tableBundle.Load("boss");
        readData.DecodeString();

        tableSize = (int)readData.m_offset[0].y;
        BossData boss_Data;
        for(i = 0; i < tableSize; i++) {
            boss_Data = new BossData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            boss_Data.m_hp = int.Parse(readData.m_data[(int)readData.m_offset[1].x + i]);
            m_bossTable.Add(index_ID, boss_Data);
        }
        
		// All sheets are copied into dictionaries before Unload(true), which also unloads the
		// objects loaded from the bundle.
		tableBundle.Unload (true);
        // The sound bundle is requested only after the table bundle succeeds, so IsDone depends on
        // both.
        AudioTableLoad();
    }

    private static void CharacterComment() {
        int i, tableSize;
        int index_ID;
        string comment;
        // A cell holding just a dash means no comment for that state and is skipped.
        string graterCmt = "-";

        tableSize = (int)readData.m_offset[0].y;
        for (i = 0; i < tableSize; i++) {
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            // Several rows can share an ID, each adding at most one line per state. All six lists
            // are created on the ID's first row, so later lookups by state always find a list.
            if(!m_chrComment.ContainsKey(index_ID)) {
                m_chrComment.Add(index_ID, new Dictionary<COMMENT_STATE, List<string>>());
                m_chrComment[index_ID].Add(COMMENT_STATE.IDLE, new List<string>());
                m_chrComment[index_ID].Add(COMMENT_STATE.PASS, new List<string>());
                m_chrComment[index_ID].Add(COMMENT_STATE.DIE, new List<string>());
                m_chrComment[index_ID].Add(COMMENT_STATE.BOOST, new List<string>());
                m_chrComment[index_ID].Add(COMMENT_STATE.MENU, new List<string>());
                m_chrComment[index_ID].Add(COMMENT_STATE.WEATHER, new List<string>());
            }
           
            comment = readData.m_data[(int)readData.m_offset[2].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.IDLE].Add(comment);

            comment = readData.m_data[(int)readData.m_offset[3].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.PASS].Add(comment);

            comment = readData.m_data[(int)readData.m_offset[4].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.DIE].Add(comment);
			
            comment = readData.m_data[(int)readData.m_offset[5].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.BOOST].Add(comment);
			
            comment = readData.m_data[(int)readData.m_offset[6].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.MENU].Add(comment);
           
            comment = readData.m_data[(int)readData.m_offset[7].x + i];
            if(graterCmt != comment)
                m_chrComment[index_ID][COMMENT_STATE.WEATHER].Add(comment);
        }
    }

    private static void AudioTableLoad() {
        // Read from the local streaming assets folder rather than the server path used by Init.
        string tablePath = Application.streamingAssetsPath + "/sound_table.pelmeria";
        // A fresh loader is needed because each WWWAssetLoader destroys itself after one load.
        www = ((GameObject)GameObject.Instantiate(Resources.Load("WWWAssetLoader"))).GetComponent<WWWAssetLoader>();
        www.StartLoad(tablePath, AudioTableInit);
    }

    private static void AudioTableInit(bool bSuccess) {
        int tableSize, i, index_ID;
        AudioData audioData;
        if(!bSuccess) {
            return;
        }
        AssetBundle tableBundle = www.LoadData.assetBundle;
        #region BGM
        readData = (ExcelReadData)tableBundle.Load("bgm");
        readData.DecodeString();
        tableSize = (int)readData.m_offset[0].y;
        for (i = 0; i < tableSize; i++) {
            audioData = new AudioData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);            
            audioData.m_path = readData.m_data[(int)readData.m_offset[1].x + i];
            audioData.m_fileName = readData.m_data[(int)readData.m_offset[2].x + i];
            m_bgmAudioTable.Add(index_ID, audioData);
        }
        #endregion

        #region MENU
        readData = (ExcelReadData)tableBundle.Load("menu");
        readData.DecodeString();
        tableSize = (int)readData.m_offset[0].y;
        for (i = 0; i < tableSize; i++) {
            audioData = new AudioData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            audioData.m_path = readData.m_data[(int)readData.m_offset[1].x + i];
            audioData.m_fileName = readData.m_data[(int)readData.m_offset[2].x + i];
            m_menuAudioTable.Add(index_ID, audioData);
        }
        #endregion

        #region SFX
        readData = (ExcelReadData)tableBundle.Load("sfx");
        readData.DecodeString();
        tableSize = (int)readData.m_offset[0].y;
        for (i = 0; i < tableSize; i++) {
            audioData = new AudioData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            audioData.m_path = readData.m_data[(int)readData.m_offset[1].x + i];
            audioData.m_fileName = readData.m_data[(int)readData.m_offset[2].x + i];
            m_sfxAudioTable.Add(index_ID, audioData);
        }
        #endregion

        #region OBSTACLE
        readData = (ExcelReadData)tableBundle.Load("Obstacle");
        readData.DecodeString();
        tableSize = (int)readData.m_offset[0].y;
        for (i = 0; i < tableSize; i++) {
            audioData = new AudioData();
            index_ID = int.Parse(readData.m_data[(int)readData.m_offset[0].x + i]);
            audioData.m_path = readData.m_data[(int)readData.m_offset[1].x + i];
            audioData.m_fileName = readData.m_data[(int)readData.m_offset[2].x + i];
            m_obstacleAudioTable.Add(index_ID, audioData);
        }
        #endregion

        tableBundle.Unload(true);
        // Set before the callbacks run, so any callback that checks IsDone sees true.
        isDone = true;
        www = null;

        // Callbacks run in the order they were queued, and the list is then dropped. Setting
        // WaitCallBack after this point would hit a null list.
        if(WaitCallBackFnc != null) {
            for(int j = 0; j < WaitCallBackFnc.Count; j++) {
                WaitCallBackFnc[j]();
            }
            WaitCallBackFnc.Clear();
            WaitCallBackFnc = null;
        }
    }
}
