/*
 * Stores named string values under lower-cased keys so lookups ignore case, with helpers that
 * treat the values "True" and "False" as flags. Reading an unknown key gives null or false, except
 * IsFalse, which records an unknown name as False.
 */
using System;
using System.Collections.Generic;

namespace Medium
{
    /// <summary>
    /// Case-insensitive named state values, mostly used as true/false flags
    /// </summary>
    internal class Fluents : Dictionary<string, string>, ValueSet
    {
        public new string this[string key]
        {
            get
            {
                if (!ContainsKey(key.ToLower()))
                {
                    return null;
                }
                return base[key.ToLower()];
            }
            set
            {
                base[key.ToLower()] = value;
            }
        }

        public bool IsTrue(string name)
        {
            string key = name.ToLower();
            // Only the exact text of bool.TrueString, "True", counts; any other stored value is
            // not true.
            return ContainsKey(key) && this[key].Equals(bool.TrueString);
        }

        // An unknown fluent is registered as false
        public bool IsFalse(string name)
        {
            string key = name.ToLower();
            if (ContainsKey(key))
            {
                // A value that is neither "True" nor "False" makes both IsTrue and IsFalse return
                // false.
                return this[key].Equals(bool.FalseString);
            }
            Add(key, bool.FalseString);
            return true;
        }

        public void SetFalse(string name)
        {
            string key = name.ToLower();
            if (!ContainsKey(key))
            {
                Add(key, bool.FalseString);
                return;
            }
            this[key] = bool.FalseString;
        }

        public void SetTrue(string name)
        {
            string key = name.ToLower();
            if (!ContainsKey(key))
            {
                Add(key, bool.TrueString);
                return;
            }
            this[key] = bool.TrueString;
        }

        internal void Set(string key, string value)
        {
            // Keys are lowered before any base call, so stored keys stay lower-case and match the
            // indexer.
            string lowered = key.ToLower();
            if (!ContainsKey(lowered))
            {
                Add(lowered, value);
                return;
            }
            this[lowered] = value;
        }
    }
}
