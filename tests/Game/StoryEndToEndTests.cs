using System;
using System.IO;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// X1: the host with the real Experience Manager (external mode, its shipped Story) plays the story on the typed input
    /// shipped beside the host (006_Assets/Host/story-input.txt, linked as data/x1): the cottage door opened without the
    /// medicine and a buy with no coin left are answered by the story's narration, and the medicine brought home wins.
    /// </summary>
    public class StoryEndToEndTests
    {
        [Fact]
        public void TheTypedInputPlaysTheStoryToTheWin()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            const string win = "screen Narration shown: You saved your grandmother!";
            // Ends as soon as the win narration appears, within 180 s at most.
            string output = GameHost.Run("external", "mono", Path.Combine(folder, "ExperienceManager.exe"), win,
                File.ReadAllText(Path.Combine(folder, "data", "x1", "story-input.txt")), 180);

            // in this order: the start, the coin, the wrong door, the way to the market, the buy, the wrong buy, the way home
            string[] steps =
            {
                "SUCCEEDED</color> SetCameraFocus(Player)", "SUCCEEDED</color> Pocket(Player, PlayerCoin)",
                "screen Narration shown: I have to get my grandmother`s medicine first!",
                "got committed walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)",
                "got committed walk(Player, Crossroads, Crossroads.Gate, Market.Gate, Market)",
                "got committed buy(Player, Medicine, Merchant, PlayerCoin, Market)",
                "screen Narration shown: You cannot pay for this item.",
                "got committed walk(Player, Market, Market.Gate, Crossroads.Gate, Crossroads)",
                "got committed walk(Player, Crossroads, Crossroads.EastEnd, Cottage.Exit, Cottage)", win
            };
            int last = -1;
            foreach (string step in steps)
            {
                // IndexOf searches from the start, so each step's first occurrence must come after
                // the previous step's first occurrence; a missing step gives -1 and fails.
                int at = output.IndexOf(step, StringComparison.Ordinal);
                // The whole output goes into the message, so a failure shows where the story went.
                Assert.True(at > last, step + "\n" + output);
                last = at;
            }
        }
    }
}
