/*
 * Reads a domain text file line by line. GetAgents lists the names declared for the child types of
 * a given type, and Actions turns each action or axiom line into a MacroAction whose argument
 * types come from the shared TypeCollection. Both read the file only when enumerated and yield
 * nothing if it is missing.
 */
using System;

namespace Library
{
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class DomainTranslator : Translator
    {
        public DomainTranslator(string path) : base(path) { }
        public IEnumerable<string> GetAgents(string agent)
        {
            if (!File.Exists(path)) yield break;
            // collection[agent] throws for an unknown type. A line is kept when it starts with the
            // name of any direct child of that type, and the text between its first ':' and first
            // ';' is returned trimmed: with a child named robot, 'robot: r1;' gives 'r1'.
            foreach(var entry in from entry in File.ReadAllLines(path).ToList().Where(z => collection[agent].Children.Any(x => z.StartsWith(x.name)))
                                 select entry)
                                 yield return entry.Substring(entry.IndexOf(":") + 1, entry.IndexOf(";") - 1 - entry.IndexOf(":")).Trim();
        }

        protected override IEnumerable<Action> Actions()
        {
            if (!File.Exists(path)) yield break;
            foreach(var entry in from entry in File.ReadAllLines(path).ToList().Where(z => z.StartsWith("action") || z.StartsWith("axiom"))
                                 let matches_collection = Regex.Matches(entry, "([A-Za-z0-9_]+)") 
                                 select new { entry, matches_collection })
            {
                // Token 0 is the keyword and token 1 the action name; the tokens after them are
                // read as type-title pairs, so 'action move(robot r, place p)' gives move with
                // arguments (robot, r) and (place, p), and each type name is looked up in
                // collection, which throws if it is unknown.
                if (entry.matches_collection.Count >= 2)
                {
                    List<Argument> args = new List<Argument>();
                    for (int j = 2; j < entry.matches_collection.Count; j += 2) 
                        args.Add(new Argument(collection[entry.matches_collection[j].Value], entry.matches_collection[j + 1].Value));
                    yield return new MacroAction(entry.matches_collection[1].Value, args);
                }
            }
        }
    }
}
