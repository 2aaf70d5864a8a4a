/*
 * Holds a header of type T and an ordered, editable list of UAction steps. The sequence is bound
 * when every step has all its arguments bound, which also holds when there are no steps.
 */
namespace Library
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class Sequence<T>
    {
        public T header { get; private set; }

        public Sequence(T header)
        {
            this.header = header;
            steps = new List<UAction>();
        }
        public List<UAction> steps { get; set; }

        public Sequence()
        { steps = new List<UAction>(); }
        
        public void Add(UAction uaction) { steps.Add(uaction); }
        public void Remove(UAction uaction) { steps.Remove(uaction); }
       
        /// <summary>
        /// -1 yields null; any other index outside the list throws.
        /// </summary>
        public UAction this[int index] { get { return (index == -1) ? null : steps[index]; } }
        /// <summary>
        /// UAction does not override Equals, so this finds a step by reference.
        /// </summary>
        public UAction this[UAction uaction] { get { return steps.FirstOrDefault(z => z.Equals(uaction)); } }
        

        public bool bound { get { return steps.All(z => z.bound); } }
    }
    
}
