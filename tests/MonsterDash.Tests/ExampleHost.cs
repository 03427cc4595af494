using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using StandIn;

namespace MonsterDash.Tests
{
    /// <summary>Runs the built example (the program's start) as a child process against a game server stand-in of the test.</summary>
    sealed class ExampleHost : IDisposable
    {
        public readonly GameServer Server = GameServer.Start();
        /// <summary>
        /// Each host has its own temp folder. Dispose deletes it with everything the example wrote
        /// there.
        /// </summary>
        public readonly string Data = Directory.CreateTempSubdirectory("monster-dash-").FullName;

        /// <summary>The server that the program is given (default: the stand-in's).</summary>
        public string ServerUrl;

        /// <summary>Plays the typed commands on the device and gives what the example printed.</summary>
        public string Play(string device, params string[] commands)
        {
            return Play(Data, device, commands);
        }

        private string Play(string data, string device, string[] commands)
        {
            string script = Path.Combine(data, "script.txt");
            // "quit" is always appended so the example exits and ReadToEnd can return.
            File.WriteAllLines(script, commands.Append("quit"));
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Example.dll"), "--server", ServerUrl ?? Server.BaseUrl,
                "--data", data, "--device", device, "--script", script }) start.ArgumentList.Add(arg);
            using (Process process = Process.Start(start))
            {
                // Stderr is read asynchronously while stdout is read. Reading one pipe to its end
                // before the other can deadlock once the child fills the unread pipe's buffer.
                var errors = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // Stderr follows stdout in the result, so exceptions show after all printed
                // output, not interleaved with it.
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
            // A last access of the server's now counts as logged in today, so no login bonus
            // dialog breaks into the commands.
            Server.State.Player(playerId)["lastAccessDate"] = StandIn.ServerState.Now;
            return Play(Installed(playerId), commands);
        }

        /// <summary>The device of a registered player whose app knows its id (PlayerPrefs).</summary>
        public string Installed(int playerId, string data = null)
        {
            // One tab-separated line holds the id padded to nine digits, e.g. 1 becomes
            // "000000001".
            File.WriteAllText(Path.Combine(data ?? Data, "PlayerPrefs.json"), "PlayerId\ts\t" + playerId.ToString("D9") + "\n");
            // The device passed to the example is the player's uid in the server state.
            return (string)Server.State.Player(playerId)["uid"];
        }

        /// <summary>
        /// Starts the program of a registered player (as PlayRegistered, in a data folder of its own) and does not wait
        /// for it: players of multi play run at once against the one server. The task gives what it printed.
        /// </summary>
        public Task<string> Start(int playerId, params string[] commands)
        {
            string data = Directory.CreateDirectory(Path.Combine(Data, "player" + playerId)).FullName;
            string device;
            // Several Start calls may run at once. The state is changed under its lock, the same
            // lock WaitFor reads it under.
            lock (Server.State)
            {
                Server.State.Player(playerId)["lastAccessDate"] = StandIn.ServerState.Now;
                device = Installed(playerId, data);
            }
            return Task.Run(() => Play(data, device, commands));
        }

        /// <summary>Waits (two minutes at most) until the server's state is so, e.g. a player has entered a room.</summary>
        public void WaitFor(Func<ServerState, bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (true)
            {
                // The condition is checked under the lock so it sees a consistent state. It is
                // polled every 100 ms.
                lock (Server.State) if (condition(Server.State)) return;
                if (clock.Elapsed.TotalMinutes > 2) throw new TimeoutException("the server's state never came");
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            Server.Dispose();
            Directory.Delete(Data, true);
        }
    }
}
