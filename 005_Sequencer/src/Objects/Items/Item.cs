using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Medium
{
    /// <summary>
    /// A named set of fields whose values are produced on demand
    /// </summary>
    public class Item : Dictionary<string, Func<string>>
    {
        public Item(string name)
        {
            // Dictionary.Add rejects duplicate keys, so a later Add("name", ...) on this item
            // throws ArgumentException.
            Add("name", name);
        }

        // Returns the value of a field, or null if the item has no such field
        [IndexerName("of")]
        public new string this[string name]
        {
            get
            {
                if (!ContainsKey(name))
                {
                    return null;
                }
                // The field's function runs on every read, so a computed field can return a
                // different value each time.
                return base[name]();
            }
        }

        // Add a field with a fixed value
        public Item Add(string name, string value)
        {
            // The value is captured once; adding an existing field name throws.
            base.Add(name, () => value);
            return this;
        }

        // Add a field whose value is computed when read
        public new Item Add(string name, Func<string> function)
        {
            base.Add(name, function);
            return this;
        }
    }

    public static class Extensions
    {
        // Apply a function to the name of every item in the list
        public static IEnumerable<string> Foreach(this List<Item> list, Func<string, string> function)
        {
            foreach (var item in list)
            {
                // Runs lazily, only as the result is enumerated.
                yield return function(item["name"]);
            }
        }

        // Register a string in the strings catalog and return it
        public static string GetString(this string value)
        {
            // The catalog entry uses the string as both key and value.
            if (!Database.strings.ContainsKey(value))
            {
                Database.strings.Add(value, value);
            }
            return value;
        }
    }
}
