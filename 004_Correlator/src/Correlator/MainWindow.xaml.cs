/*
 * Lets a user bind each operator of a domain file, and each input sequence read from the bindings
 * file, to an ordered list of game-action steps, then saves these bindings back to the file as
 * JSON. The constructor loads the operators, agents, game actions and any saved sequences.
 * Selecting an operator or an input points the shared field current at that sequence's steps list
 * and loads it into the bindings editor. The editor's drop, delete and reorder events then edit
 * that list in place. Save writes every operator sequence that has steps, every input sequence and
 * the chosen player.
 */
using Library;
using SimpleJSON;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Action = Library.Action;

namespace Correlator {
    /// <summary>
    /// Joins the operators of a domain file to the game's actions and reads and writes their bindings.
    /// </summary>
    public partial class MainWindow : Window {
        private string path;
        private List<Action> operatorActions;
        private List<Sequence<MacroAction>> sequences = new List<Sequence<MacroAction>>();
        private List<Sequence<string>> inputSequences = new List<Sequence<string>>();
        /// <summary>
        /// The steps list of the selected sequence, held by reference from sequences or
        /// inputSequences, so edits land there directly; null until an operator or input is
        /// selected.
        /// </summary>
        private List<UAction> current;

        public MainWindow(string domainPath, string actionsPath, string bindingsPath) {
            InitializeComponent();
            path = bindingsPath;
            var domain = new DomainTranslator(domainPath);
            operatorActions = domain.GetActions();
            var gameActions = new UnityActionTranslator(actionsPath).GetActions();
            operators.list.ItemsSource = operatorActions.Select(z => new ColoredAction(z)).ToList();
            operators.list.SelectionChanged += Operator_Selected;
            operators.agents.ItemsSource = domain.GetAgents("agent").ToList();
            operators.agents.SelectedIndex = 0;
            actions.ItemsSource = gameActions;
            bindings.Set(domain.GetTypes());
            bindings.OnActionDrop += z => current.Add(z);
            bindings.OnActionDelete += z => current.Remove(z);
            // The new order is turned into a list before Clear, so it is not lost if z enumerates
            // current itself.
            bindings.OnReOrder += z => { var steps = z.ToList(); current.Clear(); current.AddRange(steps); };
            try {
                string player;
                var reader = new JsonReader();
                sequences = reader.Parse(path, operatorActions, gameActions, out player);
                // Inputs whose header names an operator are dropped, so such a sequence is edited
                // only as that operator's.
                inputSequences = reader.ParseInput(path, gameActions).Where(z => !operatorActions.Any(x => x.name.Equals(z.header))).ToList();
                // The player read from the file replaces the first agent selected above.
                operators.agents.SelectedItem = player;
                inputs.ItemsSource = inputSequences;
            } catch (Exception e) when (e is FormatException || e is InvalidOperationException) {
                MessageBox.Show(e.Message, "Bindings");
            }
        }

        private void Operator_Selected(object sender, SelectionChangedEventArgs e) {
            var op = operators.list.SelectedItem as ColoredAction;
            if (op == null) return;
            // Clearing the other list's selection re-enters Input_Selected with no item, which
            // returns at once, so only this operator's sequence is loaded.
            inputs.SelectedItem = null;
            var sequence = sequences.FirstOrDefault(z => z.header.name.Equals(op.name));
            // A first selection adds an empty sequence for the operator; Save skips it while it
            // has no steps.
            if (sequence == null) sequences.Add(sequence = new Sequence<MacroAction>((MacroAction)op.action));
            current = sequence.steps;
            bindings.Load(op, current);
            bindings.IsEnabled = true;
        }

        private void Input_Selected(object sender, SelectionChangedEventArgs e) {
            var input = inputs.SelectedItem as Sequence<string>;
            if (input == null) return;
            // Clearing the operator selection makes Operator_Selected return early on its null
            // check.
            operators.list.SelectedItem = null;
            current = input.steps;
            bindings.Load(input.header, current);
            bindings.IsEnabled = true;
        }

        private void Action_Drag(object sender, MouseEventArgs e) {
            if (e.LeftButton == MouseButtonState.Pressed && actions.SelectedItem != null)
                DragDrop.DoDragDrop(actions, new DataObject("Action", actions.SelectedItem), DragDropEffects.Copy);
        }

        private void Save(object sender, RoutedEventArgs e) {
            var list = new JSONArray();
            foreach (var sequence in sequences.Where(z => z.steps.Count > 0)) list.Add(Write(sequence.header.name, sequence.steps));
            foreach (var sequence in inputSequences) list.Add(Write(sequence.header, sequence.steps));
            var root = new JSONObject();
            root.Add("player", operators.playerConstant);
            root.Add("bindings", list);
            File.WriteAllText(path, root.ToString());
        }

        // an argument bound to an operator's argument is written as its index, a constant as text, an unbound one as null
        private static JSONNode Write(string name, List<UAction> steps) {
            var actions = new JSONArray();
            foreach (var step in steps) {
                var args = new JSONArray();
                int index;
                foreach (var arg in step.boundArguments)
                    args.Add(!arg.bound ? new JSONNull() : int.TryParse(arg.binding.ToString(), out index) ? new JSONNumber(index) : (JSONNode)arg.binding.ToString());
                var action = new JSONObject();
                action.Add("name", step.action.name);
                action.Add("arguments", args);
                action.Add("primary", new JSONBool(step.primary));
                actions.Add(action);
            }
            var op = new JSONObject();
            op.Add("operator", name);
            op.Add("actions", actions);
            return op;
        }
    }
}
