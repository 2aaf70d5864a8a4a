namespace ExperienceManager
{
    /// <summary>
    /// A line from the game: the text after its first word, e.g. the action of "succeeded WalkTo(Player, Market.Gate)"
    /// </summary>
    public class Message
    {
        /// <summary>
        /// This is compared by prefix, with apostrophes removed, against the action a processor is
        /// waiting on.
        /// </summary>
        public string action { get; set; }

        public Message(string action)
        {
            this.action = action;
        }
    }
}
