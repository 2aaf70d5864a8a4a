using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Test
{
    /// <summary>
    /// A category of the customization screen: its elements for a male and a female character, and what choosing one does.
    /// </summary>
    public abstract class ElementList : MonoBehaviour
    {
        public string title => name;

        /// <summary>
        /// The character being customized.
        /// </summary>
        protected string character => GetComponentInParent<Initialize>().character;

        public abstract List<string> maleItems { get; }
        /// <summary>
        /// By default female characters get the very same list instance as male ones, so changing
        /// one list changes the other.
        /// </summary>
        public virtual List<string> femaleItems => maleItems;

        public List<string> GetItems(bool male)
        {
            return male ? maleItems : femaleItems;
        }

        public abstract void Select(string item);
    }
}
