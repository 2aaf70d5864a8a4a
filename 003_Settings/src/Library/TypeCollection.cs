/*
 * Flat registry of Type objects keyed by name. The string indexer compares case-insensitively and
 * throws when the name is absent, while Get and Add compare case-sensitively and Get returns null
 * on a miss. Add can therefore accept names that differ only in case, and the indexer then returns
 * the earlier one.
 */
namespace Library
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TypeCollection
    {
        private List<Type> types;
        
        public Type this[int index] { get { return types[index]; } }

        public Type this[string name]
        {
            get
            {
                Type result = types.FirstOrDefault(z => z.name.ToLower().Equals(name.ToLower()));
                if (result == null) throw new Exception("'" + name + "' type does not exist in the domain file");
                return result;
            }            
        }

        public TypeCollection()
        { types = new List<Type>(); }

        public Type Get(string name) { return types.FirstOrDefault(z => z.name.Equals(name)); }

        public bool Add(string name)
        {
            if (types.Any(z => z.name.Equals(name))) return false;
            types.Add(new Type(name));
            return true;
        }
    }
}
