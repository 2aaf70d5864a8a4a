/*
 * Reads a domain file and a folder of game action files through the library's translators and
 * checks the types, constants, operators and agents they build. DomainTranslator gives types and
 * macro actions, UnityActionTranslator one micro action per file.
 */
using System;
using System.IO;
using System.Linq;
using Library;
using Xunit;

namespace Tests.Library
{
    // The translators share one type collection (a static in Translator), so their tests run in one collection.
    [Collection("Translator")]
    public class TranslatorTests
    {
        static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "Library", name);

        [Fact]
        public void DomainTypesHaveConstantsAndParents()
        {
            var types = new DomainTranslator(Data("domain.txt")).GetTypes();
            Assert.Equal(new[] { "Player", "Merchant" }, types["Character"].constants);
            // The lookup finds "character" in lower case, and a type matches its child but not an
            // unrelated type.
            Assert.True(types["Thing"].Matches(types["character"]));
            Assert.False(types["Place"].Matches(types["Character"]));
            // Thing's extended constants hold those of its descendants; sorting keeps their order
            // out of the check.
            Assert.Equal(new[] { "Coin", "Market", "Merchant", "Player" }, types["Thing"].extended_constants.OrderBy(z => z));
            var error = Assert.Throws<Exception>(() => types["Dragon"]);
            Assert.Contains("'Dragon' type does not exist", error.Message);
        }

        [Fact]
        public void DomainOperatorsHaveTypedTitledArguments()
        {
            var actions = new DomainTranslator(Data("domain.txt")).GetActions();
            Assert.Equal(new[] { "walk", "buy" }, actions.Select(z => z.name));
            Assert.All(actions, z => Assert.IsType<MacroAction>(z));
            var buy = actions[1].args.ToList();
            Assert.Equal(new[] { "buyer", "seller", "item" }, buy.Select(z => z.title));
            Assert.Equal(new[] { "Character", "Character", "Item" }, buy.Select(z => z.type.name));
        }

        [Fact]
        public void AgentsAreTheConstantsOfATypesChildren()
        {
            var domain = new DomainTranslator(Data("domain.txt"));
            domain.GetActions();
            // GetActions runs before GetAgents here, and the agents come back unsorted, in this
            // order.
            Assert.Equal(new[] { "Player", "Merchant", "Market", "Coin" }, domain.GetAgents("Thing"));
        }

        [Fact]
        public void GameActionsComeOneAFileTypedFromTheirTypeLines()
        {
            // The domain is translated first, filling the shared type collection that the game
            // actions are typed against.
            new DomainTranslator(Data("domain.txt")).GetActions();
            var actions = new UnityActionTranslator(Data("actions")).GetActions().OrderBy(z => z.name).ToList();
            Assert.Equal(new[] { "Give", "WalkTo" }, actions.Select(z => z.name));
            Assert.All(actions, z => Assert.IsType<MicroAction>(z));
            Assert.Equal(new[] { "Character", "Place" }, actions[1].args.Select(z => z.type.name));
        }
    }
}
