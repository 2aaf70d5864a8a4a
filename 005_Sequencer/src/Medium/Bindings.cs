/*
 * Maps input event keys to rules that test incoming strings. Each binding stores its key and its
 * value pattern. It also stores the lowercased word after "input" as its name, plus functions that
 * pull extra values from the database. Lookups try an exact case-insensitive key match first and
 * otherwise fall back to the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Medium
{
    internal class Bindings : List<Binding>
    {
        private Database database;
        public Bindings(Database database)
        {
            this.database = database;
        }

        internal Bindings Add(string key, string value, params Func<Database, string>[] args)
        {
            // For "input Key Space" the stored name is "key".
            this.Add(new Binding { key = key, value = value, args = args, name = Regex.Match(key.ToLower(), @"(?<=input\s)\S+").Value });
            return this;
        }

        /// <summary>
        /// Arrived, exited and selected events need the full key to match, ignoring case. Every
        /// other event only needs the word after "input" to match a binding name.
        /// </summary>
        internal bool Contains(string key)
        {
            if (key.ToLower().Contains("arrived") || key.ToLower().Contains("exited"))
            {
                return this.Any(z => z.key.ToLower().Equals(key.ToLower()));
            }
            else if (key.ToLower().Contains("selected"))
            {
                return this.Any(z => z.key.ToLower().Equals(key.ToLower()));
            }
            else
            {
                string keyString = Regex.Match(key.ToLower(), @"(?<=input\s)\S+").Value;
                return this.Any(z => z.name.Equals(keyString));
            }
        }

        /// <summary>
        /// Returns a predicate for the key. SingleOrDefault throws if more than one binding has the
        /// same key, and the First fallback throws if no name matches either. A value containing
        /// '*' becomes a prefix test with the stars removed.
        /// </summary>
        internal Func<string, bool> this[string key]
        {
            get
            {
                Binding binding = this.SingleOrDefault(z => z.key.ToLower().Equals(key.ToLower()));
                if (binding == null || binding.value.Contains("*"))
                {
                    if (binding == null)
                    {
                        binding = this.First(z => z.name.Equals(Regex.Match(key.ToLower(), @"(?<=input\s)\S+").Value));
                    }
                    if (binding.value.Contains("*"))
                    {
                        return a => a.StartsWith(binding.value.Replace("*", string.Empty));
                    }
                    else
                    {
                        // Only a binding found through the name fallback without a wildcard gets
                        // its placeholders filled from the key and the database.
                        return a => a.Equals(Process(key, binding).ToLower());
                    }
                }
                else
                {
                    // The predicate compares against the lowercased value, so callers must pass
                    // lowercase text to get a match.
                    return a => a.Equals(binding.value.ToLower());
                }
            }
        }

        private string Process(string key, Binding binding)
        {
            string value = binding.value;
            // Captures each word after "input" and the event word, so "input Talk Bob" gives one
            // capture, Bob.
            Group group = Regex.Match(key, @"(?<=input\s\S+\s)(?<args>\S+(?:\s*))+").Groups["args"];

            for (int i = 0; i < group.Captures.Count; i++)
            {
                if (value.Contains("{" + i.ToString() + "}"))
                {
                    value = value.Replace("{" + i.ToString() + "}", group.Captures[i].Value.Trim());
                }
            }

            // Placeholders left after key substitution are numbered on from the capture count and
            // filled in order by the binding's functions. For example, with value "{0} {1}" and
            // one capture, {1} takes args[0](database), and missing functions throw.
            int count = value.Count(z => z.Equals('{'));
            for (int i = 0; i < count; i++)
            {
                if (binding.args.Length <= i)
                {
                    throw new ArgumentOutOfRangeException(string.Format("Not enough arguments have been provided for this binding '{0}'", binding.key));
                }
                value = value.Replace("{" + (i + group.Captures.Count).ToString() + "}", binding.args[i].Invoke(database));
            }
            return value;
        }
    }

    class Binding
    {
        public string name { get; set; }
        public string key { get; set; }
        public string value { get; set; }
        public Func<Database, string>[] args { get; set; }
    }
}
