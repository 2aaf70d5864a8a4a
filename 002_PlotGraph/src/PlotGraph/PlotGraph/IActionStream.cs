/*
 * Looks up the raw plot graph lines that leave one state.
 */
namespace PlotGraph
{
    internal interface IActionStream
    {
        string[] Get(int from);
    }
}
