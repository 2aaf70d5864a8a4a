/*
 * Replays a recorded tab-separated log against the experience manager. One thread appends every
 * incoming console line to a synchronized list, and another walks the log entries. It resends
 * logged "started" commands as "start" lines, spaced by their original timestamps, and waits for
 * each logged "succeeded" line to come back. Logged failures become "stop" lines, and player
 * movement becomes WalkToSpot commands. At the end it shows a narration, waits for a cancel, asks
 * to quit, and waits for a reset line before ending its thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.IO;

namespace Renlavex.Api
{
    class Replay : Communication
    {
        /// <summary>
        /// Every line read from the experience manager; Main appends to it, and Start polls it and
        /// removes entries.
        /// </summary>
        private ArrayList console;
        private string path;
        /// <summary>
        /// Log timestamp of the last resent command.
        /// </summary>
        private DateTime lastStamp;
        /// <summary>
        /// Real time at which that command was sent; it stays at its default until the first send.
        /// </summary>
        private DateTime lastActualTime;
        /// <summary>
        /// The "Player arrived" entry already walked to by a "Player started" lookahead, so it is
        /// not walked again when the loop reaches it.
        /// </summary>
        private Entry arrivedMsg;
        public Replay(string path) : base(path)
        {
            this.path = path;
            new Thread(Main).Start();
        }

        private void Main()
        { // Read all lines.
            console = ArrayList.Synchronized(new ArrayList());
            new Thread(Start).Start();
            // No line is filtered, so the waits below match against everything received.
            while (true)
                console.Add(ConsoleExperienceManager.Console.ReadLine());
        }

        /// <summary>
        /// True once at least span has passed since previous.
        /// </summary>
        private bool TimeDifference(DateTime previous, TimeSpan span)
        {
            return DateTime.Now.Subtract(previous) >= span;
        }
        private void Start()
        {
            try
            {
                // Initial sanity check and return.
                if (path == null)
                    throw new InvalidOperationException("There is no path specified");
                if (!File.Exists(path))
                    throw new InvalidOperationException("There is no log file at the specified path");
                // Read all lines.
                var lines = File.ReadAllLines(path).Skip(1).ToList();
                // Only lines containing a tab become entries, so each entry has both a time and an
                // action.
                var entries = lines.Where(z => z.Contains('\t')).Select(z => new Entry(z)).ToList();
                for (int j = 0; j < entries.Count; j++)
                {
                    var entry = entries[j];
                    if (IgnoreList(entry.action))
                        continue;
                    if (entry.action.StartsWith("started"))
                    {// We got to wait for the prevous call start message to time out.
                        var log = Start(entry.action);
                        // The default DateTime has year 1, so the first command is sent at once.
                        // Later ones wait until the real gap since the last send matches the
                        // logged gap, so starts logged three seconds apart go out three seconds
                        // apart.
                        if (lastActualTime.Year > 1)
                            while (!TimeDifference(lastActualTime, entry.stamp.Subtract(lastStamp))) { }
                        ConsoleExperienceManager.Console.WriteLine(log);
                        lastStamp = entry.stamp;
                        lastActualTime = DateTime.Now;
                        continue;
                    }
                    // A logged success is reproduced by waiting for the identical line from the
                    // experience manager and then consuming it.
                    if (entry.action.StartsWith("succeeded"))
                    {
                        ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + entry.action);
                        while (!console.Contains(entry.action)) { }
                        ConsoleExperienceManager.Console.WriteLine("@Received for: " + entry.action);
                        console.Remove(entry.action);
                        continue;
                    }
                    // A logged failure is replayed as a stop of the same command.
                    if (entry.action.StartsWith("failed"))
                    {
                        var log = Fail(entry.action);
                        ConsoleExperienceManager.Console.WriteLine(log);
                        continue;
                    }
                    // Looks ahead for where this walk ended, at the next "Player stopped" or
                    // "Player arrived" entry. It gives up if a "started" command mentioning Player
                    // comes first. When an end is found, the player walks to that entry's
                    // coordinates and the replay waits for the walk to succeed.
                    if (entry.action.StartsWith("Player started"))
                    {
                        int index = j;
                        while (index < entries.Count && !entries[index].action.StartsWith("Player arrived") && !entries[index].action.StartsWith("Player stopped")
                            && !(entries[index].action.StartsWith("started") && entries[index].action.Contains("Player")))
                            index++;
                        if (index < entries.Count && (entries[index].action.StartsWith("Player stopped") || entries[index].action.StartsWith("Player arrived")))
                        {
                            if (entries[index].action.StartsWith("Player arrived"))
                                arrivedMsg = entries[index];
                            string[] coordinates = GetCoordinates(entries[index].action).Select(z => z.ToString()).ToArray();
                            // The string array fills the three placeholders, and any extra
                            // coordinates are ignored.
                            ConsoleExperienceManager.Console.WriteLine(string.Format("start WalkToSpot(Player, {0}, {1}, {2})", coordinates));
                            string succeeded = string.Format("succeeded WalkToSpot(Player, {0}, {1}, {2})", coordinates);
                            ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + succeeded);
                            while (!console.Contains(succeeded)) { }
                            ConsoleExperienceManager.Console.WriteLine("@Received for: " + succeeded);
                            console.Remove(succeeded);
                        }
                        continue;
                    }
                    if (entry.action.StartsWith("Player arrived"))
                    {
                        // Reference comparison: only an arrival that a lookahead has not already
                        // used triggers its own walk.
                        if (entry != arrivedMsg)
                        {
                            string[] coordinates = GetCoordinates(entry.action).Select(z => z.ToString()).ToArray();
                            ConsoleExperienceManager.Console.WriteLine(string.Format("start WalkToSpot(Player, {0}, {1}, {2})", coordinates));
                            string succeeded = string.Format("succeeded WalkToSpot(Player, {0}, {1}, {2})", coordinates);
                            ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + succeeded);
                            while (!console.Contains(succeeded)) { }
                            ConsoleExperienceManager.Console.WriteLine("@Received for: " + succeeded);
                            console.Remove(succeeded);
                        }
                        continue;
                    }
                }
                ConsoleExperienceManager.Console.WriteLine("start SetNarration('Log Replay Completed')");
                while (!console.Contains("succeeded SetNarration('Log Replay Completed')")) { }
                ConsoleExperienceManager.Console.WriteLine("start ShowNarration()");
                while (!console.Contains("input Cancel")) { }
                ConsoleExperienceManager.Console.WriteLine("start Quit()");
                while (!console.Contains("input Reset")) { }
                Thread.CurrentThread.Abort();
            }
            catch (Exception e)
            {
                // Errors, including a missing path or log file, are written back to the experience
                // manager as message and stack trace.
                ConsoleExperienceManager.Console.WriteLine(e.Message + "@" + e.StackTrace);
                return;
            }
        }
        /// <summary>
        /// Entries whose text contains any of these words anywhere are skipped during replay.
        /// </summary>
        private bool IgnoreList(string log)
        {
            List<string> ignore = new List<string>();
            ignore.Add("EnableIcon");
            ignore.Add("DisableIcon");
            ignore.Add("EnableInput");
            return ignore.Any(z => log.Contains(z));
        }
        /// <summary>
        /// Swaps the first word for "start": "started Say(NPC, Hi)" becomes "start Say(NPC, Hi)".
        /// </summary>
        private string Start(string log)
        {
            return string.Format("start{0}", log.Substring(log.IndexOf(' ')));
        }

        /// <summary>
        /// Swaps the first word for "stop": "failed Say(NPC, Hi)" becomes "stop Say(NPC, Hi)".
        /// </summary>
        private string Fail(string log)
        {
            return string.Format("stop{0}", log.Substring(log.IndexOf(' ')));
        }

        /// <summary>
        /// Builds "start Name(" from the non-space run that follows a space and precedes "(" in
        /// msg. It then appends each match value, trimmed, wrapped in single quotes when it
        /// contains a space, and separated by commas.
        /// </summary>
        private string Reconstruct(string msg, List<Match> group)
        {
            string command = string.Format("start {0}(", Regex.Match(msg, @"(?<= )\S+(?=\()").Value);
            for (int i = 0; i < group.Count; i++)
            {
                Match m = group[i];
                string argument = m.Value.Trim();
                if (argument.Contains(' '))
                {
                    argument = string.Format("'{0}'", argument);
                }
                command += argument;
                if (i + 1 < group.Count)
                {
                    command += ", ";
                }
            }
            command += ")";
            return command;
        }

        /// <summary>
        /// Splits the text at parentheses and commas and keeps, in order, every piece that parses
        /// as a float. "Player arrived (1.5, 0, -2)" gives 1.5, 0 and -2, since float.TryParse
        /// accepts leading spaces.
        /// </summary>
        private List<float> GetCoordinates(string log)
        {
            List<float> floats = new List<float>();
            MatchCollection matches = Regex.Matches(log, @"[^\(\),]+");
            for (int i = 0; i < matches.Count; i++)
            {
                float point = 0;
                if (float.TryParse(matches[i].Value, out point))
                {
                    floats.Add(point);
                }
            }
            return floats;
        }

        /// <summary>
        /// One log line: the text before the first tab is the timestamp, and the next field is the
        /// action.
        /// </summary>
        public class Entry
        {
            public string action { get; set; }
            public DateTime stamp { get; set; }
            public Entry(string line)
            {
                var split = line.Split('\t');
                action = split[1];
                try
                {
                    stamp = Convert.ToDateTime(split[0]);
                }
                catch
                {
                    // An unparsable timestamp falls back to the current time.
                    stamp = DateTime.Now;
                }
            }
            public Entry(string action, DateTime stamp)
            {
                this.action = action;
                this.stamp = stamp;
            }
        }
    }
}
