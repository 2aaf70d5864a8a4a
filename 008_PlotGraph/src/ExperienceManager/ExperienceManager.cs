using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Medium;
using PlotGraph;
using SimpleJSON;

namespace ExperienceManager
{
    /// <summary>
    /// Runs a story against the game: writes "start"/"stop" lines on stdout and reads the game's lines on stdin.
    /// Arguments: [story folder (default: Story beside the program)] [log id (default: the time)]
    /// </summary>
    public static class ExperienceManager
    {
        private static Graph graph;
        private static Database database;
        private static Sequencer sequencer;
        private static ProcessCore core;
        private static string player;
        // the character's plot action running, the ones tried in this plot state, and the sequences that committed
        private static SequenceProcessor character;
        private static List<string> tried = new List<string>();
        private static List<SequenceProcessor> committed = new List<SequenceProcessor>();

        public static void Main(string[] args)
        {
            // With no arguments, the story is read from "Story" beside the program and the log id
            // is the current time.
            string story = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Story");
            string id = args.Length > 1 ? args[1] : DateTime.Now.ToString("yyyyMMdd-HHmmss");
            graph = new Graph(Path.Combine(story, "plotgraph.csv"), Path.Combine(story, "actions.txt"),
                Path.Combine(story, "positions.txt"), "session", id);
            database = new Database(Path.Combine(story, "fields.txt"));
            var setup = File.ReadAllLines(Path.Combine(story, "setup.txt")).ToList();
            database.Initialize(setup);

            sequencer = new Sequencer();
            var bindings = JSON.Parse(File.ReadAllText(Path.Combine(story, "bindings.json")));
            player = bindings["player"];
            foreach (JSONNode binding in bindings["bindings"].AsArray)
            {
                sequencer.Add(new Operator(binding));
            }

            core = new ProcessCore();
            // the characters wait for the world's set-up
            character = new SequenceProcessor(core, setup.Concat(database.Update(graph.Actions())).ToList(), null, null);
            RunCharacter();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Logger.WritePlot(DateTime.Now + "\t" + line);
                if (line.StartsWith("input "))
                {
                    // Player input with no matching sequence is ignored. A sequence that does
                    // match runs with player = true, so it continues past its primary action.
                    var sequence = database.Get(line, graph.Actions());
                    if (sequence != null)
                        new SequenceProcessor(core, new Sequence(sequence), null, null, true);
                }
                else if (line.StartsWith("started ") || line.StartsWith("succeeded ") || line.StartsWith("failed "))
                {
                    core.Process(new StatusMessage(line));
                }
                // Every line, whatever it was, gives the characters a chance to start their next
                // plot action.
                RunCharacter();
            }
        }

        // Called before a sequence's primary action: its plot action moves the graph if the graph allows it
        internal static bool SetCommitted(SequenceProcessor processor)
        {
            if (!Commit(processor.ToString()))
                return false;
            committed.Add(processor);
            return true;
        }

        // The player's sequences go on past their primary action; a character's only if its plot action committed
        internal static bool GetPermission(bool player, SequenceProcessor processor)
        {
            // Remove runs first, so a committed entry is used up once even for the player.
            return committed.Remove(processor) || player;
        }

        private static bool Commit(string action)
        {
            if (graph.Navigate(action) == null)
                return false;
            // Once the graph moves, actions tried in the old state may be picked again.
            tried.Clear();
            new SequenceProcessor(core, database.Update(graph.Actions()), null, null);
            return true;
        }

        // Starts the characters' plot action of highest priority that the graph offers, one at a time
        private static void RunCharacter()
        {
            if (character != null && character.state != SequenceProcessor.ProcessorState.Completed)
                return;
            var action = graph.Actions()
                .Where(z => !tried.Contains(z) && z.Substring(z.IndexOf('(') + 1).Split(',', ')')[0].Trim() != player)
                .OrderByDescending(graph.GetPriority).FirstOrDefault();
            if (action == null)
                return;
            // The action is marked as tried before it runs, so one that fails is not picked again
            // in this plot state.
            tried.Add(action);
            var sequence = database.Get(action);
            // Operate can return null. In that case character is null, and the next RunCharacter
            // picks another action.
            character = sequence != null ? new SequenceProcessor(core, new Sequence(sequence), null, null) : Operate(action);
        }

        // A plot action that the Database has no sequence for runs from its operator's bindings;
        // its plot action commits before the primary action
        private static SequenceProcessor Operate(string action)
        {
            int primary;
            // The "*" makes each action wait for its "succeeded" line before the next one starts.
            var list = sequencer.Fetch(action, out primary)?.Select(z => z + "*").ToList();
            if (list == null)
                return null;
            // With no primary action (-1) or the primary at 0, the plot action commits first and
            // then every action runs.
            if (primary <= 0)
                return Commit(action) ? new SequenceProcessor(core, list, null, null) : null;
            // The actions before the primary run first. When they finish, the commit decides
            // whether the rest runs. If it fails, the rest is dropped.
            return new SequenceProcessor(core, list.Take(primary).ToList(), null, _ =>
            {
                if (Commit(action))
                    character = new SequenceProcessor(core, list.Skip(primary).ToList(), null, null);
            });
        }
    }
}
