/*
 * Pairs an Argument with a binding that is either an int index or a string; both constructors set
 * the int -1, which marks the argument unbound.
 */
namespace Library
{
    public class BoundArgument
    {
        public object binding { get; private set; }
        /// <summary>
        /// An int is bound when zero or more, any string is bound, and any other object never is.
        /// </summary>
        public bool bound { get { return (binding is int) ? (int)binding>=0 : (binding is string) ? binding!=null : false; } }
        public Argument argument { get; private set; }

        public BoundArgument(Argument argument)
        {
            this.argument = argument;
            binding = -1;
        }
        public BoundArgument(BoundArgument bound_argument)
        {
            // The copy gets a new Argument with a new id and starts unbound; the source's binding
            // is not carried over.
            argument = new Argument(bound_argument.argument);
            binding = -1;
        }

        public void Binding(int binding = -1) { this.binding = binding; }
        public void Binding(string binding = "") { this.binding = binding; }
    }
}
