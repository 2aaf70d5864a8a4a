using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// The story actions G2-G9 through the host: an experience manager script (data/act) with two characters, the place
    /// Tavern (a door, a chair, a bed and a table) and items sends each action once its predecessor has ended.
    /// </summary>
    public class StoryActionTests
    {
        static string Script(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "act", name);

        static string[] Lines(string output) => output.Split('\n').Select(z => z.Trim()).ToArray();

        // Where the host's end report puts a character in Tavern: its z.
        static float Z(string output, string character) =>
            float.Parse(Regex.Match(output, "Scene: Tavern/" + character + @" at \(.*, (\S+)\)").Groups[1].Value, CultureInfo.InvariantCulture);

        [Fact]
        public void EveryStoryActionSucceeds()
        {
            // Collects the quoted actions in story.sh that start with a capital letter; a quoted
            // text holding "$" is left out.
            string[] actions = Regex.Matches(File.ReadAllText(Script("story.sh")), "\"([A-Z]\\w*\\([^\"$]*\\))\"").Cast<Match>().Select(z => z.Groups[1].Value).ToArray();
            // The click is typed only after the aura has been disabled, so "aura" should find
            // nothing to click.
            string output = GameHost.Run("external", "sh", Script("story.sh"), input: "wait SUCCEEDED</color> DisableEffect(Tom, Aura)\nclick aura\n", seconds: 240);
            string[] lines = Lines(output);
            Func<string, int> at = line => Array.IndexOf(lines, line);

            // 67 literal actions; the last one is left out of the success check below.
            Assert.Equal(67, actions.Length);
            foreach (string action in actions.Take(actions.Length - 1))
                Assert.True(at("succeeded " + action) > at("started " + action) && at("started " + action) >= 0, action);
            Assert.DoesNotContain(lines, z => z.StartsWith("failed ") || z.StartsWith("error "));
            // Walking reports the arrival at the position it ends at; the taken coin ends in Tom's hand; Anna sits.
            Assert.InRange(at("input arrived Tom position Tavern.Corner"), at("started WalkTo(Tom, Tavern.Corner)"), at("succeeded WalkTo(Tom, Tavern.Corner)"));
            Assert.Contains("Scene: Tavern/Tom/hand_l/palm/Coin", lines);
            Assert.Contains("Scene: Tavern/Anna at (303.0, 0.0, 2.0), standing False", lines);
            Assert.Contains("Scene: Limbo/Sword", lines); // sheathed
            // The effect named as it was enabled is gone; the camera's focus ends with its blend (1 s), after the Wait beside it.
            Assert.Contains("Warning: Nothing to click named aura", lines);
            Assert.True(at("succeeded SetCameraFocus(Anna)") > at("succeeded Wait(0.1)"));
        }

        [Fact]
        public void MistakesComeBackWithTheCodesMessagesAndTheGameGoesOn()
        {
            // The previous LC_ALL is restored in finally even if the run throws; if it was unset,
            // setting null removes it again.
            string culture = Environment.GetEnvironmentVariable("LC_ALL"), output;
            // The child process takes the environment at start, so only the host sees this
            // culture.
            Environment.SetEnvironmentVariable("LC_ALL", "de_DE.UTF-8"); // the host runs where a comma separates decimals
            try { output = GameHost.Run("external", "sh", Script("mistakes.sh"), seconds: 120); }
            finally { Environment.SetEnvironmentVariable("LC_ALL", culture); }
            string[] lines = Lines(output);
            string[] errors = lines.Where(z => z.StartsWith("error ")).ToArray();

            // An array comparison checks order and count too, so the Trumpet error must occur
            // twice.
            Assert.Equal(new[]
            {
                "error The specified body type does not exist", "error Specified item type does not exist: Gem",
                "error Specified outfit does not exist: Pirate", "error Specified hairstyle does not exist: Mohawk",
                "error Target must be in the same place as the character: Yard.Table", "error Specified argument must be an item: Anna",
                "error Target must not be the same entity", "error Specified effect does not exist: sparkles",
                "error The specified sound effect does not exist: Trumpet", "error The specified sound effect does not exist: Trumpet",
                "error Specified camera mode does not exist", "error The specified target is not a valid position: Camera",
                "error Enter(Tom) must have 2 arguments.", "error Give(Anna, Tom) must have 3 arguments."
            }, errors);
            Assert.Contains("failed Sit(Tom, Tavern.Chair)", lines);
            Assert.Contains("Sit(Tom, Tavern.Chair): The chair is already occupied by another entity", output);
            Assert.Contains("failed Projectile(Tom, Yard.Table, red)", lines);
            Assert.Contains("succeeded Wave(Tom)", lines);
            // Z reads the last number in the report: "at (303.0, 0.0, 2.0)" gives 2.0.
            Assert.True(Z(output, "Tom") > 1, "Align from afar brings Tom to the table at z 2");
            Assert.True(Z(output, "Anna") < 1.5f, "WalkToSpot takes z 0.5 as a decimal");
            Assert.Contains("started Quit()", lines);
        }
    }
}
