/*
 * Loads binding definitions from a .json file into sequences. Each entry under "bindings" names an
 * operator and its actions. Known actions are found by name and turned into steps with a primary
 * flag and argument bindings. Parse resolves operators to MacroActions and also returns the
 * "player" value, while ParseInput keeps each operator as a plain name.
 */
using Library;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Action = Library.Action;

namespace Correlator {
    public class JsonReader {

        private JSONNode CheckFile(string path){
            JSONNode node;
            // A missing file throws InvalidOperationException whatever its name; an existing file
            // without the .json ending throws FormatException.
            if(File.Exists(path)){
                if (!path.EndsWith(".json")) {
                    throw new FormatException("The selected file is not in json format.");
                }
                node = JSON.Parse(File.ReadAllText(path));
            } else {
                throw new InvalidOperationException("The specified file does not exist.");
            }
            return node;
        }

        public List<Sequence<MacroAction>> Parse(string path, IEnumerable<Action> operators, IEnumerable<Action> actions, out string player) {
            return Parse(CheckFile(path), operators, actions, out player);
        }

        private List<Sequence<MacroAction>> Parse(JSONNode node, IEnumerable<Action> operators, IEnumerable<Action> actions, out string player){
            if (node != null) {
                var sequences = new List<Sequence<MacroAction>>();
                //determine operator for each action
                player = node.AsObject["player"];
                foreach (JSONNode op in node.AsObject["bindings"].AsArray) {
                    // Unknown operators are skipped. Single throws when two known operators share
                    // the same name.
                    if (operators.Any(z => z.name.Equals(op["operator"].Value))) {
                        sequences.Add(new Sequence<MacroAction>((MacroAction)operators.Single(x => x.name.Equals((string)op["operator"]))));
                        AddActions(op, sequences.Last(), actions);

                    }
                }
                return sequences;
            }
            // A null parse result gives an empty list and a null player.
            player = null;
            return new List<Sequence<MacroAction>>();
        }

        private void AddActions<T>(JSONNode op, Sequence<T> sequence, IEnumerable<Action> actions) {
            foreach (JSONNode action in op["actions"].AsArray) {
                // Action names not among the known actions are skipped.
                if (actions.Any(z => z.name.Equals(action["name"].Value))) {
                    sequence.Add(new UAction((MicroAction)actions.Single(x => x.name.Equals(action["name"].Value))));
                    // A step is primary only when the value is exactly "true".
                    sequence.steps.Last().primary = (string)action["primary"] == "true";
                    // Macro headers get type-checked index bindings; string headers get only
                    // constant bindings.
                    if (sequence.header is MacroAction) AddBindings(action["arguments"], sequence.steps.Last(), sequence.header as MacroAction);
                    else AddBindings(action["arguments"], sequence.steps.Last(), sequence.header.ToString());
                }
            }
        }

        private void AddBindings(JSONNode arguments, UAction uAction, MacroAction op) {
            // Pairs JSON values with step arguments by position, up to the shorter of the two
            // lists; extra values or arguments are ignored.
            for (int i = 0; i < Math.Min(uAction.action.args.Count(), arguments.AsArray.Count); i++) {
                int index = 0;
                // A numeric value refers to an operator argument. It is bound only when it is
                // below the operator's argument count and the types match; otherwise the argument
                // stays unbound. For ["0","north"], argument 0 may bind to operator argument 0,
                // and argument 1 gets the constant "north".
                if (int.TryParse(arguments.AsArray[i].Value, out index)) {
                    if(index < op.args.Count() && op.args.ElementAt(index).Matches(uAction[i].argument)){
                        uAction[i].Binding(index);
                    }
                } else {
                    uAction[i].Binding(arguments.AsArray[i].Value);
                }
            }
        }

        private void AddBindings(JSONNode arguments, UAction uAction, string op) {
            for (int i = 0; i < Math.Min(uAction.action.args.Count(), arguments.AsArray.Count); i++) {
                // Each value is bound as text, numeric or not.
                uAction[i].Binding(arguments.AsArray[i].Value);
            }
        }

        internal List<Sequence<string>> ParseInput(string bindings, IEnumerable<Action> actions) {
            JSONNode node = CheckFile(bindings);
            if (node != null) {
                var sequences = new List<Sequence<string>>();
                foreach (JSONNode op in node.AsObject["bindings"].AsArray) {
                    // The operator name is taken as it stands, with no lookup, so each entry
                    // produces a sequence.
                    sequences.Add(new Sequence<string>(op["operator"].Value));
                    AddActions(op, sequences.Last(), actions);

                }
                return sequences;
            }
            return new List<Sequence<string>>();
        }
    }
}
