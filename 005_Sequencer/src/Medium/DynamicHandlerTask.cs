/*
 * Wraps one unit of work in a Task whose constructor picks an IGetter: one built from a string
 * value and arguments, or one of three delegate shapes over a string list and a Database; Do hands
 * both inputs to that getter and returns its result unchanged.
 */
using System;
using System.Collections.Generic;

namespace Medium
{
    public class Task
    {
        /// <summary>
        /// Every constructor assigns this, so Do can call it without a null check.
        /// </summary>
        private IGetter getter;
        

        public bool dontwait { get; set; }

        internal Task(string value, List<Argument> args)
        {
            getter = new ActionGetter(value, args);
        }

        internal Task(Action<List<string>, Database> todo, List<Argument> indices)
        {
            getter = new Getter<Action<List<string>, Database>>(todo, indices);
        }

        internal Task(Func<List<string>, Database, List<string>> function, List<Argument> indices)
        {
            getter = new Getter<Func<List<string>, Database, List<string>>>(function, indices);
        }

        internal Task(Func<List<string>, Database, string> function, List<Argument> indices)
        {
            getter = new Getter<Func<List<string>, Database, string>>(function, indices);
        }

        internal List<string> Do(List<string> list, Database database)
        {
            return getter.Get(list, database);
        }
    }

    public class UnityAction
    {
        public string action { get; set; }
        /// <summary>
        /// Nullable, yet the constructor stores false unless told otherwise; null appears only if a
        /// caller assigns it afterwards.
        /// </summary>
        public bool? dontwait { get; set; }
        public UnityAction(string action, bool dontwait = false)
        {
            this.action = action;
            this.dontwait = dontwait;
        }
    }

    public interface IGetter
    {
        List<string> Get(List<string> list, Database database);
    }
}
