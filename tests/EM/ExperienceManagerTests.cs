/*
 * Runs the Experience Manager program as a child process for each test and plays the game's side
 * of its line protocol over standard input and output. Game starts the program in its own
 * temporary folder. An output handler stores every line and wakes WaitFor, and it answers each
 * "start X" on its own unless Reply returns null. Play sends scripted inputs and waits for their
 * marker lines. The tests then check the order of the output lines and the plot log the program
 * writes. Some tests build their own story folder through Story and delete it after the Game is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace Tests.EM
{
    // The Experience Manager program run with a story folder; the test plays the game's side of the line protocol:
    // each "start X" is answered "started X" and Reply(X) (by default "succeeded X"; null: no answer).
    sealed class Game : IDisposable
    {
        /// <summary>
        /// The shipped story folder is copied next to the test binaries.
        /// </summary>
        public static readonly string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Story");
        public readonly List<string> lines = new List<string>();
        /// <summary>
        /// Tests replace this; a null reply means the test must send "started" and the outcome
        /// itself.
        /// </summary>
        public Func<string, string> Reply = action => "succeeded " + action;
        /// <summary>
        /// This is the log folder the tests read, under the working folder, ending in the same name
        /// passed to the program as its second argument.
        /// </summary>
        public readonly string logs;
        private readonly string dir;
        private readonly Process process;

        public Game(string story = null)
        {
            // A new folder for each game, so the logs of parallel or earlier runs never mix.
            dir = Path.Combine(Path.GetTempPath(), "em-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            logs = Path.Combine(dir, "Experience Manager Logs", "test");
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExperienceManager.exe");
            string args = string.Format("\"{0}\" test", story ?? shipped);
            // On Unix the .exe is run through mono, with the exe path put in front of the
            // arguments.
            bool mono = Environment.OSVersion.Platform == PlatformID.Unix;
            process = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = dir });
            process.OutputDataReceived += (s, e) =>
            {
                // Data is null once the output stream closes.
                if (e.Data == null) return;
                // PulseAll wakes every WaitFor that is blocked on lines so it can search again.
                lock (lines) { lines.Add(e.Data); Monitor.PulseAll(lines); }
                // Substring(6) drops "start ": "start Give(a)" gives "Give(a)", answered with
                // "started Give(a)" and then the reply.
                string reply = e.Data.StartsWith("start ") ? Reply(e.Data.Substring(6)) : null;
                if (reply != null) { Send("started " + e.Data.Substring(6)); Send(reply); }
            };
            // Without this call OutputDataReceived never fires.
            process.BeginOutputReadLine();
        }

        public int Count { get { lock (lines) return lines.Count; } }
        /// <summary>
        /// Skips the first line of session0.txt; the rest are the committed plot actions.
        /// </summary>
        public string[] Plot { get { return File.ReadAllLines(Path.Combine(logs, "session0.txt")).Skip(1).ToArray(); } }

        public void Send(string line)
        {
            // Send runs on both the test thread and the output handler's thread; the lock keeps
            // their lines from interleaving.
            lock (process) { process.StandardInput.WriteLine(line); process.StandardInput.Flush(); }
        }

        // The number of the first line equal to line from number from on, once it has come out
        public int WaitFor(string line, int from = 0)
        {
            // The argument from may be at most the current line count, or FindIndex throws.
            lock (lines)
            {
                int i;
                while ((i = lines.FindIndex(from, z => z == line)) < 0)
                    Assert.True(Monitor.Wait(lines, 20000), "Timed out waiting for: " + line);
                return i;
            }
        }

        // Sends each input and waits for its marker lines (each input's first string is the input)
        public int Play(params string[][] steps)
        {
            // This is returned as it is when no steps are given.
            int from = Count;
            foreach (var step in steps)
            {
                bool input = step[0].StartsWith("input");
                int sent = input ? Count : 0;
                if (input) Send(step[0]);
                // Each step needs at least one marker, or Max throws; the result is one past the
                // latest marker. For story[6] that is whichever of EnableInput and Give came out
                // last.
                from = step.Skip(1).Max(z => WaitFor(z, sent)) + 1;
            }
            return from;
        }

        public void Dispose()
        {
            // The program is killed if it is still running, then given up to 10 s to exit before
            // its folder is deleted.
            if (!process.HasExited) process.Kill();
            process.WaitForExit(10000);
            Directory.Delete(dir, true);
        }
    }

    public class ExperienceManagerTests
    {
        // The story's set-up, then the inputs that play it to the end, with the lines that show each input was answered
        static readonly string[] setUp = File.ReadAllLines(Path.Combine(Game.shipped, "setup.txt")).Select(z => "start " + z.Replace("*", "")).ToArray();
        static readonly string[][] story =
        {
            new[] { "set-up", setUp.Last() },
            new[] { "input Selected Start", "start ShowNarration()" },
            new[] { "input Talk Grandmother", "start DisableIcon(Talk, Grandmother)" },
            new[] { "input Selected Grandma", "start ShowNarration()" },
            new[] { "input Go Home.Door", "start EnableInput()" },
            new[] { "input arrived Player position Cottage.Exit", "start EnableInput()" },
            new[] { "input Open Crossroads.Gate", "start EnableInput()", "start Give(Merchant,MerchantSword,Guard)" },
            new[] { "input Trade Merchant", "start ShowDialog()" },
            new[] { "input Selected ShowMerchandise", "start ShowList(Merchant, Merchandise)" },
            new[] { "input Buy Medicine", "start Pocket(Player, Medicine)", "start Enter(Guard, Crossroads.Gate)" },
            new[] { "input Open Market.Gate", "start EnableInput()" },
            new[] { "input arrived Player position Crossroads.EastEnd", "start EnableInput()" },
            new[] { "input Open Cottage.Door", "start ShowNarration()" },
        };

        /// <summary>
        /// Each expected line must be found after the previous match; a missing line gives -1 and
        /// fails the check.
        /// </summary>
        static void InOrder(IEnumerable<string> lines, params string[] expected)
        {
            var list = lines.ToList();
            int at = -1;
            foreach (var line in expected)
            {
                int i = list.IndexOf(line, at + 1);
                Assert.True(i > at, "Not in order: " + line);
                at = i;
            }
        }

        [Fact]
        public void E1_StartWritesTheSetUpAndOpensTheLogs()
        {
            using (var game = new Game())
            {
                int end = game.Play(story[0]);
                // The program's first lines are exactly the set-up, in order.
                Assert.Equal(setUp, game.lines.Take(end));
                Assert.Empty(game.Plot);
                Assert.Contains(setUp[0], File.ReadAllLines(Path.Combine(game.logs, "session-plot0.txt")));
            }
        }

        [Fact]
        public void E2_InventoryStartsEachActionAfterTheLastSucceeded()
        {
            using (var game = new Game())
            {
                int from = game.Play(story.Take(4).ToArray());
                // From here the test answers each action by hand.
                game.Reply = action => null;
                game.Send("input Key Inventory");
                foreach (var action in new[] { "ClearList()", "AddToList(PlayerCoin, \"Coin\")", "ShowList(Player, Inventory)" })
                {
                    from = game.WaitFor("start " + action, from) + 1;
                    // The check after 300 ms shows that no later action starts before this one is
                    // answered.
                    Thread.Sleep(300);
                    Assert.Equal(from, game.Count);
                    game.Send("started " + action);
                    game.Send("succeeded " + action);
                }
            }
        }

        [Fact]
        public void E2_FailedActionEndsTheSequenceAndStopsWhatItStarted()
        {
            using (var game = new Game())
            {
                int from = game.Play(story.Take(4).ToArray());
                // Only AddToList fails; ClearList still succeeds through the automatic reply.
                game.Reply = action => (action.StartsWith("AddToList") ? "failed " : "succeeded ") + action;
                game.Send("input Key Inventory");
                int end = game.WaitFor("stop ClearList()", from) + 1;
                Thread.Sleep(300);
                // Exactly six lines follow: both actions start, then each is stopped in reverse
                // order of starting.
                Assert.Equal(new[] { "start ClearList()", "start AddToList(PlayerCoin, \"Coin\")",
                    "@stopped AddToList(PlayerCoin, \"Coin\")", "stop AddToList(PlayerCoin, \"Coin\")", "@stopped ClearList()", "stop ClearList()" },
                    game.lines.Skip(from));
            }
        }

        [Fact]
        public void E3_WalkTheGraphAllowsMovesItAndTheDoorIcons()
        {
            using (var game = new Game())
            {
                int from = game.Play(story.Take(5).ToArray());
                game.Play(story[5]);
                InOrder(game.lines.Skip(from), "start DisableInput()", "start EnableIcon(Open, exit, Crossroads.Gate, \"Go to the market\", True)",
                    "start Exit(Player, Cottage.Exit, true)", "start Enter(Player, Crossroads.EastEnd, true)");
                // Only the player's walk is committed to the plot.
                Assert.Equal(new[] { "walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)" }, game.Plot);
            }
        }

        [Fact]
        public void E3_InputForAWalkTheGraphDoesNotAllowLeavesTheGraph()
        {
            using (var game = new Game())
            {
                int from = game.Play(story.Take(5).ToArray());
                // The gate is opened before arriving at Cottage.Exit; the program answers with
                // narration and commits nothing.
                game.Play(new[] { "input Open Crossroads.Gate", "start ShowNarration()" });
                Assert.DoesNotContain(game.lines.Skip(from), z => z.StartsWith("start Exit") || z.StartsWith("got committed"));
                Assert.Empty(game.Plot);
            }
        }

        [Fact]
        public void E4_GuardWalksOffAfterThePurchaseAndTheStoryIsWon()
        {
            using (var game = new Game())
            {
                game.Play(story);
                InOrder(game.lines, "got committed buy(Player, Medicine, Merchant, PlayerCoin, Market)", "start WalkTo(Guard, Market.Gate)",
                    "got committed walk(Guard, Market, Market.Gate, Crossroads.Gate, Crossroads)", "start Exit(Guard, Market.Gate)",
                    "start Enter(Guard, Crossroads.Gate)", "start SetNarration(You saved your grandmother!)");
                // The whole story commits seven plot actions.
                Assert.Equal(7, game.Plot.Length);
            }
        }

        // A story folder with the shipped set-up, fields and (unless given) bindings
        static string Story(IEnumerable<string> actions, string plotgraph, string bindings = null)
        {
            string folder = Path.Combine(Path.GetTempPath(), "em-story-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (var file in new[] { "setup.txt", "fields.txt", "bindings.json" })
                File.Copy(Path.Combine(Game.shipped, file), Path.Combine(folder, file));
            // Given bindings overwrite the copied bindings.json.
            if (bindings != null) File.WriteAllText(Path.Combine(folder, "bindings.json"), bindings);
            File.WriteAllLines(Path.Combine(folder, "actions.txt"), actions);
            // The plot graph text is written as given, with no added line feed.
            File.WriteAllText(Path.Combine(folder, "plotgraph.csv"), plotgraph);
            return folder;
        }

        [Fact]
        public void E3_StateWithEdgesOverManyLinesAndNoLastLineFeedLeadsToAStateWithoutEdges()
        {
            string walk = "walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)";
            // Every row starts with state 0; the walk's row, "0,0,1", comes last without a closing
            // line feed, and state 1 has no rows of its own.
            string folder = Story(new[] { walk }.Concat(Enumerable.Range(1, 299).Select(i => "wave(Player, " + i + ")")),
                string.Concat(Enumerable.Range(1, 299).Select(i => "0," + i + ",1\n")) + "0,0,1");
            using (var game = new Game(folder))
            {
                game.Play(new[] { "set-up", setUp.Last() }, new[] { "input arrived Player position Cottage.Exit", "start EnableInput()" });
                Assert.Equal(new[] { walk }, game.Plot);
            }
            // The story folder is deleted only after the Game is disposed and the program has
            // exited.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void E3_AttackInputWithThePlaceMatchesThePlotAction()
        {
            string folder = Story(new[] { "attack(Player, Guard, Market)" }, "0,0,1\n");
            using (var game = new Game(folder))
                game.Play(new[] { "set-up", setUp.Last() }, new[] { "input Attack Guard Market", "start Draw(Guard, GuardSword)" });
            Directory.Delete(folder, true);
        }

        [Fact]
        public void E4_CharacterStopsBeforeItsPrimaryWhenThePlayerMovedTheGraphFirst()
        {
            string folder = Story(new[] {
                "walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)", "walk(Guard, Market, Market.Gate, Crossroads.Gate, Crossroads)" },
                "0,0,1\n0,1,2\n1,0,1\n2,0,1\n");
            using (var game = new Game(folder))
            {
                // The Guard's WalkTo gets no answer, so its sequence stays unfinished while the
                // player arrives.
                game.Reply = action => action == "WalkTo(Guard, Market.Gate)" ? null : "succeeded " + action;
                game.Play(new[] { "set-up", "start WalkTo(Guard, Market.Gate)" }, new[] { "input arrived Player position Cottage.Exit", "start EnableInput()" });
                int from = game.Count;
                game.Send("succeeded WalkTo(Guard, Market.Gate)");
                Thread.Sleep(300);
                // Once the player's walk is committed, the Guard's late success produces no
                // further output and commits nothing.
                Assert.Equal(from, game.Count);
                Assert.Equal(new[] { "walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)" }, game.Plot);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void E5_GiveRunsFromTheOperatorBindings()
        {
            using (var game = new Game())
            {
                game.Play(story.Take(7).ToArray());
                InOrder(game.lines, "got committed walk(Player, Crossroads, Crossroads.Gate, Market.Gate, Market)",
                    "start WalkTo(Merchant,Guard)", "start Give(Merchant,MerchantSword,Guard)");
                Assert.Equal("give(Merchant, MerchantSword, Guard, Market)", game.Plot.Last());
            }
        }

        [Fact]
        public void E5_OperatorActionsWithoutArgumentsOrWithDottedOnesRun()
        {
            // Custom bindings: leave runs WalkTo and Exit with both operator arguments, and
            // DisableInput with none.
            string folder = Story(new[] { "leave(Guard, Market.Gate)" }, "0,0,1\n", @"{""player"": ""Player"", ""bindings"": [
                {""operator"": ""leave"", ""actions"": [{""name"": ""WalkTo"", ""arguments"": [0, 1], ""primary"": false},
                {""name"": ""DisableInput"", ""arguments"": [], ""primary"": false}, {""name"": ""Exit"", ""arguments"": [0, 1], ""primary"": true}]}]}");
            using (var game = new Game(folder))
            {
                game.Play(new[] { "set-up", "start Exit(Guard,Market.Gate)" });
                // Operator actions print their arguments joined by "," with no space, so
                // "Market.Gate" stays whole.
                InOrder(game.lines, "start WalkTo(Guard,Market.Gate)", "start DisableInput()", "start Exit(Guard,Market.Gate)");
                Assert.Equal(new[] { "leave(Guard, Market.Gate)" }, game.Plot);
            }
            Directory.Delete(folder, true);
        }

        [Fact]
        public void StreamsAndSequencesEndWhereTheirDataEnds()
        {
            // NewActionStream's files: a state's lines end with "\r\n"
            string dir = Path.Combine(Path.GetTempPath(), "em-stream-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // State 0 gets 301 rows, the first 300 ending in "\n" and the last in "\r\n"; state 3
            // appears only as a target.
            File.WriteAllText(Path.Combine(dir, "plotgraph.csv"), string.Concat(Enumerable.Range(0, 300).Select(i => "0," + i + ",1\n")) + "0,300,2\r\n1,0,3\r\n");
            var stream = new PlotGraph.NewActionStream(Path.Combine(dir, "plotgraph.csv"), Path.Combine(dir, "positions.txt"));
            Assert.Equal(301, stream.Get(0).Length);
            Assert.Equal(new[] { "1,0,3" }, stream.Get(1));
            // A state without rows gives an empty array.
            Assert.Empty(stream.Get(3));
            Directory.Delete(dir, true);

            // a last task that gives an empty action ends the sequence
            var sequence = new Medium.Sequence("s").Add((a, _) => "Wave(Player)").Add((a, _) => "");
            Assert.Equal("Wave(Player)", sequence.Next().Single().action);
            Assert.Null(sequence.Next());
        }
    }
}
