// The console host: starts the game server stand-in, loads IntroScene, and turns the commands
// of standard input into taps, clicks, keys, waits and device changes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class GameHost
    {
        const float Frame = 1f / 60f;

        /// <summary>What typing into the name field calls; the IntroScene builder binds it.</summary>
        public static Action<string> NameField;

        static CricketServer.GameServer server;

        /// <summary>The in-process game server; null before Start, after Stop, or when a URL names another.</summary>
        public static CricketServer.GameServer Server => server;

        /// <summary>Starts the game: the server (unless url names one), the data folder, IntroScene.</summary>
        public static void Start(string dataDir, string url)
        {
            Device.DataPath = dataDir;
            Engine.Reset();
            if (string.IsNullOrEmpty(url))
            {
                server ??= CricketServer.GameServer.Start(Path.Combine(dataDir, "server.json"));
                url = server.Url;
            }
            Kit.ServerUrl = url.EndsWith("/") ? url : url + "/";
            Scenes.RegisterAll();
            Engine.LoadScene("IntroScene");
            Engine.RunFrames(1, Frame);
        }

        public static void Stop()
        {
            server?.Dispose();
            server = null;
        }

        /// <summary>Runs one command line; false for one it doesn't know.</summary>
        public static bool Run(string line)
        {
            string[] parts = line.Trim().Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "": return true;
                case "click": Click(arg); break;
                case "type": NameField?.Invoke(parts.Length > 1 ? parts[1] : ""); break;
                case "tap": Tap(); break;
                case "tapat": TapAt(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return true;
                case "back": Engine.Press(KeyCode.Escape); break;
                case "wait": Engine.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); return true;
                case "show": Console.Write(Show()); return true;
                case "pick": EtceteraAndroid.pickedImagePath = Path.GetFullPath(arg); return true;
                case "net": Device.Reachability = arg == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; return true;
                case "background": Engine.ApplicationPause(true); break;
                case "foreground": Engine.ApplicationPause(false); break;
                default: return false;
            }
            Engine.RunFrames(1, Frame);
            return true;
        }

        /// <summary>Clicks the active button with that name, or whose path ends with it.</summary>
        static void Click(string name)
        {
            Button button = Engine.SceneObjects.Where(o => o.activeInHierarchy)
                .Select(o => o.GetComponent<Button>())
                .FirstOrDefault(b => b != null && (b.name == name || ("/" + PathOf(b.transform)).EndsWith("/" + name)));
            if (button == null) Console.WriteLine("no active button " + name);
            else if (!button.Click()) Console.WriteLine("button " + name + " is not interactable");
        }

        /// <summary>Waits (at most 10 s) until the newest bowled ball's x is at most x, then taps.</summary>
        static void TapAt(float x)
        {
            for (int i = 0; i < 600; i++)
            {
                var ball = Engine.SceneObjects.LastOrDefault(o => o.activeInHierarchy && o.GetComponent<BallMoveController>() != null);
                if (ball != null && ball.transform.position.x <= x) break;
                Engine.RunFrames(1, Frame);
            }
            Tap();
            Engine.RunFrames(1, Frame);
        }

        /// <summary>A tap on the screen, off every button: the EventSystem drops its selection.</summary>
        static void Tap()
        {
            UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject = null;
            Engine.Press(KeyCode.Mouse0);
        }

        /// <summary>The scene's name and every active Text as "path: text".</summary>
        public static string Show()
        {
            var lines = Engine.SceneObjects.Where(o => o.activeInHierarchy)
                .Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled)
                .Select(t => PathOf(t.transform) + ": " + t.text.Replace("\n", "\\n"));
            return "scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n" + string.Join("", lines.Select(l => l + "\n"));
        }

        public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }
}
