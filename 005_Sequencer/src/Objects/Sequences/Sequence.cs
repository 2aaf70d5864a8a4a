/*
 * Holds an ordered list of tasks plus the argument names they refer to, and steps through them to
 * produce action texts. Arguments are named when the sequence is built, tasks refer to them by
 * name, and Ground supplies the actual values before Next runs tasks one at a time against the
 * shared database. Next keeps its position between calls, so repeated calls walk the tasks in
 * order and return null once the end is passed. A condition set with If decides, via Satisfied,
 * whether the sequence applies to a given database and argument list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    /// <summary>
    /// An ordered series of tasks that produce actions from grounded arguments
    /// </summary>
    public class Sequence : List<Task>
    {
        /// <summary>
        /// Index of the next task Next will run; Reset or running past the end sets it back to 0.
        /// </summary>
        private int current;
        private List<string> args;
        private List<string> groundedArguments;
        private Func<string[], List<Argument>> index;
        private Func<Database, List<string>, bool> condition;

        public string name { get; set; }
        public Database database { get; set; }
        /// <summary>
        /// Position of the first task added as primary; -1 while none has been.
        /// </summary>
        public int primary = -1;

        public Sequence(Sequence sequence)
        {
            name = sequence.name;
            // The argument lists are copied, but the tasks, condition and database are shared with
            // the source, and current starts at 0.
            groundedArguments = new List<string>(sequence.groundedArguments);
            primary = sequence.primary;
            args = new List<string>(sequence.args);
            index = sequence.index;
            condition = sequence.condition;
            database = sequence.database;
            foreach (var task in sequence)
            {
                base.Add(task);
            }
        }

        public Sequence(string name, params string[] args)
        {
            this.name = name;
            groundedArguments = new List<string>();
            this.args = args.ToList();
            condition = (a, b) => true;
            // Map argument names to their positions; anything else stays a literal
            index = list => list.Select(z => this.args.IndexOf(z) > -1 ? new Argument(this.args.IndexOf(z)) : new Argument(z)).ToList();
        }

        internal Sequence If(Func<Database, bool> condition)
        {
            this.condition = (a, b) => condition(a);
            return this;
        }

        internal Sequence If(Func<Database, List<string>, bool> condition)
        {
            this.condition = condition;
            return this;
        }

        internal bool Satisfied(Database database, List<string> list)
        {
            try
            {
                // A condition that indexes past the end of the argument list counts as not
                // satisfied instead of throwing.
                return condition(database, list);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        public Sequence Ground(IEnumerable<string> args)
        {
            groundedArguments = args.Select(z => z.Trim()).ToList();
            return this;
        }

        public void Reset()
        {
            current = 0;
        }

        public bool Matches(string input)
        {
            return name.ToLower().Equals(input.ToLower());
        }

        public Sequence DontWait()
        {
            // Marks only the most recently added task.
            this.Last().dontwait = true;
            return this;
        }

        public Sequence Add(string text, bool isPrimary = false, params string[] args)
        {
            if (isPrimary && primary == -1)
            {
                // Count before adding is the new task's index, so the first primary task wins and
                // later ones are ignored.
                primary = Count;
            }
            // With sequence args ("item", "place"), task arguments ("place", "door") become a
            // position 1 argument and a literal "door".
            base.Add(new Task(text, index(args)));
            return this;
        }

        public Sequence Add(Action<List<string>, Database> action, params string[] args)
        {
            base.Add(new Task(action, index(args)));
            return this;
        }

        public Sequence Add(Func<List<string>, Database, List<string>> function, bool isPrimary = false, params string[] args)
        {
            if (isPrimary && primary == -1)
            {
                primary = Count;
            }
            base.Add(new Task(function, index(args)));
            return this;
        }

        public Sequence Add(Func<List<string>, Database, string> function, bool isPrimary = false, params string[] args)
        {
            if (isPrimary && primary == -1)
            {
                primary = Count;
            }
            base.Add(new Task(function, index(args)));
            return this;
        }

        // Run tasks until one produces actions; wraps around to the start at the end
        public List<UnityAction> Next()
        {
            List<string> actions = null;
            do
            {
                if (current >= Count)
                {
                    current = 0;
                    actions = null;
                    break;
                }
                // Tasks giving null, no actions or an empty first action are skipped; passing the
                // end resets to the first task and returns null.
                actions = this[current++].Do(groundedArguments, database);
            } while (actions == null || actions.Count == 0 || actions[0].Equals(string.Empty));

            if (actions == null)
            {
                return null;
            }
            // current has already moved past the producing task, so current - 1 supplies that
            // task's dontwait flag.
            return actions.Select(z => new UnityAction(z.Trim(), this[current - 1].dontwait)).ToList();
        }

        public override string ToString()
        {
            string text = string.Format("{0}(", name.ToLower());
            foreach (var argument in groundedArguments)
            {
                text += argument;
                text += ", ";
            }
            if (text.Contains(','))
            {
                // Drops the trailing ", ", so grounded ["key", "door"] on name Take gives
                // take(key, door), and no arguments gives take().
                text = text.Substring(0, text.Length - 2);
            }
            text += ")";
            return text;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
