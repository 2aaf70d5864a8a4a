/*
 * Keeps a list of sequences that share one database and picks the one that fits an incoming
 * string. Strings containing "input" are parsed as input events and all other strings are parsed
 * as action calls. In both cases a name and argument list are taken from the string. The first
 * sequence that is satisfied for those arguments and matches the name is returned, grounded with
 * the arguments and reset.
 */
using System;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace Medium
{
    public class ActionSequences : List<Sequence>
    {
        Database database;
        /// <summary>
        /// This hides List.Add instead of overriding it, so a sequence added through a plain
        /// List&lt;Sequence&gt; reference does not get the database attached.
        /// </summary>
        public new void Add(Sequence sequence)
        {
            sequence.database = this.database;
            base.Add(sequence);
        }

        public ActionSequences(Database database)
        {
            this.database = database;
        }

        internal Sequence Get(string input)
        {
            Sequence sequence = null;
            if (input.Contains("input"))
            {
                sequence = this.GetInput(input);
            }
            else
            {
                sequence = this.GetAction(input);
            }
            // Reset is skipped when no sequence fits, and null is returned.
            sequence?.Reset();
            return sequence;
        }

        private Sequence GetInput(string input)
        {
            // The fixed input forms put the whole event text in group b and leave group a empty.
            // The last alternative puts "input" and the next word in b and each later word in a,
            // so "input Talk Bob Alice" gives b "input Talk" and arguments Bob and Alice.
            Match match = Regex.Match(input,
                @"(?<b>input\sarrived\s\S+\sposition\s\S+)|"
                + @"(?<b>input\sexited\s\S+\sposition\s\S+)|"
                + @"(?<b>input\sSelected\s\S+)|"
                + @"(?<b>input\sKey\s\S+)|"
                + @"(?<b>input\sClose Narration)|"
                + @"(?<b>input\sClose List)|"
                + @"(?<b>input\sClose Credits)|"
                + @"(?<b>input\s\S+)\s(?:(?<a>\S+)\s*)+");
            IEnumerable<string> args = GetArgs(match.Groups["a"].Captures);
            return this.FirstOrDefault(z => z.Satisfied(database, args.ToList()) && match.Groups["b"] != null && match.Groups["b"].Captures.Count > 0 && z.Matches(match.Groups["b"].Captures[0].Value))?.Ground(args);
        }
        
        private Sequence GetAction(string input)
        {
            // Splits on parentheses and commas, so "Walk(Bob, Hall)" yields "Walk", "Bob" and "
            // Hall". The first piece is the name and the rest become arguments.
            MatchCollection matches = Regex.Matches(input, @"[^\(,\)]+");
            if (matches.Count > 0)
            {
                string name = matches[0].Value;
                IEnumerable<string> args = GetArgs(matches);
                return this.FirstOrDefault(z => z.Satisfied(database, args.ToList()) && z.Matches(name))?.Ground(args);
            }
            return null;
        }

        IEnumerable<string> GetArgs(MatchCollection captures)
        {
            // Starts at 1 because match 0 is the action name.
            for (int i = 1; i < captures.Count; i++)
            {
                yield return captures[i].Value.Trim();
            }
        }

        IEnumerable<string> GetArgs(CaptureCollection captures)
        {
            foreach (Capture capture in captures)
            {
                yield return capture.Value.Trim();
            }
        }
    }
}
