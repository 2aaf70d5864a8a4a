using System.Collections.Generic;
using System.IO;

namespace PlotGraph
{
    /// <summary>
    /// The plot action names of the graph's edge labels: line n of the map file names label n
    /// </summary>
    public class ActionNameMapper : List<string>
    {
        public ActionNameMapper(string map) : base(File.ReadAllLines(map)) { }
    }
}
