/*
 * One step of a Sequence: its own copy of a MicroAction plus one BoundArgument per argument, each
 * starting unbound. The step is bound when all its arguments are bound, or when it has none.
 */
namespace Library
{
    using System.Collections.Generic;
    using System.Linq;

    public class UAction
    {
        public bool primary { get; set; }
        public MicroAction action { get; private set; }
        public List<BoundArgument> boundArguments { get; private set; }

        public UAction(MicroAction action)
        {
            this.action = new MicroAction(action.name, action.args);
            // ToList fixes these Argument objects once; enumerating action.args again yields new
            // copies with other ids.
            boundArguments = this.action.args.Select(z => new BoundArgument(z)).ToList();
        }        
        
        public bool bound { get { return boundArguments.All(z => z.bound); } }
        public BoundArgument this[int index] { get { return (index == -1) ? null : boundArguments[index]; } }
    }
}
