/*
 * Declares a source that returns an array of strings from a given integer position.
 */
namespace PlotGraph
{
    interface IActionStream
    {
        string[] Get(int from);
    }
}
