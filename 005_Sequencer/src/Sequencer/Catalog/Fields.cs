using System.Collections.Generic;
using System.IO;

namespace Medium
{
    /// <summary>
    /// Field values loaded from a file of key=value lines
    /// </summary>
    internal class Fields : Dictionary<string, string>
    {
        public Fields(string path)
        {
            // A missing file leaves the set empty.
            if (File.Exists(path))
            {
                foreach (var line in File.ReadAllLines(path))
                {
                    // Only the text between the first and second '=' is kept, so "k=a=b" stores
                    // "a"; a repeated key throws.
                    var parts = line.Split('=');
                    if (parts.Length > 1)
                    {
                        Add(parts[0], parts[1]);
                    }
                }
            }
        }

        // Look up the value stored for a call such as "type(arg1, arg2)"
        internal string Get(string type, params string[] args)
        {
            // Example: Get("at", "x", "y") looks up "at(x, y)"; with no args, "at()".
            string key = string.Format("{0}(", type);
            for (int i = 0; i < args.Length; i++)
            {
                key += args[i];
                if (i < args.Length - 1)
                {
                    key += ", ";
                }
            }
            key += ")";
            // An unknown key throws KeyNotFoundException.
            return this[key];
        }
    }
}
