/*
 * Reads the plot graph lines for one state from a CSV whose lines start with the source state
 * number and are grouped by that number. GetNextFilePosition scans from an offset for the first
 * line whose leading number reaches a given state. Get reads from a state's stored offset and
 * collects lines for as long as their first field equals the requested state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace PlotGraph
{
    public class OptimalActionStream : ActionStream
    {
        public OptimalActionStream(string plotgraphPath, string positionPath) : base(plotgraphPath, positionPath) { }

        /// <summary>
        /// An offset of -1 maps to the file start. Otherwise the result is the offset of the line
        /// feed before the first line whose number is at least current. For example, with lines for
        /// states 4 and 6 only, asking for 5 lands before the first line of 6, so Get(5) later
        /// returns nothing.
        /// </summary>
        protected override long GetNextFilePosition(int current, long lastFilePosition, string plotgraphPath)
        {
            if (lastFilePosition == -1)
            {
                return 0;
            }
            byte Comma = Convert.ToByte(',');
            using (FileStream all = File.OpenRead(plotgraphPath))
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
                    if (buffer[j] == 10)
                    {

                        long next = all.Position - 1;
                        List<byte> digits = new List<byte>();
                        while (true)
                        {
                            j++;
                            int bb = all.ReadByte();
                            if (bb == -1)
                            {
                                return -1;
                            }
                            digits.Add((byte)bb);
                            if (digits.Last().Equals(Comma))
                            {
                                break;
                            }
                            if (digits.Last().Equals(-1))
                            {
                                break;
                            }
                        }
                        // The trailing comma is dropped before parsing; a non-numeric leading
                        // field throws FormatException.
                        long here = long.Parse(Encoding.ASCII.GetString(digits.ToArray(), 0, digits.Count-1));
                        if (here >= current)
                        {
                            return next;
                        }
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

                int j = 0;
                while (true)
                {
                    int b = all.ReadByte();
                    // End of file with no pending bytes ends the read; pending bytes are first
                    // handled as a final line.
                    if (b == -1 && j == 0)
                    {
                        break;
                    }
                    // the last line may end at the end of the file
                    buffer[j] = b == -1 ? (byte)10 : (byte)b;
                    if (buffer[j] == 10)
                    {
                        if (j > 0)
                        {
                            string line = Encoding.ASCII.GetString(buffer, 0, j);
                            // The first field is compared as text, so "05" does not match state 5;
                            // the first line for another state ends the read.
                            if (!line.Substring(0, line.IndexOf(',')).Equals(from.ToString()))
                            {
                                break;
                            }
                            else
                            {
                                lines.Add(line);
                            }
                        }
                        j = -1;
                    }
                    j++;
                }
            }
            return lines.ToArray();
        }
    }
}
