/*
 * Base for named actions whose parameters are Argument objects; each constructor wraps every given
 * Argument or Type in a new Argument, and two actions are equal when their names are equal.
 */
using System;

namespace Library
{
    using System.Collections.Generic;
    using System.Linq;

    public abstract class Action
    {
        public string name { get; set; }
        public IEnumerable<Argument> args { get; set; } 
        
        public Action()
        { }
        public Action(string name, IEnumerable<Argument> args) 
        {
            this.name = name;
            // Select is deferred, so each enumeration of args builds fresh Argument copies, each
            // with a new id that Argument.Equals compares.
            this.args = args.Select(z => new Argument(z));
        }
        public Action(string name, IEnumerable<Type> args) 
        {
            this.name = name;
            this.args = args.Select(z => new Argument(z));
        }

        public override bool Equals(object obj)
        {
            if (obj.ToString().Equals("{DisconnectedItem}")) return false;
            return name.Equals(((Action)obj).name);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
