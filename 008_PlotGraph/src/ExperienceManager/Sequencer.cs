/*
 * Expands a text command into action call strings by looking up the operator named by its first
 * word and filling that operator's actions from the remaining words.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ExperienceManager
{
    public class Sequencer
    {
        private List<Operator> sequences;

        public Sequencer()
        {
            sequences = new List<Operator>();
        }

        internal void Add(Operator step)
        {
            sequences.Add(step);
        }

        internal bool? IsPrimaryAction(string step, string action)
        {
            return sequences.FirstOrDefault(z => z.name.Equals(step))?.primary.Equals(action);
        }

        internal IEnumerable<string> Fetch(string msg, out int primary)
        {
            // Tokens are runs of letters, digits and dots, or double-quoted strings kept with
            // their quotes.
            var args = Regex.Matches(msg, @"([A-Za-z0-9.]+|""[^""]*"")");
            List<string> arguments = new List<string>();
            for (int i = 1; i < args.Count; i++)
            {
                arguments.Add(args[i].Value);
            }
            return Fetch(args[0].Value, arguments, out primary);
        }

        //'argument' indicates value in args identified by args[value]
        private IEnumerable<string> Fetch(string name, List<string> args, out int primary)
        {
            var seq = sequences.FirstOrDefault(z => z.name.Equals(name));
            if (seq == null)
            {
                primary = -1;
                return null;
            }

            primary = seq.primaryIndex;
            // Each action argument is an index into args: for `walk bob "the door"`, indices 1,0
            // give name("the door",bob).
            return seq.actions.Select(action => string.Format("{0}({1})",
                action.name, string.Join(",", action.args.Select(arg => args[arg]))));
        }
    }
}
