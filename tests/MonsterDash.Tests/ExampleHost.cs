using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using StandIn;

namespace MonsterDash.Tests
{
    /// <summary>Runs the built example (the program's start) as a child process against a game server stand-in of the test.</summary>
    sealed class ExampleHost : IDisposable
    {
        public readonly GameServer Server = GameServer.Start();
        public readonly string Data = Directory.CreateTempSubdirectory("monster-dash-").FullName;

        /// <summary>Plays the typed commands on the device and gives what the example printed.</summary>
        public string Play(string device, params string[] commands)
        {
            string script = Path.Combine(Data, "script.txt");
            File.WriteAllLines(script, commands.Append("quit"));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), "--server", Server.BaseUrl,
                "--data", Data, "--device", device, "--script", script }) start.ArgumentList.Add(arg);
            using (Process process = Process.Start(start))
            {
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output + errors.Result;
            }
        }

        /// <summary>The commands that start the program and reach Home for a registered player.</summary>
        public static readonly string[] ToHome = { "wait 6", "click TapScreen", "wait 20" };

        /// <summary>
        /// Plays the commands on the device of a registered player whose app knows its id (PlayerPrefs), and who has
        /// logged in today (no login bonus).
        /// </summary>
        public string PlayRegistered(int playerId, params string[] commands)
        {
            Server.State.Player(playerId)["lastAccessDate"] = StandIn.ServerState.Now;
            return Play(Installed(playerId), commands);
        }

        /// <summary>The device of a registered player whose app knows its id (PlayerPrefs).</summary>
        public string Installed(int playerId)
        {
            File.WriteAllText(Path.Combine(Data, "PlayerPrefs.json"), "PlayerId\ts\t" + playerId.ToString("D9") + "\n");
            return (string)Server.State.Player(playerId)["uid"];
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
