/*
 * Runs the game host twice through mono, once with editor commands passed as arguments and once
 * with customization clicks written to its stdin, and checks what it printed. Each run sits behind
 * a Lazy, so it happens once, on the first test that reads it, and every later test reuses the
 * same output. After cuts that output into the block printed for one echoed command, and each test
 * asserts on the blocks of the commands it covers.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests.Game
{
    /// <summary>
    /// The editor tools and the customization screen, through the host's options: "Host.exe --editor" on the project
    /// folder data/ed/proj (assets with .meta GUIDs, the sliders CSV, the sounds and icons, the character Hero.txt), and
    /// "Host.exe --customize" clicked through by typed device input. One run of each, shared by the tests.
    /// </summary>
    public class EditorTests
    {
        static readonly string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "ed");

        /// <summary>
        /// Every command is a separate argument, and Host quotes each one, so commands holding
        /// spaces reach the host whole while stdin stays empty.
        /// </summary>
        static readonly Lazy<string> editor = new Lazy<string>(() => Host("", "--editor", Path.Combine(data, "proj"),
            "select Assets/Tex.png", "menu Assets/Selection to Text", "menu Assets/Select Reverse Dependencies [Slow]", "menu Assets/Custom Code",
            "character Hero.txt", "inspect CharacterSliders Populate Keyframes From Path", "slider NoseSize 50", "slider Mouth 10",
            "inspect CharacterSliders Refresh", "inspect Equipmentizer Retarget Bones", "list SFX", "list IconManager"));

        /// <summary>
        /// The clicks go on stdin one per line, with a closing newline so the last click is a
        /// complete line too.
        /// </summary>
        static readonly Lazy<string> screen = new Lazy<string>(() => Host(string.Join("\n", "click Categories/Outfits", "click Elements/PEASANT",
            "click Categories/Hair Styles", "click Elements/SHORT_BEARD", "click Categories/Skin", "click Elements/7", "click Categories/Change",
            "click Categories/Hair Styles", "click Elements/BUN") + "\n", "--customize", "Male25", "Female25"));

        static string Host(string input, params string[] args)
        {
            // Each argument, with the path of Host.exe first, is wrapped in double quotes and
            // joined with spaces into mono's command line.
            var host = Process.Start(new ProcessStartInfo("mono", string.Join(" ", new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe") }.Concat(args).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            });
            // The error stream is read in the background from before any input is written, and
            // stdin is closed after writing so the host sees the end of its input.
            var errors = host.StandardError.ReadToEndAsync();
            host.StandardInput.Write(input);
            host.StandardInput.Close();
            var output = host.StandardOutput.ReadToEndAsync();
            // After 60 seconds the host is killed; either way Result waits for each stream to end,
            // and stdout comes back ahead of stderr rather than interleaved with it.
            if (!host.WaitForExit(60000)) host.Kill();
            return output.Result + errors.Result;
        }

        // What the host printed for one command (up to the next one).
        static string After(Lazy<string> run, string command)
        {
            string text = run.Value.Replace("\r", "");
            // Skips the echoed "> command" line, 3 characters beyond the command itself: for "list
            // SFX" echoed at index 100, start is 111. LastIndexOf picks the last echo, so a
            // command given twice, as "click Categories/Hair Styles" is, yields its second block.
            int start = text.LastIndexOf("> " + command + "\n") + command.Length + 3;
            // The block ends before the next prompt, or at the end of the output when none
            // follows, so it carries no final newline.
            int end = text.IndexOf("\n> ", start);
            return text.Substring(start, (end < 0 ? text.Length : end) - start);
        }

        [Fact]
        public void LoadingTheEditorSetsTheAnalyticsServiceMenu()
        {
            // StartsWith requires this to be the very first text on stdout.
            Assert.StartsWith("Analytics service menu disabled: True", editor.Value);
        }

        [Fact]
        public void SelectionToTextCopiesThePathsAndLogsTheGuids()
        {
            string shown = After(editor, "menu Assets/Selection to Text");
            Assert.Contains("GUIDs\n1a2b3c4d5e6f708192a3b4c5d6e7f801", shown);
            Assert.Contains("Copy buffer: Paths\nAssets/Tex.png\n", shown);
        }

        [Fact]
        public void ReverseDependenciesSelectWhatUsesTheSelectionEvenIndirectly()
        {
            string shown = After(editor, "menu Assets/Select Reverse Dependencies [Slow]");
            Assert.Contains("Selection: Assets/Hero.prefab, Assets/Mat.mat\n", shown); // the prefab through its material
            Assert.Contains("Copy buffer: Object\tDepends On\nAssets/Hero.prefab\tAssets/Tex.png\nAssets/Mat.mat\tAssets/Tex.png\n", shown);
        }

        [Fact]
        public void CustomCodeSelectsItsListedAssets()
        {
            Assert.Equal("Selection: Assets/Downloaded Assets/Fantasy props/mesh/coin-single.FBX", After(editor, "menu Assets/Custom Code"));
        }

        // NoseSize's CSV shape "Genesis3Male.CTRLNoseSize" finds the mesh's "head.CTRLNoseSize" and lerps 0..80 at 50;
        // Mouth below its first keyframe (20 -> 10) keeps that keyframe's weight.
        [Fact]
        public void SlidersSetBlendShapeWeightsFromTheCsvKeyframes()
        {
            // The slider commands run between Populate and Refresh, so only Refresh reports 50 and
            // 10.
            Assert.Contains("Sliders (5 keyframes): NoseSize=0, Mouth=0\n", After(editor, "inspect CharacterSliders Populate Keyframes From Path"));
            string shown = After(editor, "inspect CharacterSliders Refresh");
            Assert.Contains("Sliders (5 keyframes): NoseSize=50, Mouth=10\n", shown);
            Assert.Contains("shapes head.CTRLNoseSize=40 Mouth_Wide=10\n", shown);
        }

        [Fact]
        public void RetargetBonesMovesTheEquipmentOntoTheBodySkeleton()
        {
            Assert.Contains("Armor: root Armature/Hips; bones Armature/Hips Armature/Hips/Spine Armature/Hips/Spine/Cape;", After(editor, "inspect Equipmentizer Retarget Bones"));
        }

        [Fact]
        public void SoundAndIconListsHoldTheirFoldersAssets()
        {
            // Only the list's first line is kept; its names are split on ", " and sorted, so the
            // order the host lists them in does not matter.
            Assert.Equal(new[] { "Door", "Theme" }, After(editor, "list SFX").Split('\n')[0].Substring("SFX: ".Length).Split(new[] { ", " }, StringSplitOptions.None).OrderBy(z => z));
            Assert.Equal(new[] { "coin", "talk" }, After(editor, "list IconManager").Split('\n')[0].Substring("IconManager: ".Length).Split(new[] { ", " }, StringSplitOptions.None).OrderBy(z => z));
        }

        [Fact]
        public void ClickingElementsOfTheCustomizationScreenDressesTheCharacter()
        {
            Assert.Contains("Elements: BEGGAR | PEASANT | HEAVYARMOUR |", After(screen, "click Categories/Outfits"));
            Assert.Contains("| BANDIT | NAKED\n", After(screen, "click Categories/Outfits")); // the extra item last
            Assert.Contains("character1 shows: PEASANT, SHORT_BEARD, SHORT_BEARD_FACIAL, Eye_L, Eye_R, Skin; skin 7 (0.87, 0.63, 0.45)", After(screen, "click Elements/7"));
            // Change moves to character2, which shows none of the elements clicked for character1.
            Assert.Contains("character2 shows: Eye_L, Eye_R, Skin, Naked;", After(screen, "click Categories/Change"));
            Assert.Contains("character2 shows: BUN, Eye_L, Eye_R, Skin, Naked;", After(screen, "click Elements/BUN"));
        }
    }
}
