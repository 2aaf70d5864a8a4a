/*
 * Checks JsonReader against the bindings files in the test data folder. Parse turns each operator
 * binding into a sequence of action steps tied to the domain's operators and the Unity actions,
 * with argument bindings that are operator argument indexes or text, and returns the player's name
 * through an out parameter. ParseInput reads the same file into headers and steps whose bindings
 * stay as strings. The constructor builds the operator and action lists before each test, and
 * Dispose clears the Translator static.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Correlator;
using Library;
using Xunit;
using Action = Library.Action;

namespace Tests.Correlator
{
    // The translators keep the first domain's types in a static of Translator: each test starts from the shipped domain and clears it after.
    [Collection("Translator")]
    public class JsonReaderTests : IDisposable
    {
        /// <summary>
        /// Test data sits in data/corr under the test binaries' folder.
        /// </summary>
        static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "corr", name);
        readonly List<Action> operators, actions;

        /// <summary>
        /// Sets Translator's private static _collection to null by reflection, because no public
        /// member resets it.
        /// </summary>
        static void ClearTypes() => typeof(Translator).GetField("_collection", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        public void Dispose() => ClearTypes();

        public JsonReaderTests()
        {
            // Clearing comes before translating so this test's domain becomes the first one
            // recorded, whatever ran before.
            ClearTypes();
            operators = new DomainTranslator(Data("Story/domain.txt")).GetActions();
            actions = new UnityActionTranslator(Data("Story/Actions")).GetActions();
        }

        [Fact]
        public void ShippedBindingsReadAsOperatorAndInputSequences()
        {
            string player;
            // Assert.Single also fails the test if the shipped file holds more or fewer than one
            // binding.
            var give = Assert.Single(new JsonReader().Parse(Data("Story/bindings.json"), operators, actions, out player));
            Assert.Equal("Player", player);
            Assert.Same(operators.Single(z => z.name == "give"), give.header);
            Assert.Equal(new[] { "WalkTo", "Give" }, give.steps.Select(z => z.action.name));
            // The bindings are argument indexes into give: 0 and 2 here.
            Assert.Equal(new object[] { 0, 2 }, give.steps[0].boundArguments.Select(z => z.binding));
            Assert.All(give.steps, z => Assert.True(z.bound));
            Assert.True(give.bound);
            // Only the second step, Give, is marked primary.
            Assert.Equal(new[] { false, true }, give.steps.Select(z => z.primary));

            // ParseInput keeps the operator's name as a plain string header.
            var input = Assert.Single(new JsonReader().ParseInput(Data("Story/bindings.json"), actions));
            Assert.Equal("give", input.header);
            // Input bindings stay strings, so "0" is not the integer 0.
            Assert.Equal(new object[] { "0", "1", "2" }, input.steps[1].boundArguments.Select(z => z.binding));
        }

        [Fact]
        public void IndexesBindOnlyMatchingOperatorArgumentsAndTextBindsAConstant()
        {
            string player;
            var give = Assert.Single(new JsonReader().Parse(Data("checks.json"), operators, actions, out player));
            Assert.Equal("Guard", player);
            Assert.Equal(new[] { "SetExpression", "Pocket" }, give.steps.Select(z => z.action.name));
            // Bindings can mix kinds: index 2 of give, then the constant text "Happy".
            Assert.Equal(new object[] { 2, "Happy" }, give.steps[0].boundArguments.Select(z => z.binding));
            Assert.True(give.steps[0].primary);
            // argument 1 of give is an item, not a character; there is no argument 9
            Assert.Equal(new object[] { -1, -1 }, give.steps[1].boundArguments.Select(z => z.binding));
            // One unbound step is enough to leave the whole binding unbound.
            Assert.False(give.steps[1].bound);
            Assert.False(give.bound);

            var inputs = new JsonReader().ParseInput(Data("checks.json"), actions);
            Assert.Equal(new[] { "give", "input Talk Guard" }, inputs.Select(z => z.header));
            // In an input header such as "input Talk Guard", the steps bind literal strings.
            Assert.Equal(new object[] { "Guard", "Scared" }, inputs[1].steps[0].boundArguments.Select(z => z.binding));
        }

        [Fact]
        public void OnlyAnExistingJsonFileIsRead()
        {
            string player;
            // A file that exists but is not JSON gives FormatException; a file that is missing
            // gives InvalidOperationException.
            var error = Assert.Throws<FormatException>(() => new JsonReader().Parse(Data("Story/domain.txt"), operators, actions, out player));
            Assert.Equal("The selected file is not in json format.", error.Message);
            var missing = Assert.Throws<InvalidOperationException>(() => new JsonReader().ParseInput(Data("missing.json"), actions));
            Assert.Equal("The specified file does not exist.", missing.Message);
        }
    }
}
