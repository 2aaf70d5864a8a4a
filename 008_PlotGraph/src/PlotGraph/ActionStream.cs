using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PlotGraph
{
    /// <summary>
    /// Reads the edges of one plot graph node at a time from the graph file ("from,label,to" lines grouped by "from"),
    /// jumping to the file position where the node's lines start
    /// </summary>
    public abstract class ActionStream : IActionStream
    {
        protected string plotgraphPath;
        protected string positionPath;
        // positions[node]: file position from where the node's lines are read
        protected List<long> positions;

        protected ActionStream(string plotgraphPath, string positionPath)
        {
            this.plotgraphPath = plotgraphPath;
            this.positionPath = positionPath;
            PopulatePositions(plotgraphPath);
        }

        // The positions are read from the positions file; when there is none they are found in the graph and saved to it
        protected virtual void PopulatePositions(string plotgraphPath)
        {
            positions = new List<long>();
            if (File.Exists(positionPath))
            {
                positions.AddRange(File.ReadAllLines(positionPath).Select(long.Parse));
                return;
            }
            for (long position = GetNextFilePosition(0, -1, plotgraphPath); position != -1;
                position = GetNextFilePosition(positions.Count, position, plotgraphPath))
            {
                positions.Add(position);
            }
            File.WriteAllLines(positionPath, positions.Select(z => z.ToString()));
        }

        protected abstract long GetNextFilePosition(int current, long lastFilePosition, string plotgraphPath);

        public abstract string[] Get(int from);
    }
}
