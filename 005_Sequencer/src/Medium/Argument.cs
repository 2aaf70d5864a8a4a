/*
 * Holds either a positional index or a literal text value. ToString gives the index digits or the
 * text, and an index of -1 marks the text form.
 */
namespace Medium
{
    class Argument
    {
        private readonly int index;
        private readonly string content;
        public Argument(int index)
        {
            this.index = index;
        }

        public Argument(string content)
        {
            this.index = -1;
            this.content = content;
        }

        public override string ToString()
        {
            if (index != -1)
            {
                return index.ToString();
            }
            return content;
        }
    }
}
