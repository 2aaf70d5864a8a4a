/*
 * Groups items into lists keyed by an owner name and answers membership and lookup questions about
 * them. Items are compared by reference when added, removed or tested directly, and by field
 * values in the name- and field-based queries. Lookups for an unknown owner return null, false or
 * "NotFound" rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    /// <summary>
    /// Keeps lists of items, each list belonging to an owner
    /// </summary>
    public class Lists : Dictionary<string, List<Item>>, ValueSet
    {
        // Add an item to an owner's list, creating the list if needed
        public void Add(string subject, Item content)
        {
            // An item already in the owner's list is not added again; only the first Add for an
            // owner creates its list.
            if (ContainsKey(subject))
            {
                if (!this[subject].Contains(content))
                {
                    this[subject].Add(content);
                    return;
                }
            }
            else
            {
                base.Add(subject, new List<Item>() { content });
            }
        }

        public void Remove(string subject, Item content)
        {
            if (ContainsKey(subject))
            {
                this[subject].Remove(content);
            }
        }

        public bool Contains(string owner, string item)
        {
            // Matches on each item's name field, case-sensitively.
            return ContainsKey(owner) && this[owner].Any(z => z["name"].Equals(item));
        }

        public bool Contains(string owner, string field, string value)
        {
            return ContainsKey(owner) && this[owner].Any(z => z.ContainsKey(field) && z[field].Equals(value));
        }

        public bool Contains(string owner, Item content)
        {
            return ContainsKey(owner) && this[owner].Contains(content);
        }

        internal List<string> GetAddToListActions(string owner)
        {
            if (!ContainsKey(owner))
            {
                return null;
            }
            // Builds one action text per item, e.g. an item named key with description "A key"
            // gives AddToList(key, "A key"); a missing description formats as empty quotes.
            return this[owner].Select(z => string.Format("AddToList({0}, \"{1}\")", z["name"], z["description"])).ToList();
        }

        internal List<Item> Get(string owner)
        {
            if (!ContainsKey(owner))
            {
                return null;
            }
            return this[owner];
        }

        // Find the name of the first item of the owner whose field matches the value
        internal string Get(string field, string owner, string matchingField, string matchingValue)
        {
            var list = ContainsKey(owner) ? this[owner] : null;
            if (list != null)
            {
                // The null check skips items lacking the matching field, since the item indexer
                // returns null for unknown fields.
                var item = list.FirstOrDefault(z => z[matchingField] != null && z[matchingField].Equals(matchingValue));
                if (item != null)
                {
                    return item["name"];
                }
            }
            return "NotFound";
        }
    }
}
