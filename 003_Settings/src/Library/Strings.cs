/*
 * Process-wide list of strings reached through Create, which builds the single instance on the
 * first call and returns that same instance afterwards; items are appended and then read back by
 * position.
 */
namespace Library
{
    using System.Collections.Generic;
    public class Strings
    {
        private static Strings instance;
        private List<string> list;

        public string this[int index] { get { return list[index]; } }

        public static Strings Create()
        {
            return instance ?? (instance = new Strings());
        }
        private Strings()
        {
            list = new List<string>();
        }

        public void Add(string item) { list.Add(item); }
    }
}
