/*
 * Exception whose message puts a fixed plotgraph-definition prefix before the given text.
 */
using System;
namespace PlotGraph
{
    public class PlotGraphException : Exception
    {
        public PlotGraphException(string msg) : base("@Plotgraph definition problem: " + msg) { }
    }
}
