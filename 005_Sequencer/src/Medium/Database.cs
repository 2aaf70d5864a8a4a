/*
 * Holds the state of a small adventure game and turns input and plot events into command
 * sequences. The constructor seeds item lists, icon state and named state values (fluents), then
 * registers the sequences built in GetAll and the input rewrites built in GetBindings. Initialize
 * applies SetPosition and EnableIcon commands to that state. Get maps an input string to a
 * Sequence, first testing its binding against the current player actions. Update returns icon
 * commands for the two gates. Step lambdas change the shared lists, icons and fluents, so later
 * lookups and predicates depend on what earlier sequences changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PlotGraph;

namespace Medium
{
    /// <summary>
    /// Every predicate and step lambda in GetAll takes a Database parameter named _ and reads its
    /// private members; this works because the lambdas are declared inside this class.
    /// </summary>
    public class Database
    {
        /// <summary>
        /// Item lists keyed by owner name, such as Player, Merchant or Camp.Chest; moving an item
        /// in a sequence is a Remove on one owner paired with an Add on another.
        /// </summary>
        private Lists lists;
        /// <summary>
        /// Built once by GetAll in the constructor and searched by Get.
        /// </summary>
        private ActionSequences actions;

        /// <summary>
        /// Returns the sequence for an input string. When player actions are given and a binding
        /// exists for the input, the binding's predicate is tested on each lowercased action, and
        /// the first action that passes becomes the lookup key. Otherwise, or when no action
        /// passes, the raw input is looked up. Example: with playerActions null, the bindings are
        /// skipped and actions.Get(input) is returned directly.
        /// </summary>
        public Sequence Get(string input, List<string> playerActions = null)
        {
            // Kept in a field because the two "input Report" predicates in GetAll read it; a call
            // with null makes them choose the variant without the report option.
            this.playerActions = playerActions;
            if (playerActions != null && bindings.Contains(input.ToLower()))
            {
                var match = bindings[input];
                // FirstOrDefault yields null when no action passes the predicate, which drops
                // through to the plain lookup below.
                var found = playerActions.FirstOrDefault(z => match(z.ToLower()));

                if (found != null)
                {
                    return actions.Get(found);
                }
            }

            return actions.Get(input);
        }

        /// <summary>
        /// Enable returns a string and DisableAll a sequence of strings; Update and many step
        /// lambdas return those results, so changing icon state also produces output commands.
        /// </summary>
        private Icons icons;
        /// <summary>
        /// Fixed catalogue from Items(); GetItem searches it by the "name" field.
        /// </summary>
        private List<Item> items;
        private Fields fields;
        private Bindings bindings;
        /// <summary>
        /// Named values such as PlayerLocation, GameOver, InventoryOpen, robbed and body; robbed
        /// and body are set by the "input Rob" and "input Loot" sequences and read by the Steal and
        /// Pickup bindings, so those inputs must come first.
        /// </summary>
        private Fluents fluents;
        private Sequence actionNotInPlotgraph;
        /// <summary>
        /// Set on every Get call and read by the Report predicates.
        /// </summary>
        private List<string> playerActions;

        /// <summary>
        /// Static, so constructing another Database replaces the instance that all of them see.
        /// </summary>
        internal static Strings strings;
        /// <summary>
        /// Order matters: items must exist before the lists are seeded, because GetItem searches
        /// items and would fail on a null list.
        /// </summary>
        public Database(string fieldsPath)
        {
            strings = new Strings();

            fluents = new Fluents();
            // Starting location; Initialize overwrites it when a SetPosition names Player, and the
            // Walk and Go sequences update it.
            fluents.Set("PlayerLocation", "Market".GetString());

            icons = new Icons();
            fields = new Fields(fieldsPath);

            items = Items();

            lists = new Lists();
            // Initial inventories: the Merchant has two items, the Grandmother the player's coin,
            // the Guard and the Bandit a sword each, and the chest the bandit's coin. The swords
            // here are what CharacterIsArmed finds.
            lists.Add("Merchant".GetString(), GetItem("Medicine".GetString()));
            lists.Add("Merchant".GetString(), GetItem("MerchantSword".GetString()));
            lists.Add("Grandmother".GetString(), GetItem("PlayerCoin".GetString()));
            lists.Add("Guard".GetString(), GetItem("GuardSword".GetString()));
            lists.Add("Bandit".GetString(), GetItem("BanditSword".GetString()));
            lists.Add("Camp.Chest".GetString(), GetItem("BanditCoin".GetString()));

            bindings = GetBindings();
            actions = GetAll();
            // Two-step narration sequence telling the player the action cannot be done now.
            actionNotInPlotgraph = new Sequence("default", "empty")
                .Add("SetNarration", false, "You cannot do this action at this time.".GetString())
                .Add("ShowNarration", false);
        }

        /// <summary>
        /// Applies setup commands in two passes: every SetPosition first, then every EnableIcon,
        /// whatever their order in the list. Other commands are ignored. The regex splits on
        /// parentheses and commas, so "SetPosition(Medicine, Merchant)" yields SetPosition,
        /// Medicine and " Merchant". GetArgs then drops the command name and trims, giving
        /// [Medicine, Merchant].
        /// </summary>
        public void Initialize(List<string> list) {
            foreach (var command in list.Where(z => z.StartsWith("SetPosition")))
            {
                var captures = Regex.Matches(command, @"[^\(,\)]+");
                if (captures.Count > 0)
                {
                    var args = GetArgs(captures).ToList();
                    // A Player position sets the location, and a known item goes into the named
                    // owner's list. Any other first argument, such as a character, changes nothing
                    // here. Each SetPosition needs at least two arguments, because args[1] is
                    // read.
                    if (args[0].Equals("Player"))
                    {
                        fluents.Set("PlayerLocation", args[1]);
                    }
                    else if (GetItem(args[0])!=null)
                    {
                        lists.Add(args[1], GetItem(args[0]));
                    }
                }
            }
            
            foreach (var command in list.Where(z => z.StartsWith("EnableIcon")))
            {
                var captures = Regex.Matches(command, @"[^\(,\)]+");
                if (captures.Count > 0)
                {
                    var args = GetArgs(captures).ToList();
                    // Example: "EnableIcon(Open, exit, Cottage.Door, Open the door, true)" gives
                    // args [Open, exit, Cottage.Door, Open the door, true]. That enables Open on
                    // Cottage.Door with empty third and fourth strings, and the flag is true
                    // because args[4] lowercases to "true". At least three arguments are needed; a
                    // missing fifth gives false.
                    icons.Enable(args[2], args[0], "", "", args.Count > 4 && args[4].ToLower().Equals("true"));
                }
            }
        }

        /// <summary>
        /// Starts at index 1 to skip the command name. It yields lazily, so callers materialize it
        /// with ToList before indexing.
        /// </summary>
        private IEnumerable<string> GetArgs(MatchCollection captures) 
        {
            for (int i = 1; i < captures.Count; i++)
            {
                yield return captures[i].Value.Trim();
            }
        }

        /// <summary>
        /// Several keys are registered more than once with different If predicates. For example,
        /// the two "input Open" sequences for Cottage.Door split on whether Player holds Medicine,
        /// so one of them always holds. The names listed after a step lambda choose which values
        /// arrive in a, in order: in a Rob step listing thief and owner, a[0] is the thief.
        /// </summary>
        private ActionSequences GetAll()
        {
            var sequences = new ActionSequences(this);

            // Win sets GameOver, so the next Close Narration or Pause input resolves to Reset.
            sequences.Add(new Sequence("input Open", "Cottage.Door")
                .If(_ => _.lists.Contains("Player", "Medicine".GetString()))
                .Add((a, _) => Win(_), false));


            sequences.Add(new Sequence("input Open", "Cottage.Door")
                .If(_ => !_.lists.Contains("Player", "Medicine".GetString()))
                .Add("SetNarration", false, "I have to get my grandmother`s medicine first!".GetString())
                .Add("ShowNarration", false));

            sequences.Add(new Sequence("input Selected Start")
                .Add("SetCameraMode", false, "follow")
                .Add("SetCameraFocus", false, "Player")
                .Add("HideMenu", false)
                .Add("FadeIn", false)
                .DontWait()
                .Add("EnableInput", false)
                .DontWait()
                .Add("SetNarration", false, "LEFT click on a highlighted character or object to perform the default action. RIGHT click to choose an action.".GetString())
                .Add("ShowNarration", false));

            sequences.Add(new Sequence("input Close Narration")
                .If(_ => _.fluents.IsTrue("GameOver"))
                .Add("Reset", false));

            sequences.Add(new Sequence("input Pause")
                .If(_ => _.fluents.IsTrue("GameOver"))
                .Add("Reset", false));

            sequences.Add(new Sequence("input Close Narration")
                .If(_ => _.fluents.IsFalse("GameOver"))
                .Add("HideNarration", false));

            // Clearing InventoryOpen here keeps Key Inventory in step, so the next press opens the
            // list instead of closing it.
            sequences.Add(new Sequence("input Close List")
                .If(_ => _.fluents.IsFalse("GameOver"))
                .Add("ClearList", false)
                .Add((a, _) => _.fluents.SetFalse("InventoryOpen"))
                .Add("HideList", false));

            // Pause closes an open inventory the same way Close List does; with the inventory
            // closed it only hides narration.
            sequences.Add(new Sequence("input Key Pause")
                .If(_ => _.fluents.IsFalse("GameOver") && _.fluents.IsTrue("InventoryOpen"))
                .Add("ClearList", false)
                .Add((a, _) => _.fluents.SetFalse("InventoryOpen"))
                .Add("HideList", false));

            sequences.Add(new Sequence("input Key Pause")
                .If(_ => _.fluents.IsFalse("GameOver") && _.fluents.IsFalse("InventoryOpen"))
                .Add("HideNarration", false));

            // Key Inventory toggles on InventoryOpen: this branch fills the list from Player's
            // items, shows it and sets the flag, and the next branch hides it and clears the flag.
            sequences.Add(new Sequence("input Key Inventory")
                .If(_ => _.fluents.IsFalse("InventoryOpen"))
                .Add("ClearList", false)
                .Add((a, _) => _.lists.GetAddToListActions("Player"), false)
                .Add("ShowList", true, "Player", "Inventory".GetString())
                .Add((a, _) => _.fluents.SetTrue("InventoryOpen")));

            sequences.Add(new Sequence("input Key Inventory")
                .If(_ => _.fluents.IsTrue("InventoryOpen"))
                .Add("HideList", false)
                .Add((a, _) => _.fluents.SetFalse("InventoryOpen")));

            // WalkTo is emitted only when neither door names an end or exit point, because those
            // walks come from "arrived" bindings where the player already stands at the door.
            // Example: walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads) gives
            // "", while walk(Player, Market, Market.Gate, ...) gives WalkTo(Player, Market.Gate).
            // Input is disabled around the exit and enter, and PlayerLocation becomes the
            // destination.
            sequences.Add(new Sequence("Walk", "character", "from", "fromDoor", "toDoor", "to")
                .If((_, args) => args[0].Equals("Player"))
                .Add((a, _) => !a[0].Contains("WestEnd") && !a[0].Contains("EastEnd") && !a[0].Contains("Exit") &&
                    !a[1].Contains("WestEnd") && !a[1].Contains("EastEnd") && !a[1].Contains("Exit")
                    ? $"WalkTo({a[2]}, {a[0]})"
                    : "", false, "fromDoor", "toDoor", "character")
                .Add("DisableInput", true)
                .Add((a, _) => $"Exit({a[0]}, {a[1]}, true)", true, "Player", "fromDoor")
                .Add((a, _) => $"Enter({a[0]}, {a[1]}, true)", false, "Player", "toDoor")
                .Add((a, _) => _.fluents.Set("PlayerLocation", a[0]), "to")
                .Add("FadeIn", false)
                .DontWait()
                .Add("EnableInput", false)
            );

            // Non-player walks leave input and PlayerLocation alone, since that fluent tracks only
            // the player.
            sequences.Add(new Sequence("Walk", "character", "from", "fromDoor", "toDoor", "to")
                .If((_, args) => !args[0].Equals("Player"))
                .Add("WalkTo", false, "character", "fromDoor")
                .Add((a, _) => $"Exit({a[0]}, {a[1]})", true, "character", "fromDoor")
                .Add((a, _) => $"Enter({a[0]}, {a[1]})", false, "character", "toDoor"));

            // The first three steps each return a list that may be empty. An NPC thief walks to
            // the owner. When Player is thief or owner, the list is hidden and input is disabled,
            // and the EnableInput step near the end undoes this under the same condition. The item
            // then moves from the owner's list to the thief's. Narration is added only when the
            // owner is Player.
            sequences.Add(new Sequence("Rob", "thief", "item", "owner", "place")
                .Add((a, _) => {
                    var actions = new List<string>();
                    if (!a[0].Equals("Player"))
                    {
                        actions.Add($"WalkTo({a[0]}, {a[1]})");
                    }
                    return actions;
                }, false, "thief", "owner")
                .Add((a, _) => {
                    var actions = new List<string>();
                    if (a[0].Equals("Player") || a[1].Equals("Player"))
                    {
                        actions.Add($"HideList()");
                    }
                    return actions;
                }, false, "thief", "owner")
                .Add((a, _) => {
                    var actions = new List<string>();
                    if (a[0].Equals("Player") || a[1].Equals("Player"))
                    {
                        actions.Add($"DisableInput()");
                    }
                    return actions;
                }, false, "thief", "owner")
                .Add((a, _) => string.Format("Draw({0}, {1})", a[0], _.lists.Get("name", a[0], "sword", bool.TrueString)), "thief")
                .Add("Take", false, "thief", "item", "owner")
                .Add("SetExpression", true, "owner", "Scared")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item")
                .Add((a, _) => _.lists.Add(a[0], GetItem(a[1])), "thief", "item")
                .Add((a, _) => _.lists.Remove(a[0], GetItem(a[1])), "owner", "item")
                .Add((a, _) => {
                    // An unknown item raises PlotGraphException instead of indexing a null Item;
                    // otherwise the item's Own value becomes the step.
                    if (_.GetItem(a[0]) == null) {
                        throw new PlotGraphException($"item {a[0]} does not exist");
                    }
                    return _.GetItem(a[0])["Own"];
                }, false, "item")
                .Add("Pocket", false, "thief", "item")
                .Add((a, _) => a[0].Equals("Player") ? new List<string>() { 
                    string.Format("SetNarration(The {0} stole your {1}.)".GetString(), a[2], _.GetItem(a[1])["description"]?.ToLower()), 
                    "ShowNarration()" } : null, false, "owner", "item", "thief")
                .Add((a, _) => $"Sheathe({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})", false, "thief")
                .Add((a, _) => (a[0].Equals("Player") || a[1].Equals("Player")) ? "EnableInput()" : null, false, "owner", "thief")
                .Add("SetExpression", false, "owner", "Neutral"));
            
            // Against an armed owner only the owner draws; nothing changes hands.
            sequences.Add(new Sequence("Rob", "thief", "item", "owner")
                .If((_, args) => _.CharacterIsArmed(args[2]))
                .Add("WalkTo", false, "thief", "owner")
                .Add((a, _) => $"Draw({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})", true, "owner"));

            sequences.Add(new Sequence("input Rob", "owner")
                .If((_, args) => _.CharacterIsArmed(args[0]))
                .Add("WalkTo", false, "Player", "owner")
                .Add((a, _) => $"Draw({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})", true, "owner"));

            sequences.Add(new Sequence("input Steal", "item")
                .Add("SetNarration", false, "You cannot steal this item at this time.".GetString())
                .Add("ShowNarration", false));

            // Allowed only when Player is armed and the target is not. The target is stored in the
            // robbed fluent, which the "input Steal {0}" binding reads as the owner. The target's
            // items are then listed, each with an active Steal icon.
            sequences.Add(new Sequence("input Rob", "robbed")
                .If((_, args) => _.CharacterIsArmed("Player") && !_.CharacterIsArmed(args[0]))
                .Add("WalkTo", false, "Player", "robbed")
                .Add("ClearList", true)
                .Add((a, _) => _.fluents.Set("robbed", a[0]), "robbed")
                .Add((a, _) => _.lists.GetAddToListActions(a[0]), false, "robbed")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => icons.Enable(z["name"], "Steal", "hand", "Steal " + z["description"], true)).ToList() : null;
                }, false, "robbed")
                .Add("ShowList", true, "robbed", "Items to steal".GetString()));

            // The dialog's bracketed options name ShowMerchandise and Nevermind, which match the
            // "input Selected ShowMerchandise" and "input Selected Nevermind" sequences.
            sequences.Add(new Sequence("input Trade", "other")
                .Add("WalkTo", false, "Player", "other")
                .Add("SetLeft", false, "Player")
                .Add("SetRight", false, "other")
                .Add("SetDialog", false, "Take a look at my fine wares!\\n[ShowMerchandise|Ok]\\n[Nevermind|Never mind]")
                .Add("ShowDialog", true));

            // The Report pair splits on whether any player action contains "report". Only the
            // second variant offers the Reported option, which GetBindings maps to "report*".
            sequences.Add(new Sequence("input Report", "other")
                .If(_ => playerActions == null || !playerActions.Any(z=>z.Contains("report")))
                .Add("WalkTo", false, "Player", "other")
                .Add("SetLeft", false, "Player")
                .Add("SetRight", false, "other")
                .Add("SetDialog(\"What is it, young man?\\n[Nevermind|Never mind]\")", false)
                .Add("ShowDialog", true));

            sequences.Add(new Sequence("input Report", "other")
                .If(_ => playerActions != null && playerActions.Any(z => z.Contains("report")))
                .Add("WalkTo", false, "Player", "other")
                .Add("SetLeft", false, "Player")
                .Add("SetRight", false, "other")
                .Add("SetDialog(\"What is it, young man?\\n[Reported|Tell the guard about the bandit]\\n[Nevermind|Never mind]\")", false)
                .Add("ShowDialog", true));

            // A player reporter only closes the dialog, because the input sequence already walked
            // them over; an NPC reporter walks to the other character.
            sequences.Add(new Sequence("Report", "character", "other", "target", "place")
                .Add((a, _) => a[0].Equals("Player") ? "HideDialog()" : $"WalkTo({a[0]}, {a[1]})", false, "character", "other")
                .Add("SetExpression", false, "character", "Neutral"));

            sequences.Add(new Sequence("input Selected Nevermind")
                .Add("HideDialog", false));

            // For each Merchant item a Buy icon is enabled with flag true and a Steal icon with
            // flag false, then the list is shown.
            sequences.Add(new Sequence("input Selected ShowMerchandise")
                .Add("HideDialog", false)
                .Add("ClearList", false)
                .Add((a, _) => _.lists.GetAddToListActions(a[0]), false, "Merchant")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => _.icons.Enable(z["name"], "Buy", "Buy", "Buy " + z["name"], true)).ToList() : null;
                }, false, "Merchant".GetString())
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => _.icons.Enable(z["name"], "Steal", "Steal", "Steal " + z["name"], false)).ToList() : null;
                }, false, "Merchant".GetString())
                .Add("ShowList", true, "Merchant".GetString(), "Merchandise".GetString()));

            // The guard requires the buyer to hold the price item, args[3]. Example from the Buy
            // binding: buy(Player, Medicine, Merchant, PlayerCoin, Market). Medicine moves from
            // Merchant to Player and PlayerCoin moves from Player to Merchant, so the two
            // Remove/Add pairs keep each item in exactly one list.
            sequences.Add(new Sequence("Buy", "buyer", "item", "Merchant", "price", "place")
                .If((_, args) => _.lists.Contains(args[0], args[3]))
                .Add("WalkTo", false, "buyer", "Merchant".GetString())
                .Add("SetPosition", true, "item")
                .Add((a, _) => a[0].Equals("Player") ? "HideList()" : null, false, "buyer")
                .Add("Give", false, "Merchant".GetString(), "item", "buyer")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item")
                .Add((a, _) => _.lists.Remove(a[0], _.GetItem(a[1])), "Merchant".GetString(), "item")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "buyer", "item")
                .Add((a, _) => _.lists.Remove(a[0], _.GetItem(a[1])), "buyer", "price")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "Merchant".GetString(), "price")
                .Add((a, _) => {
                    if (_.GetItem(a[0]) == null) {
                        throw new PlotGraphException($"item {a[0]} does not exist");
                    }
                    return _.GetItem(a[0])["Own"];
                }, false, "item")
                .Add((a, _) => _.icons.DisableAll(a[0]) , false, "item")
                .Add("Pocket", false, "buyer", "item"));

            // Refusal when Player holds neither coin; the next registration covers holding either
            // coin, so the two predicates are complementary.
            sequences.Add(new Sequence("input Buy", "item")
                .If((_, args) => !_.lists.Contains("Player", GetItem("PlayerCoin".GetString())) &&
                    !_.lists.Contains("Player", GetItem("BanditCoin".GetString())))
                .Add("SetNarration", false, "You cannot pay for this item.".GetString())
                .Add("ShowNarration", true));

            sequences.Add(new Sequence("input Buy", "item")
                .If((_, args) => _.lists.Contains("Player", GetItem("PlayerCoin".GetString())) || 
                    _.lists.Contains("Player", GetItem("BanditCoin".GetString())))
                .Add("SetNarration", false, "You cannot buy this item at this time.".GetString())
                .Add("ShowNarration", true));

            sequences.Add(new Sequence("input Buy", "item")
                .If((_, args) => _.lists.Contains("Player", args[3]))
                .Add("SetNarration", false, "You cannot buy this item at this time.".GetString())
                .Add("ShowNarration", true));

            // An unarmed attacker facing an armed victim only makes the victim draw.
            sequences.Add(new Sequence("Attack", "attacker", "victim", "place")
                .If((_, args) => !_.CharacterIsArmed(args[0]) && _.CharacterIsArmed(args[1]))
                .Add((a, _) => $"Draw({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})", true, "victim"));

            sequences.Add(new Sequence("input Attack", "victim")
                .Add("SetNarration", false, "You cannot attack this person at this time.".GetString())
                .Add("ShowNarration", true));

            // DisableInput is added only when Player takes part. The victim dies and gains a Loot
            // icon. In the last step, a Player victim gets Lose (GameOver), a Player attacker gets
            // EnableInput back, and otherwise the list is empty.
            sequences.Add(new Sequence("Attack", "attacker", "victim", "place")
                .If((_, args) => _.CharacterIsArmed(args[0]))
                .Add("WalkTo", false, "attacker", "victim")
                .Add("StopMovement", false, "victim")
                .Add((a, _) => {
                    var actions = new List<string>();
                    if (a[0].Equals("Player") || a[1].Equals("Player"))
                    {
                        actions.Add($"DisableInput()");
                    }
                    actions.Add($"Draw({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})");
                    return actions;
                }, true, "attacker", "victim")
                .Add("SetExpression", false, "victim", "Scared")
                .Add("Attack", false, "attacker", "victim")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "victim")
                .Add("Die", false, "victim")
                .Add((a, _) => _.icons.Enable(a[0], "Loot", "Loot", "Loot " + a[0], true), false, "victim")
                .Add((a, _) => $"Sheathe({a[0]}, {_.lists.Get("name", a[0], "sword", bool.TrueString)})", false, "attacker")
                .Add((a, _) => a[0].Equals("Player") ? Lose(_) : (a[1].Equals("Player") ? new List<string>() { "EnableInput()" } : new List<string>()), false, "victim", "attacker"));


            // Every icon on Player's items is disabled before one PutIn icon per item is enabled,
            // so each listed item carries only that action.
            sequences.Add(new Sequence("input Put", "container")
                .Add("WalkTo", false, "Player", "container")
                .Add("ClearList", true)
                .Add((a, _) => _.lists.GetAddToListActions(a[0]), false, "Player")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.SelectMany(z => _.icons.DisableAll(z["name"])).ToList() : null;
                }, false, "Player")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => _.icons.Enable(z["name"], "PutIn", "Take", "Put " + z["description"], true)).ToList() : null;
                }, false, "Player")
                .Add((a, _) => $"ShowList({a[0]}, {a[0]})", false, "Player"));

            // Always walks to and lists Camp.Chest, whatever container the input named.
            sequences.Add(new Sequence("input Take", "container")
                .Add("WalkTo", false, "Player", "Camp.Chest")
                .Add("ClearList", true)
                .Add((a, _) => _.lists.GetAddToListActions(a[0]), false, "Camp.Chest".GetString())
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.SelectMany(z => _.icons.DisableAll(z["name"])).ToList(): null;
                }, false, "Camp.Chest".GetString())
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => _.icons.Enable(z["name"], "TakeOut", "Take", "Take " + z["description"], true)).ToList() : null;
                }, false, "Camp.Chest".GetString())
                .Add((a, _) => $"ShowList({a[0]}, {"Bandit's Chest".GetString()})", false, "Camp.Chest".GetString()));

            // The lambda listing item before Camp.Chest reads a[0] as the item and a[1] as the
            // container, so Remove gets (container, item). The same reversed listing appears in
            // put-in and both Loot sequences.
            sequences.Add(new Sequence("take-out", "taker", "item", "container", "place")
                .Add((a, _) => a[0].Equals("Player") ? "HideList()" : $"WalkTo({a[0]}, {a[1]})", false, "taker", "Camp.Chest")
                .Add("Take", true, "taker", "item", "Camp.Chest".GetString())
                .Add("Pocket", false, "taker", "item")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "taker", "item")
                .Add((a, _) => _.lists.Remove(a[1], _.GetItem(a[0])), "item", "Camp.Chest".GetString())
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item"));

            // The item moves from the taker's list to Camp.Chest's list before the Put animation
            // is emitted.
            sequences.Add(new Sequence("put-in", "taker", "item", "container", "place")
                .Add("HideList", false)
                .Add((a, _) => _.icons.DisableAll(a[0]), true, "item")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "Camp.Chest".GetString(), "item")
                .Add((a, _) => _.lists.Remove(a[1], _.GetItem(a[0])), "item", "taker")
                .Add("Put", false, "taker", "item", "Camp.Chest".GetString())
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item"));

            sequences.Add(new Sequence("input Pickup", "item")
                .Add("SetNarration", false, "You cannot take this item at this time.".GetString())
                .Add("ShowNarration", true));

            sequences.Add(new Sequence("input TakeOut", "item")
                .Add("SetNarration", false, "You cannot take this item at this time.".GetString())
                .Add("ShowNarration", true));

            // Stores the looted character in the body fluent, which the "input Pickup {0}" binding
            // reads as the giver.
            sequences.Add(new Sequence("input Loot", "giver")
                .Add("WalkTo", false, "Player", "giver")
                .Add("ClearList", true)
                .Add((a, _) => _.fluents.Set("body", a[0]), "giver")
                .Add((a, _) => _.lists.GetAddToListActions(a[0]), false, "giver")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.SelectMany(z => _.icons.DisableAll(z["name"])).ToList() : null;
                }, false, "giver")
                .Add((a, _) => {
                    var items = _.lists.Get(a[0]);
                    return items != null ? items.Select(z => _.icons.Enable(z["name"], "Pickup", "Take", "Take " + z["description"], true)).ToList(): null;
                }, false, "giver")
                .Add((a, _) => $"ShowList({a[0]}, {a[0]})", false, "giver"));

            // The player reached the body through "input Loot", so this branch only hides the
            // list; the NPC branch below walks to the giver first.
            sequences.Add(new Sequence("Loot", "taker", "item", "giver", "place")
                .If((_, a) => a[0].Equals("Player"))
                .Add("HideList", true)
                .Add("Pickup", false, "taker", "item")
                .Add("Pocket", false, "taker", "item")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "taker", "item")
                .Add((a, _) => _.lists.Remove(a[1], _.GetItem(a[0])), "item", "giver")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item", "giver"));

            sequences.Add(new Sequence("Loot", "taker", "item", "giver", "place")
                .If((_, a) => !a[0].Equals("Player"))
                .Add("WalkTo", false, "taker", "giver")
                .Add("Pickup", true, "taker", "item")
                .Add("Pocket", false, "taker", "item")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item")
                .Add((a, _) => _.lists.Add(a[0], _.GetItem(a[1])), "taker", "item")
                .Add((a, _) => _.lists.Remove(a[1], _.GetItem(a[0])), "item", "giver")
                .Add((a, _) => _.icons.DisableAll(a[0]), false, "item", "giver"));

            // Moves Player straight to Cottage.Door and sets PlayerLocation to Cottage. The
            // OpenInitial icon is disabled so the grandmother's warning no longer appears.
            sequences.Add(new Sequence("input Go", "Home.Door")
                .Add("WalkTo", false, "Player", "Home.Door")
                .Add("DisableInput", true)
                .Add((a, _) => _.icons.Disable("Home.Door", "OpenInitial"), false)
                .Add((a, _) => $"Exit({a[0]}, {a[1]}, true)", false, "Player", "Home.Door")
                .Add((a, _) => $"Enter({a[0]}, {a[1]}, true)", false, "Player", "Cottage.Door")
                .Add((a, _) => _.fluents.Set("PlayerLocation", "Cottage"))
                .Add("EnableInput", false)
            );

            sequences.Add(new Sequence("input Selected Quit")
                .Add("Quit", false));

            sequences.Add(new Sequence("input Selected Credits")
                .Add("ShowCredits", false));

            sequences.Add(new Sequence("input Close Credits")
                .Add("HideCredits", false));

            // Applies only while Player lacks PlayerCoin; its single button selects Nevermind,
            // which just hides the dialog.
            sequences.Add(new Sequence("input OpenInitial", "Home.Door")
                .If((_, args) => !_.lists.Contains("Player", GetItem("PlayerCoin".GetString())))
                .Add("SetLeft", false, "Player")
                .Add("SetRight", false, "Grandmother".GetString())
                .Add((a, _) => "SetDialog(Come here before you leave. I have something important to tell you!\\n[Nevermind|Ok])", false)
                .Add("ShowDialog", true));

            // The dialog's Grandma option leads to "input Selected Grandma", which hands over the
            // coin.
            sequences.Add(new Sequence("input Talk", "Grandmother")
                .Add("WalkTo", false, "Player", "Grandmother")
                .Add("SetLeft", false, "Player")
                .Add("SetRight", false, "Grandmother")
                .Add((a, _) => "SetDialog(\"I am growing weaker by the hour! Please, go to the market and get some medicine. This coin should be enough...\\n[Grandma|I will not let you down, Grandma!]\")", false)
                .Add("ShowDialog", true)
                .Add((a, _) => this.icons.DisableAll("Grandmother"), false));

            // Guarded by the Grandmother still holding the coin, so a repeated selection cannot
            // give a second one. The coin moves to Player and the Home.Door icon is replaced by a
            // Go action.
            sequences.Add(new Sequence("input Selected Grandma")
                .If(_ => _.lists.Contains("Grandmother".GetString(), GetItem("PlayerCoin".GetString())))
                .Add("HideDialog", true)
                .Add((a, _) => _.icons.DisableAll("PlayerCoin".GetString()), false)
                .Add("Take", false, "Player", "PlayerCoin", "Grandmother")
                .Add("Pocket", false, "Player", "PlayerCoin")
                .Add((a, _) => _.lists.Remove("Grandmother".GetString(), GetItem("PlayerCoin".GetString())))
                .Add((a, _) => _.lists.Add("Player", GetItem("PlayerCoin".GetString())))
                .Add((a, _) => _.icons.DisableAll("Home.Door"), false)
                .Add((a, _) => _.icons.Enable("Home.Door", "Go", "exit", "Go to the cottage".GetString(), true), false)
                .Add("SetNarration", false, "You received a coin from your grandmother. You can press i to view your inventory.".GetString())
                .Add("ShowNarration", false));

            // Makes the same coin and icon change as the Grandma selection, but without the Take,
            // Pocket or dialog steps.
            sequences.Add(new Sequence("input Key Shortcut")
                .If(_=> _.lists.Contains("Grandmother".GetString(), GetItem("PlayerCoin".GetString())))
                .Add((a, _) => _.icons.DisableAll("PlayerCoin".GetString()), false)
                .Add((a, _) => _.lists.Remove("Grandmother".GetString(), GetItem("PlayerCoin".GetString())))
                .Add((a, _) => _.lists.Add("Player", GetItem("PlayerCoin".GetString())))
                .Add((a, _) => _.icons.DisableAll("Home.Door"), false)
                .Add((a, _) => _.icons.Enable("Home.Door", "Go", "exit", "Go to the cottage".GetString(), true), false)
                .Add("SetNarration", false, "You received a coin from your grandmother. You can press i to view your inventory.".GetString()));

            return sequences;
        }

        /// <summary>
        /// Returns icon commands for the two gates: each gate that appears as the starting door of
        /// a Player walk in the list is enabled with its label, and every other gate has its icons
        /// disabled. Example: a list holding only "walk(Player, Market, Market.Gate,
        /// Crossroads.Gate, Crossroads)" enables Market.Gate and disables Crossroads.Gate.
        /// </summary>
        public List<string> Update(List<string> list)
        {
            var doors = new Dictionary<string, string>
            {
                { "Market.Gate", "Go to the crossroads".GetString() },
                { "Crossroads.Gate", "Go to the market".GetString() }
            };

            // The lookbehind skips "walk(Player, <from>, " and captures the next argument, here
            // Market.Gate. Filtering out short values drops the empty string returned when a line
            // starts with "walk" but does not match.
            var walkDoors = list.Where(z => z.ToLower().StartsWith("walk"))
                .Select(z => Regex.Match(z, @"(?<=walk\(Player,\s[^,]+,\s)[^,\)]+(?=,|\))").Value)
                .Where(z => z.Length > 1).ToList();

            var doorsWithoutIcon = doors.Where(x => !walkDoors.Contains(x.Key));

            // Union also drops any duplicate command strings between the two groups.
            return doorsWithoutIcon.SelectMany(z => this.icons.DisableAll(z.Key))
                .Union(doors.Except(doorsWithoutIcon)
                .Select(z => this.icons.Enable(z.Key, "Open", "exit", z.Value, true))).ToList();
        }

        /// <summary>
        /// Win and Lose differ only in text; both set GameOver, which switches the Close Narration
        /// and Pause sequences to Reset.
        /// </summary>
        private List<string> Win(Database d)
        {
            d.fluents.SetTrue("GameOver");
            return new List<string>() { "SetNarration(You saved your grandmother!)".GetString(), "ShowNarration()" };
        }

        private List<string> Lose(Database d)
        {
            d.fluents.SetTrue("GameOver");
            return new List<string>() { "SetNarration(You failed!)".GetString(), "ShowNarration()" };
        }

        /// <summary>
        /// Maps player inputs to plot-action templates. {0} is filled from the input, and the
        /// lambdas, evaluated against current state, fill the later placeholders. Buy pays with
        /// PlayerCoin when Player holds it and otherwise with BanditCoin. Arrivals at end or exit
        /// points become walks that start at that point, which the Walk sequence recognizes to skip
        /// WalkTo.
        /// </summary>
        private Bindings GetBindings()
        {
            return new Bindings(this)
                .Add("input Attack {0}", "attack(Player, {0}, {1})", _ => _.fluents["PlayerLocation"])
                .Add("input Buy {0}", "buy(Player, {0}, {3}, {1}, {2})", 
                    _ => _.lists.Contains("Player", "PlayerCoin".GetString()) ? "PlayerCoin".GetString() : "BanditCoin".GetString(), 
                    _ => _.fluents["PlayerLocation"], 
                    _ => "Merchant".GetString())
                .Add("input Give {0}", "give(Player, {0}, {1}, {2})", _ => _.fluents["receiver"], _ => _.fluents["PlayerLocation"])
                .Add("input Pickup {0}", "loot(Player, {0}, {1}, {2})", _ => _.fluents["body"], _ => _.fluents["PlayerLocation"])
                .Add("input Selected Reported", "report*")
                .Add("input Steal {0}", "rob(Player, {0}, {1}, {2})", _ => _.fluents["robbed"], _ => _.fluents["PlayerLocation"])
                .Add("input TakeOut {0}", "take-out(Player, {0}, {1}, {2})", _ => "Chest".GetString(), _ => _.fluents["PlayerLocation"])
                .Add("input PutIn {0}", "put-in(Player, {0}, {1}, {2})", _ => "Chest".GetString(), _ => _.fluents["PlayerLocation"])
                .Add("input Open Crossroads.Gate", "walk(Player, Crossroads, Crossroads.Gate, Market.Gate, Market)".GetString())
                .Add("input Open Market.Gate", "walk(Player, Market, Market.Gate, Crossroads.Gate, Crossroads)".GetString())
                .Add("input arrived Player position Cottage.Exit", "walk(Player, Cottage, Cottage.Exit, Crossroads.EastEnd, Crossroads)".GetString())
                .Add("input arrived Player position Crossroads.WestEnd", "walk(Player, Crossroads, Crossroads.WestEnd, Camp.Exit, Camp)".GetString())
                .Add("input arrived Player position Crossroads.EastEnd", "walk(Player, Crossroads, Crossroads.EastEnd, Cottage.Exit, Cottage)".GetString())
                .Add("input arrived Player position Camp.Exit", "walk(Player, Camp, Camp.Exit, Crossroads.WestEnd, Crossroads)".GetString());
        }

        /// <summary>
        /// True when the character's list holds an item whose sword field equals bool.TrueString,
        /// "True"; only the three swords in Items() have that field.
        /// </summary>
        public bool CharacterIsArmed(string character)
        {
            return lists.Contains(character, "sword", bool.TrueString);
        }

        /// <summary>
        /// Returns null for a null or unknown name; SingleOrDefault throws if two catalogue items
        /// share a name.
        /// </summary>
        private Item GetItem(string name)
        {
            return name != null ? items.SingleOrDefault(z => z["name"].Equals(name)) : null;
        }

        /// <summary>
        /// Every item carries a description, and only swords carry sword = "True", which
        /// CharacterIsArmed and the Draw and Sheathe lookups depend on.
        /// </summary>
        private List<Item> Items()
        {
            return new List<Item>() {
                new Item("Medicine".GetString()).Add("description", "Medicine".GetString()),
                new Item("PlayerCoin".GetString()).Add("description", "Coin".GetString()),
                new Item("BanditCoin".GetString()).Add("description", "Coin".GetString()),
                new Item("BanditSword".GetString()).Add("description", "Sword".GetString()).Add("sword", bool.TrueString),
                new Item("GuardSword".GetString()).Add("description", "Sword".GetString()).Add("sword", bool.TrueString),
                new Item("MerchantSword".GetString()).Add("description", "Sword".GetString()).Add("sword", bool.TrueString)
            };
        }
    }
}
