/*
 * Describes one action parameter as a Type plus an optional title. Identity is a Guid made per
 * instance, so even a copy from the copy constructor never equals its source.
 */
namespace Library
{
    using System;
    public class Argument
    {
        private Guid id;
        public Type type { get; private set; }
        public string title { get; set; }
        public Argument(Type type, string title = "")
        {
            this.type = type;
            this.title = title;
            id = Guid.NewGuid();
        }
        public Argument(Argument arg) : this(arg.type, arg.title) { }
        
        /// <summary>
        /// True when this argument's type is arg's type or one of its descendants, with names
        /// compared case-insensitively by Type.Matches.
        /// </summary>
        public bool Matches(Argument arg) { return arg.type.Matches(type); }            
        
        public override bool Equals(object obj)
        {
            return (obj is Argument) ? id == (obj as Argument).id : base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
       
}
