/*
 * Pairs a name, given an "input " prefix, with a settable sequence.
 */
namespace Medium
{
    public class Input
    {
        public string name { get; private set; }
        public Sequence sequence { get; set; }

        public Input(string text)
        {
            name = string.Format("input {0}", text);
        }
    }
}
