using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

namespace ExperienceManager
{
    /// <summary>
    /// A plot graph operator bound to game actions, one entry of the bindings file:
    /// {"operator": "give", "actions": [{"name": "Give", "arguments": [0, 1, 2], "primary": true}, ...]};
    /// each argument is the index of the operator's argument it takes
    /// </summary>
    internal class Operator
    {
        public string name { get; private set; }
        public List<(string name, List<int> args)> actions { get; private set; }
        // the primary action (its name) and where it stands; -1 if no action is primary
        public string primary { get; private set; }
        public int primaryIndex { get; private set; }

        public Operator(JSONNode binding)
        {
            name = binding["operator"];
            var list = binding["actions"].AsArray.Cast<JSONNode>().ToList();
            // Arguments go through int.Parse, so a non-integer entry throws FormatException.
            actions = list.Select(z => ((string)z["name"], z["arguments"].AsArray.Cast<JSONNode>().Select(a => int.Parse(a.Value)).ToList())).ToList();
            // Only the first action whose "primary" is "true" counts. The result is -1 when there
            // is none, e.g. primary on the first action gives 0.
            primaryIndex = list.FindIndex(z => (string)z["primary"] == "true");
            primary = primaryIndex == -1 ? null : actions[primaryIndex].name;
        }
    }
}
