using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

namespace MonsterDash.Example
{
    /// <summary>The host: plays Unity's part (engine, scenes, input) and reads typed commands.</summary>
    static class Program
    {
        /// <summary>
        /// Every Engine.Step advances this fixed frame time of one thirtieth of a second, so "wait
        /// 1" runs 30 frames.
        /// </summary>
        const float Step = 1f / 30f;

        /// <summary>
        /// Host names the game's requests may address; each is redirected to the chosen server's
        /// host and port.
        /// </summary>
        static readonly string[] GameHosts =
        {
            "api.prod.game-server.example", "api.stg.game-server.example", "api-master.example", "api-expo.example",
            "api.sand.cmn.example", "api.trial.cmn.example", "api.prod.cmn.example", "store.example",
        };

        static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            // Arguments are taken in pairs with leading dashes stripped, so "--data dir" sets
            // options["data"]. A trailing unpaired argument is ignored, and a repeated name keeps
            // its last value.
            for (int i = 0; i + 1 < args.Length; i += 2) options[args[i].TrimStart('-')] = args[i + 1];
            string value;
            // Without --data, game data goes under the system temp folder; the folder is created
            // either way so later writes have a directory.
            Engine.DataFolder = options.TryGetValue("data", out value) ? Path.GetFullPath(value)
                : Path.Combine(Path.GetTempPath(), "MonsterDash", "data");
            Directory.CreateDirectory(Engine.DataFolder);
            Engine.DeviceUniqueIdentifier = options.TryGetValue("device", out value) ? value : "example-device";
            Engine.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            PlayMakerFSM.GraphFolder = Path.Combine(AppContext.BaseDirectory, "Fsm");
            // Giving --server skips the in-process server, and its value must then be an absolute
            // URI, since new Uri throws on a relative one.
            StandIn.GameServer inProcess = options.ContainsKey("server") ? null : StandIn.GameServer.Start();
            Uri server = new Uri(inProcess != null ? inProcess.BaseUrl : options["server"]);
            foreach (string host in GameHosts) Engine.Hosts[host] = server.Host + ":" + server.Port;
            // Every scene load is logged, then built from SceneTable's entries under a new root
            // named for the scene.
            Engine.SceneBuilder = scene => { Console.WriteLine("scene " + scene); SceneTable.Build(scene); };
            Engine.PrefabBuilder = SceneTable.BuildPrefab;
            Engine.LoadFirstLevel("Intro");
            // One frame after loading lets the first scene start before any command is read.
            Engine.Step(Step);

            TextReader input = options.TryGetValue("script", out value) ? new StreamReader(value) : Console.In;
            string line;
            while ((line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                // Splitting gives at most three parts (command, target, the rest), so "swipe Grid
                // 10 20" keeps "10 20" together in parts[2].
                string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
                if (parts[0] == "quit") break;
                try
                {
                    Run(parts);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            // The server is disposed only when this host started it; an external --server is left
            // alone.
            if (inProcess != null) inProcess.Dispose();
            return 0;
        }

        /// <summary>
        /// Commands that wait or only look return straight away. Input commands break out to the
        /// final Engine.Step, which gives the input one frame to take effect before the next line.
        /// </summary>
        static void Run(string[] parts)
        {
            switch (parts[0])
            {
                case "wait":
                    float seconds = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture);
                    // The 1e-4 margin absorbs float drift in t, so a whole number of frames runs:
                    // "wait 0.5" gives 15 steps rather than 16.
                    for (float t = 0; t < seconds - 1e-4f; t += Step) Engine.Step(Step);
                    return;
                case "until":
                    Until(parts[1], parts.Length > 2 && parts[2] == "gone");
                    return;
                case "screen":
                    foreach (GameObject root in Engine.RootObjects) Print(root, 0);
                    return;
                case "click":
                    UICamera.Click(Find(parts));
                    break;
                case "hold":
                    GameObject held = Find(parts);
                    UICamera.Press(held, true);
                    // Thirty frames hold the press for one second, past Hold.Seconds of 0.5, so a
                    // Hold on the object fires before the release.
                    for (int i = 0; i < 30; i++) Engine.Step(Step);
                    UICamera.Press(held, false);
                    break;
                case "swipe":
                    // With no delta given, a swipe moves 200 units to the left; an explicit delta
                    // is "x y" in parts[2], parsed with invariant culture.
                    float[] delta = parts.Length > 2 ? parts[2].Split(' ').Select(v => float.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray() : new[] { -200f, 0f };
                    UICamera.Swipe(Find(parts[1]), new Vector2(delta[0], delta[1]));
                    break;
                case "type":
                    UICamera.Type(Find(parts[1]), parts.Length > 2 ? parts[2] : "");
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0] + " (click, hold, swipe, type, wait, until, screen, quit)");
                    return;
            }
            Engine.Step(Step);
        }

