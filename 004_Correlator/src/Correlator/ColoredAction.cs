/*
 * View models that pair library actions and arguments with brushes for display. Each of an
 * operator's arguments takes the next palette color. A step argument shows red when unbound, light
 * green when bound to a constant, or the color of the operator argument it is bound to.
 */
using Library;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Action = Library.Action;

namespace Correlator {
    public class ColoredAction {
        public Action action { get; set; }
        public string name { get { return action.name; } }
        public List<ColoredArgument> args { get; private set; }
        public ColoredAction(Action action) {
            this.action = action;
            // Each argument draws the next color from the shared rotation, so argument order and
            // earlier calls decide the colors.
            args = action.args.Select(z => new ColoredArgument(z, null, Colors.Get())).ToList();
        }

        /// <summary>
        /// A header built from a name alone; args is not filled here.
        /// </summary>
        public ColoredAction(string name) {
            action = new MacroAction(name);
        }
    }

    public class ColoredArgument {
        public Argument argument { get; protected set; }
        public string type { get { return argument.type.name; } }
        public string title { get { return argument.title; } }
        public List<string> constants { get { return argument.type.constants; } }
        public object binding { get; private set; }
        public ColoredArgument(Argument argument, object binding, SolidColorBrush color) {
            this.color = color;
            this.binding = binding;
            this.argument = argument;
        }

        /// <summary>
        /// An argument with no binding, drawn in red.
        /// </summary>
        public ColoredArgument(Argument argument) {
            this.argument = argument;
            this.color = Brushes.Red;
        }

        public SolidColorBrush color { get; set; }
    }

    public class ColoredUAction {
        public bool primary { get { return uaction.primary; } set { uaction.primary = value; } }
        public UAction uaction { get; private set; }
        public string name { get { return uaction.action.name; } }
        public IEnumerable<ColoredArgument> args { get; private set; }
        public ColoredUAction(MicroAction action) {
            this.uaction = new UAction(action);
            // A deferred query, so each enumeration of args builds new ColoredArgument objects.
            this.args = uaction.action.args.Select(z => new ColoredArgument(z));
        }
        public ColoredUAction(ColoredAction macro, UAction micro){
            this.uaction = micro;
            int tester = 0;
            // Unbound gives Red. A binding that parses as an integer takes that operator
            // argument's color, so "2" gives macro.args[2].color. Any other binding, such as
            // "north", counts as a constant and gives LightGreen.
            this.args = micro.boundArguments.Select(z => new ColoredArgument(z.argument, z.binding, z.bound ? int.TryParse(z.binding.ToString(), out tester) ? macro.args[int.Parse(z.binding.ToString())].color : Brushes.LightGreen : Brushes.Red));
        }
    }
}
