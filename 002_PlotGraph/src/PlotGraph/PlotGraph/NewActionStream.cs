/*
 * Reads the plot graph lines for one state from a file in which the last line of each state's
 * block ends with a carriage return and line feed, while the other lines end with a bare line
 * feed. GetNextFilePosition scans forward from a byte offset to the start of the next block. Get
 * reads from a state's stored offset up to the end of that block. Rewrite builds such a file from
 * a plain CSV by writing '\r' wherever the leading id changes from one line to the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PlotGraph
{
    public class NewActionStream : ActionStream
    {
        const bool conversionRequired = false;
        public NewActionStream(string plotgraphPath, string positionPath) : base(plotgraphPath, positionPath) { }
        string Path(string plotgraphPath)
        {
            // Inserts "2" before the first ".csv", so "graph.csv" becomes "graph2.csv".
            return string.Format("{0}2.csv", plotgraphPath.Substring(0, plotgraphPath.IndexOf(".csv")));
        }
        protected override void PopulatePositions(string plotgraphPath)
        {
            base.PopulatePositions(plotgraphPath);
        }
        private string Rewrite(string plotgraphPath)
        {
            List<string> lines = new List<string>();
            string[] all = File.ReadAllLines(plotgraphPath);
            long? id = 0;
            string file = Path(plotgraphPath);
            using(StreamWriter writer = new StreamWriter(File.Open(file, FileMode.Create)))
            {
                for(int i = 0; i < all.Length; i++)
                {
                    Console.Clear();
                    Console.Write(i + "/" + all.Length);
                    if(id != null)
                    {
                        // For lines "0,a", "0,b", "1,c" this writes "0,a\n0,b\r\n1,c" and then a
                        // closing "\r\n", so each state's block ends with "\r\n"; id starts at 0,
                        // so no '\r' is written before the first line when its id is 0.
                        if(id != GetId(all[i]))
                        {
                            writer.Write("\r");
                            id = GetId(all[i]);
                        }
                    }
                    if (i > 0)
                    {
                        writer.Write("\n");
                    }
                    writer.Write(all[i]);
                }
                writer.Write("\r\n");
            }
            return file;
        }
        long? GetId(string v)
        {
            return long.Parse(v.Substring(0, v.IndexOf(',')));
        }
        /// <summary>
        /// An offset of -1 maps to the file start. Otherwise the method returns the offset just
        /// after the next "\r\n", which is where the following block begins, or -1 if the file ends
        /// first.
        /// </summary>
        protected override long GetNextFilePosition(int counter, long lastFilePosition, string plotgraphPath)
        {
            if(lastFilePosition == -1)
            {
                return 0;
            }
            byte end = Convert.ToByte('\r');
            using(FileStream all = File.OpenRead(plotgraphPath))
            {
                byte[] buffer = new byte[2048];
                all.Position = lastFilePosition;
                int j = 0;
                while (true)
                {
                    int b = all.ReadByte();
                    if (b == -1)
                    {
                        return -1;
                    }
                    buffer[j] = (byte)b;
                    // Requiring j >= 1 means the '\r' must sit on the same line, just before the
                    // line feed.
                    if(j >= 1 && buffer[j] == 10 && buffer[j-1] == end)
                    {
                        return all.Position;
                    }
                    if(buffer[j] == 10)
                    {
                        j = -1;
                    }
                    j++;
                }
            }
        }
        public override string[] Get(int from)
        {
            List<string> lines = new List<string>();
            using (FileStream all = File.OpenRead(plotgraphPath))
            {
                byte[] buffer = new byte[2048];

                // a state numbered past the last one with edges has none
                all.Position = from < positions.Count ? positions[from] : all.Length;
                byte last = 0;
                int j = 0;
                while (true)
                {
                    int b = all.ReadByte();
                    if(b == -1)
                    {
                        break;
                    }
                    buffer[j] = (byte)b;
                    if(last == 13 && buffer[j] == 10)
                    {
                        // Length j - 1 leaves out the trailing '\r'; this closing line is kept and
                        // reading stops.
                        lines.Add(Encoding.ASCII.GetString(buffer, 0, j - 1));
                        break;
                    }
                    if(buffer[j] == 10)
                    {
                        if (j > 0)
                        {
                            // Lines ending in a bare line feed are kept unless empty.
                            lines.Add(Encoding.ASCII.GetString(buffer, 0, j));
                        }
                        // Setting last to the line feed stops a '\r' at the end of the previous
                        // line from pairing with the next line feed.
                        last = 10;
                        j = -1;
                    }
                    else
                    { last = buffer[j]; }
                    j++;
                }
            }
            return lines.ToArray();
        }
    }
}
