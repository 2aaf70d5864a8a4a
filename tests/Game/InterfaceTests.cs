/*
 * Plays the interface through GameHost in external mode with ui.sh as the experience manager,
 * typing the Input script, then reads the console and ui.sh's record line by line. It checks that
 * each screen is shown and later hidden, that certain actions succeeded or came back as errors,
 * and that the player's acts return as input lines in the order they were made.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Game
{
    public class InterfaceTests
    {
        // The player's device input, each act once what it needs shows on the console (the host's "wait").
        const string Input = @"wait SUCCEEDED</color> SetPosition(Grandmother, Home)
click Credits
wait SUCCEEDED</color> ShowCredits()
click CreditsScreen/Close
wait SUCCEEDED</color> HideCredits()
click Start
wait SUCCEEDED</color> ShowNarration()
click Narration/Close
wait SUCCEEDED</color> EnableIcon(Hug
click Grandmother
wait SUCCEEDED</color> ShowDialog()
link Grandma
wait SUCCEEDED</color> HideDialog()
key i
wait SUCCEEDED</color> ShowList(
click Container/Medicine
wait SUCCEEDED</color> HideList()
rightclick Grandmother
wait screen RadialMenu shown
click Hug
wait SUCCEEDED</color> DisableInput()
click Grandmother
key e
wait SUCCEEDED</color> SetNarration(Input is back)
click Grandmother
";

        // ui.sh answers each input line with the interface actions the story's experience manager sends; the host draws
        // the interface on the console ("screen ..."), and ui.sh records the game's replies.
        [Fact]
        public void InterfaceActionsShowWhatIsSentAndThePlayersActsComeBackAsInput()
        {
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ui", "ui.sh");
            string output = GameHost.Run("external", "sh", script, input: Input.Replace("\r", ""));
            string[] lines = output.Split('\n').Select(z => z.TrimEnd('\r')).ToArray();
            // Gives the index of an exact line after position from; -1 searches from the start,
            // and -1 comes back when the line is absent.
            Func<string, int, int> after = (line, from) => Array.IndexOf(lines, line, from + 1);

            foreach (string shown in new[] {
                "MainMenu shown: Renlavex [Start, Credits, Quit]", "Credits shown: ",
                "Narration shown: LEFT click on a highlighted character. RIGHT click to choose an action.",
                "Dialog shown: I am growing weaker, go to the market.\\n<link=Grandma><color=blue>I will not let you down, Grandma!</color></link> | left: Player | right: Grandmother",
                "List shown: Player: Inventory [Medicine]", "RadialMenu shown: [Talk, Hug]" })
            {
                int at = after("screen " + shown, -1);
                Assert.True(at >= 0, shown);
                // The hide must follow the show: "Credits shown: " needs "screen Credits hidden"
                // somewhere after it.
                Assert.True(after("screen " + shown.Substring(0, shown.IndexOf(' ')) + " hidden", at) > at, shown);
            }
            // Only that both fades succeeded is checked, not their order.
            Assert.True(after("succeeded FadeIn()", -1) >= 0 && after("succeeded FadeOut()", -1) >= 0);
            Assert.Contains("error Specified entity does not exist: Nobody", lines);
            Assert.Contains("error ShowList(Player) must have 2 arguments.", lines);

            int i = -1;
            // i carries over, so each input line must come after the one before it, and the list
            // checks their order.
            foreach (string input in new[] { "Selected Credits", "Close Credits", "Selected Start", "Close Narration", "Talk Grandmother",
                "Selected Grandma", "Key Inventory", "Buy Medicine", "Hug Grandmother", "Key Interact", "Talk Grandmother" })
            {
                i = after("input " + input, i);
                Assert.True(i >= 0, input);
            }
            // the click while input was disabled gave nothing
            int disabled = after("succeeded DisableInput()", -1);
            // The first input line after DisableInput succeeded must be Key Interact, so the click
            // before "key e" produced none.
            Assert.Equal(after("input Key Interact", disabled), Array.FindIndex(lines, disabled, z => z.StartsWith("input ")));
        }
    }
}
