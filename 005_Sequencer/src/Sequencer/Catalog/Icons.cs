using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    /// <summary>
    /// Keeps a series of lists that hold valid icons for specific objects
    /// </summary>
    public class Icons : Dictionary<string, List<string>>, ValueSet
    {
        // Enable an icon for an object. Returns the resulting sequence parsable string.
        // (if it's the first, then it creates an object, otherwise it just appends the icon to list)
        public string Enable(string name, string action, string icon = "", string description = "", bool defaultIcon = true)
        {
            // If this icon list does not exist then create it and add it to the icons dictionary
            if (ContainsKey(name))
            {
                // Each action is listed once per name, but the EnableIcon text is returned on
                // every call, e.g. Enable("door", "open", "hand", "Open it") gives
                // EnableIcon(open, hand, door, "Open it", True).
                if (!this[name].Contains(action))
                {
                    this[name].Add(action);
                }
            }
            else
            {
                Add(name, new List<string>() { action });
            }

            // New icon
            return string.Format("EnableIcon({0}, {1}, {2}, \"{3}\", {4})", action, icon, name, description, defaultIcon.ToString());
        }

        // Disable all icons of a particular name. (for example, all addItem actions)
        internal List<string> DisableAll(string name)
        {
            if (ContainsKey(name))
            {
                // create a new list of all the disactivations
                var disabledActions = this[name].Select(z => string.Format("DisableIcon({0}, {1})", z, name)).ToList();

                // clear the actions list
                this[name].Clear();

                // return the all of the disabled actions so they can be added to a sequence as a list of disabling actions
                return disabledActions;
            }
            else
            {
                // An unknown name gives an empty list, unlike Disable, which gives null.
                return new List<string>();
            }
        }

        // Disable a particular icon
        internal string Disable(string name, string icon)
        {
            // The output puts the icon first, e.g. Disable("door", "open") gives DisableIcon(open,
            // door), matching DisableAll.
            if (ContainsKey(name))
            {
                // remove the icon from the actions list
                this[name].Remove(icon);

                // return the disabling action so it can be added to a sequence
                return string.Format("DisableIcon({1}, {0})", name, icon);
            }
            else
            {
                // null only for an unknown name; a known name returns the action even if the icon
                // was not listed.
                return null;
            }
        }
    }
}