        /// <summary>
        /// The active object of a command by path (a/b/c) or by name; a number after it picks the n-th such object (1: the
        /// first made), as in <c>click Grid/1/Icon 6</c> for a list's sixth row.
        /// </summary>
        static GameObject Find(string[] parts)
        {
            // The count must be an integer counted from 1; "click Grid/1/Icon 6" takes the sixth
            // match in Engine.AllObjects order.
            return Find(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1);
        }

        /// <summary>
        /// Runs frames (one at least) until the object is there to click (active, its button enabled), or with "gone" until it is not;
        /// between frames the host waits a little, for what it waits for may be another program's player (multi play).
        /// It gives up after a minute.
        /// </summary>
        static void Until(string path, bool gone)
        {
            // The minute is wall-clock time, not frame time, because the awaited change may come
            // from another process.
            Stopwatch clock = Stopwatch.StartNew();
            do
            {
                if (clock.Elapsed.TotalSeconds > 60)
                {
                    Console.WriteLine("until: gave up waiting for " + path);
                    return;
                }
                // The condition is tested only after a frame, so at least one frame runs even when
                // the object is already in the wanted state.
                Engine.Step(Step);
                Thread.Sleep(5);
            }
            while (Clickable(TryFind(path)) == gone);
        }

        static bool Clickable(GameObject go)
        {
            // An object without a UIButton counts as clickable once it is found; with several
            // buttons, only the first one's isEnabled counts.
            UIButton button = go == null ? null : go.GetComponents<UIButton>().FirstOrDefault();
            return go != null && (button == null || button.isEnabled);
        }

        /// <summary>An active object by path (a/b/c) or by name.</summary>
        static GameObject Find(string path, int n = 1)
        {
            // Unlike TryFind, a miss throws, and Main's loop prints the message as the command's
            // error.
            GameObject found = TryFind(path, n);
            if (found == null) throw new ArgumentException("no active object " + path + (n > 1 ? " " + n : ""));
            return found;
        }

        static GameObject TryFind(string path, int n = 1)
        {
            // A path matches whole or as a suffix after a slash, so "Icon" matches "Grid/1/Icon"
            // but not "Grid/1/BigIcon".
            return Engine.AllObjects.Where(g => g.activeInHierarchy).Select(g => new { g, p = PathOf(g) })
                .Where(x => x.p == path || x.p.EndsWith("/" + path)).Select(x => x.g).Skip(n - 1).FirstOrDefault();
        }

        static string PathOf(GameObject go)
        {
            // The path is built recursively up to the top parent, for example
            // "Menu/sortDialog/OKBtn".
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        static void Print(GameObject go, int depth)
        {
            // Inactive objects and their whole subtrees are left out of the listing.
            if (!go.activeInHierarchy) return;
            UILabel label = go.GetComponents<UILabel>().FirstOrDefault();
            UISprite sprite = go.GetComponents<UISprite>().FirstOrDefault();
            UIInput input = go.GetComponents<UIInput>().FirstOrDefault();
            // Each line is indented two spaces per level, then shows the name with an optional
            // "label text", [sprite name] and <input value>.
            Console.WriteLine(new string(' ', depth * 2) + go.name + (label != null ? " \"" + label.text + "\"" : "")
                + (sprite != null ? " [" + sprite.spriteName + "]" : "") + (input != null ? " <" + input.value + ">" : ""));
            foreach (Transform child in go.transform) Print(child.gameObject, depth + 1);
        }
    }
}
