using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// Starts the game host (Host.exe on the Unity stand-in) as its users do: in a folder holding config.json and the
    /// files it names (copied from data/Game). Returns the host's output (the in-game console) once it has quit or
    /// once <paramref name="until"/> appears; typed device input ("key i", "click Player") goes on its stdin.
    /// </summary>
    public static class GameHost
    {
        /// <summary>
        /// With until null the run waits for the host to exit or for the given seconds to pass,
        /// whichever comes first.
        /// </summary>
        public static string Run(string mode, string path, string arguments, string until = null, string input = "", int seconds = 60)
        {
            // Each run gets a new folder, so a config.json or replies.txt left by another run is
            // never read.
            string folder = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Game")))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            // Written after the copy, so it replaces any config.json taken from data/Game.
            File.WriteAllText(Path.Combine(folder, "config.json"),
                $"{{\"experience_manager_mode\": \"{mode}\", \"em_path\": \"{path}\", \"experience_manager_arguments\": \"{arguments}\"}}");
            var output = new StringBuilder();
            var host = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe") + "\"")
            {
                WorkingDirectory = folder, UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            } };
            // The handlers run on other threads, so every access to output holds its lock; stdout
            // and stderr lines are interleaved in the order they arrive.
            host.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            host.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            host.Start();
            // Reading both pipes at once keeps a full pipe buffer from stalling the host.
            host.BeginOutputReadLine();
            host.BeginErrorReadLine();
            host.StandardInput.Write(input);
            var clock = Stopwatch.StartNew();
            // Polls every 50 ms, and the whole console text is rebuilt each time to look for
            // until.
            while (!host.HasExited && clock.Elapsed.TotalSeconds < seconds && (until == null || !Text(output).Contains(until)))
                System.Threading.Thread.Sleep(50);
            // The host is still running after a timeout or once until was seen; it is killed and
            // given up to 10 s to end before its folder is read and deleted.
            if (!host.HasExited) host.Kill();
            host.WaitForExit(10000);
            string replies = Path.Combine(folder, "replies.txt");
            // The replies file is appended after the console text, so its lines always come last;
            // if it is absent, nothing is added.
            lock (output) output.Append(File.Exists(replies) ? File.ReadAllText(replies) : "");
            Directory.Delete(folder, true);
            return output.ToString();
        }

        static string Text(StringBuilder output)
        {
            lock (output) return output.ToString();
        }
    }

    public class StartTests
    {
        // em.sh starts actions, stops a running Wait, resets and quits; its record of the game's replies follows the console.
        // A mistyped key name on the host's input is passed over.
        [Fact]
        public void ExternalExperienceManagerGetsTheStatusesOfItsActions()
        {
            // "Foo" is the mistyped key name the host is expected to pass over.
            string output = GameHost.Run("external", "sh", "em.sh", input: "key Foo\n");
            string[] replies = output.Split('\n').Select(z => z.Trim()).ToArray();
            // Returns -1 for a missing line, so a later-than comparison also holds when the
            // earlier line is missing; the loop first checks that each started line exists.
            Func<string, int> at = line => Array.IndexOf(replies, line);

            foreach (string action in new[] { "CreatePlace(Home, Home)", "CreateCharacter(Player, B)", "SetPosition(Player, Home)", "CheckVersion(1.3)", "Wait(1)" })
            {
                Assert.True(at("started " + action) >= 0, action);
                Assert.True(at("succeeded " + action) > at("started " + action), action);
            }
            Assert.Contains("error Failed to parse action: Foo(1)", replies);
            Assert.Contains("error An entity with the same name already exists", replies);
            Assert.True(at("failed CheckVersion(0.9)") > at("started CheckVersion(0.9)"));
            Assert.Contains("CheckVersion(0.9): The current version of the Renlavex is not compatible with your code", output);
            Assert.True(at("failed Wait(10)") > at("started Wait(10)"));
            Assert.Contains("Wait(10): Action was stopped", output);
            Assert.Contains("Error x", replies); // a log line, shown as it came
            Assert.Contains("screen List shown: Player: Goods, and more []", replies); // a quoted argument after ", " keeps its comma
            Assert.True(at("failed Wait(20)") > at("started Reset()")); // Reset stops every running action, itself too
            Assert.True(at("failed Reset()") > at("started Reset()"));
            Assert.True(at("started Quit()") > at("failed Reset()")); // and Quit ended the host
        }

        [Theory]
        [InlineData("builtin", "", "SUCCEEDED</color> SetCameraFocus(Player)")]
        [InlineData("builtin_test", "", "SUCCEEDED</color> SetCameraMode(focus)")]
        [InlineData("replay", "replay.log", "SUCCEEDED</color> SetNarration('Log Replay Completed')")] // past the last line, a walk never ended
        [InlineData("test", "test.txt", "SUCCEEDED</color> CreatePlace(Test, Test)")]
        public void BuiltInExperienceManagersRunTheirFirstLines(string mode, string arguments, string expected)
        {
            // until ends the run as soon as the expected line appears, so a manager that keeps
            // running does not hold the test for the full 30 s.
            Assert.Contains(expected, GameHost.Run(mode, "", arguments, until: expected, seconds: 30));
        }
    }
}
