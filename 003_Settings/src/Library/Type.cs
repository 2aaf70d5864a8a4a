/*
 * A node in the type hierarchy with a name, its constant names and a list of child types, all
 * filled in by Translator.GetTypes. Matches walks every descendant recursively, while
 * extended_constants looks only one level down.
 */
namespace Library
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    public class Type
    {

        private List<Type> children;
        public List<string> constants { get; private set; }
        public string name { get; private set; }
        /// <summary>
        /// Own constants joined with those of the direct children, with duplicates removed;
        /// constants of grandchildren are left out.
        /// </summary>
        public List<string> extended_constants { get { return constants.Union(children.SelectMany(z => z.constants).ToList()).ToList(); } }

        public Type(string name) 
        {
            this.name = name;
            children = new List<Type>();
            constants = new List<string>();
        }

        public List<Type> Children { get { return children; } }

        public Type this[int index] { get { return children[index]; } }

        /// <summary>
        /// Returns false and adds nothing when a child with the same name, compared
        /// case-sensitively, already exists.
        /// </summary>
        public bool Add(Type type)
        {            
            if (children.Any(z=>z.name.Equals(type.name))) return false;
            children.Add(type);
            return true;
        }

        public bool Matches(Type type) { return name.ToLower().Equals(type.name.ToLower()) || children.Any(z => z.Matches(type)); }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Replaces the constant list rather than appending to it.
        /// </summary>
        internal void Add(IEnumerable<string> constants)
        {
            this.constants = constants.ToList<string>();
        }
    }
}
