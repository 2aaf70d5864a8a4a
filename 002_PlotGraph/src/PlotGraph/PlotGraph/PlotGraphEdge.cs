/*
 * Holds one directed edge: an integer action label plus source and target state numbers.
 */
using System.Linq;
namespace PlotGraph
{
    public class PlotGraphEdge
    {
        public int label { get; set; }
        public int from { get; set; }
        public int to { get; set; }
        public PlotGraphEdge(int label, int from, int to)
        {
            this.label = label;
            this.from = from;
            this.to = to;
        }
    }
}
