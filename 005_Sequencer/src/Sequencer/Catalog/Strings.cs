/*
 * Loads key and text pairs from strings.txt in the entry assembly's folder, creating the file when
 * missing, and appends each newly added pair to it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Medium
{
    /// <summary>
    /// Text strings kept in a file next to the application
    /// </summary>
    public class Strings : Dictionary<string, string>
    {
        private const string delimiter = "@";
        private string path = Path.DirectorySeparatorChar + "strings.txt";

        public Strings()
        {
            // The code base URI escapes spaces as %20, which is turned back into a space.
            string directory = new FileInfo(new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).AbsolutePath).Directory.FullName.Replace("%20", " ");
            path = directory + path;
            if (!File.Exists(path))
            {
                File.Create(path).Close();
            }
            foreach (var line in File.ReadAllLines(path))
            {
                // Splitting at the first @ only lets values contain @; a repeated key keeps its
                // first value.
                var parts = line.Split(new[] { '@' }, 2);
                if (parts.Length > 1 && !ContainsKey(parts[0]))
                {
                    base.Add(parts[0], parts[1]);
                }
            }
        }

        // Add a string and append it to the file
        public new void Add(string key, string value)
        {
            base.Add(key, value);
            File.AppendAllLines(path, new List<string>() { string.Format("{0}" + delimiter + "{1}", key, value) });
        }
    }
}
