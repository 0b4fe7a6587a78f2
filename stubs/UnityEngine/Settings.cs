// Stand-in for Unity's engine (UnityEngine.dll): the run's settings, each read from an environment variable at first use.
using System;
using System.IO;

namespace UnityEngine.Host
{
    public static class Settings
    {
        public static int ServerPort = Int("GAME_SERVER_PORT", 8470);
        public static string ServerHost = Str("GAME_SERVER_HOST", "game-studio.example");
        public static int ScreenWidth = Size(0, 720);
        public static int ScreenHeight = Size(1, 1280);
        public static int Seed = Int("GAME_SEED", 1);
        public static float FrameStep = float.Parse(Str("GAME_FRAME_STEP", "0.0333333"), System.Globalization.CultureInfo.InvariantCulture);
        public static string UserId = Str("GAME_USER_ID", "player1");
        public static string UserName = Str("GAME_USER_NAME", "Player1");
        public static bool SignInRefused = Str("GAME_SIGNIN_REFUSE", "0") == "1";
        public static bool Network = Str("GAME_NETWORK", "1") != "0";
        public static bool OpenedFromPush = Str("GAME_PUSH", "0") == "1";
        public static bool AdLoadFails = Str("GAME_AD_FAIL", "0") == "1";
        public static string PrefsPath = Str("GAME_PREFS", Path.Combine(Path.GetTempPath(), "game-playerprefs.txt"));
        public static string ProjectRoot = Str("GAME_ROOT", null) ?? FindRoot(Directory.GetCurrentDirectory()) ?? FindRoot(AppContext.BaseDirectory) ?? Directory.GetCurrentDirectory();

        static string Str(string env, string def)
        {
            string v = Environment.GetEnvironmentVariable(env);
            return string.IsNullOrEmpty(v) ? def : v;
        }

        static int Int(string env, int def)
        {
            int v;
            return int.TryParse(Str(env, null), out v) ? v : def;
        }

        // GAME_SCREEN is "<width>x<height>"
        static int Size(int part, int def)
        {
            string[] s = Str("GAME_SCREEN", "").Split('x');
            int v;
            return s.Length == 2 && int.TryParse(s[part], out v) ? v : def;
        }

        static string FindRoot(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets"))) return d.FullName;
            return null;
        }
    }
}
