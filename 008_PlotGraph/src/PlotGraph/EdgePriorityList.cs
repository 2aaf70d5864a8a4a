using System.Collections.Generic;

namespace PlotGraph
{
    /// <summary>
    /// For each plot action available now, the number of graph moves it has stayed available for
    /// </summary>
    public class EdgePriorityList : Dictionary<string, int>
    {
        public void Add(string action)
        {
            this[action] = ContainsKey(action) ? this[action] + 1 : 0;
        }

        public void RemoveAll(List<string> actions)
        {
            actions.ForEach(z => Remove(z));
        }
    }
}
