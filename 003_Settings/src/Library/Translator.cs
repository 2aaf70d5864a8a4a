/*
 * Base for translators that turn a path into a list of actions. GetTypes parses type definitions,
 * and the result is cached in a static field shared by every translator instance and subclass, so
 * the first translator that reads collection decides the types that all later ones use. GetActions
 * reads collection before enumerating Actions, so the types exist before any action looks them up.
 */
namespace Library
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public abstract class Translator
    {
        protected string path;
        private static TypeCollection _collection;
        public Translator(string path) { this.path = path; }
        
        /// <summary>
        /// Returns null when the type parse returned null; a null result is not cached, so the next
        /// call parses again.
        /// </summary>
        public List<Action> GetActions() { return (collection == null) ? null : Actions().ToList(); }
        protected abstract IEnumerable<Action> Actions();

        protected TypeCollection collection { get { return _collection ?? (_collection = GetTypes()); } }
        public TypeCollection GetTypes()
        {
            TypeCollection types = new TypeCollection();
            List<string> lines = File.ReadAllLines(path).ToList<string>();
            List<string> types_lines = lines.Where(z => z.StartsWith("type")).ToList();

            foreach (string line in types_lines)
            {
                var words = line.Replace(",", string.Empty).Replace(";", string.Empty).Split(' ');
                types.Add(words[1]);
                // The constants of a type come from lines that start with its name and contain no
                // '(' : the text after the first ':' without the final character, neither split
                // nor trimmed, so 'robot: r1;' gives ' r1'.
                types[words[1]].Add(lines.Where(z => z.StartsWith(words[1]) && !z.Contains('('))
                                      .Select(z => z.Substring(z.IndexOf(':') + 1, z.Length - 2 - z.IndexOf(':'))));
            }
            foreach (string line in types_lines)
            {
                var words = line.Replace(",", string.Empty).Replace(";", string.Empty).Split(' ');
                // Words from index 3 on name parents: for 'type robot - agent', robot becomes a
                // child of agent, and agent is added even if it has no type line of its own; the
                // third word is never read.
                for (int j = 3; j < words.Length; j++)
                {
                    types.Add(words[j]);
                    if (types[words[j]] == null) return null;
                    types[words[j]].Add(types[words[1]]);
                }
            }
            return types;
        }
    }
}
