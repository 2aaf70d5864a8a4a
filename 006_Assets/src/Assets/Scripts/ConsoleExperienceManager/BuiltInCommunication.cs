/*
 * Runs a scripted controller on its own thread that talks a line-based text protocol over the
 * console. It writes "start <command>" lines and reads replies such as "succeeded <command>",
 * "input ..." and "error ...". The constructor starts the thread; Main sends the setup commands,
 * then answers each incoming line, matched exactly, with a fixed response. Most responses move the
 * player between a pair of linked points and send each step only after the previous step's exact
 * "succeeded" reply has been read, dropping any other line read in the meantime. A static list of
 * key/value-array pairs, with helpers to test, remove and substitute entries into command text, is
 * shared by the static members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ConsoleExperienceManager {
    /// <summary>
    /// Every field and helper is static, so all instances share one thread reference and one
    /// variable list; the base constructor is given null.
    /// </summary>
    class BuiltInCommunication : Communication {
        /// <summary>
        /// Holds the thread running NotMain; each construction starts another thread and overwrites
        /// this reference, so only the latest one is kept here.
        /// </summary>
        private static Thread thread;

        /// <summary>
        /// Ignores its argument and delegates to the parameterless constructor, so the thread is
        /// started the same way in both cases.
        /// </summary>
        public BuiltInCommunication(string arg) : this() { }

        public BuiltInCommunication() : base(null) {
            // Main blocks on Console.ReadLine for its whole life, so running it on the
            // constructing thread would keep the constructor from returning until the loop ends.
            thread = new Thread(NotMain);
            thread.Start();
        }

        /// <summary>
        /// Returns true when some entry has the given key and its value at position index equals
        /// value, scanning in list order and stopping at the first hit. Because &amp;&amp;
        /// short-circuits, index is only read for entries whose key matches, so it must lie inside
        /// those entries' arrays. Example: with entry ("door", ["Tavern","open"]), checkVar("door",
        /// 1, "open") is true and checkVar("door", 0, "open") is false.
        /// </summary>
        private static bool checkVar(string key, int index, string value) {
            foreach (Pair<string, string[]> var in varList) {
                if (var.First.Equals(key) && var.Second[index].Equals(value)) {
                    return true;
                }
            }
            // Reached when no entry matched, which includes an empty list.
            return false;
        }

        /// <summary>
        /// Removes every entry with the given key whose first values.Length strings equal values in
        /// order. Positions past values.Length are not compared, so values acts as a prefix and an
        /// empty array removes all entries with that key. Example: with ("door", ["A","open"]) and
        /// ("door", ["B","open"]), removeVar("door", ["A"]) removes only the first.
        /// </summary>
        private static void removeVar(string key, string[] values) {
            for (int i = 0; i < varList.Count; i++) {
                if (varList[i].First.Equals(key)) {
                    bool isEqual = true;
                    // Each position up to values.Length is read from the entry's array, so values
                    // must not be longer than the array of any entry with a matching key.
                    for (int j = 0; j < values.Length; j++) {
                        // String != compares content rather than reference, so equal strings built
                        // separately still match.
                        if (values[j] != varList[i].Second[j])
                            isEqual = false;
                    }
                    
                    // Decrementing i after RemoveAt makes the loop revisit the same index, which
                    // now holds the element that shifted down; without it, two adjacent matching
                    // entries would leave the second one in place.
                    if (isEqual)
                        varList.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Shared by all instances and threads; each entry pairs a variable name with a value array
        /// that the helpers index by position.
        /// </summary>
        private static List<Pair<string, string[]>> varList = new List<Pair<string, string[]>>();

        /// <summary>
        /// Fills a variable's values into an action template, sends the result as a start command,
        /// and optionally blocks. A token such as $x[1] whose name (the part before '[', with '$'
        /// removed) equals var.First is replaced by var.Second[1]; tokens naming other variables
        /// are left as written. Example: var ("x", ["Player","Tavern.Door"]) and action
        /// "Enter($x[0], $x[1]); wait succeeded" become "Enter(Player, Tavern.Door); wait
        /// succeeded".
        /// </summary>
        private static void groundActionWithVariable(Pair<string, string[]> var, string action, string line) {
            string groundedAction = action;
            // Splitting on space, parentheses and comma isolates bracketed tokens from the call
            // syntax: "$x[1]);" splits into "$x[1]", "" and ";", so the token is clean.
            foreach (string word in action.Split(' ', '(', ')', ',')) {
                if (word.Contains("[")) {
                    if (word.Substring(0, word.IndexOf('[')).Replace("$", "").Equals(var.First)) {
                        // Parses the text between the first '[' and the first ']' as the index;
                        // for "$x[1]" the '[' sits at position 2, so the substring starts at 3
                        // with length 4 - 2 - 1 = 1, giving 1.
                        int index = Convert.ToInt32(word.Substring(word.IndexOf('[') + 1, word.IndexOf(']') - word.IndexOf('[') - 1));
                        // Replace swaps every occurrence of the token in the whole string, so a
                        // token that appears twice in the template is filled in both places.
                        groundedAction = groundedAction.Replace(word, var.Second[index]);
                    }
                }
            }
            // A "; wait" part makes the call blocking: the text before the first ';' is sent as
            // the command, then the template's last space-separated word decides how to wait.
            if (groundedAction.Contains("; wait")) {
                Console.WriteLine("start " + groundedAction.Substring(0, groundedAction.IndexOf(';')));
                // The last word of the template, for example "succeeded" in "...; wait succeeded"
                // or "2" in "...; wait 2".
                string term = action.Split(' ').Last();
                if (term.Equals("started")) {
                    // Blocks until a reply of the form "started <command>" arrives, where
                    // apostrophes are stripped from the expected command even though the sent
                    // command keeps them; every other line read meanwhile is discarded, since line
                    // is a local copy the caller never sees.
                    while ((line = Console.ReadLine()) != "started " + groundedAction.Substring(0, groundedAction.IndexOf(';')).Replace("'", "").Replace(";", "")) { }
                } else if (term.Equals("succeeded")) {
                    // Same pattern but waits for the "succeeded <command>" reply instead of
                    // "started".
                    while ((line = Console.ReadLine()) != "succeeded " + groundedAction.Substring(0, groundedAction.IndexOf(';')).Replace("'", "").Replace(";", "")) { }
                } else {
                    // Any other last word must parse as whole seconds, so "; wait 2" sleeps 2000
                    // ms and reads no replies during that time.
                    Thread.Sleep(int.Parse(term) * 1000);
                }
            } else {
                // With no wait, every "; " is removed from the text and the command is sent
                // without blocking.
                Console.WriteLine("start " + groundedAction.Replace("; ", ""));
            }
        }


        /// <summary>
        /// ThreadStart takes no arguments, so this wrapper is the thread's entry point and calls
        /// Main with null args.
        /// </summary>
        static private void NotMain()
        {
            Main(null);
        }

        /// <summary>
        /// Drives the whole session: sends the setup commands, then reads one line per iteration
        /// and answers it.
        /// </summary>
        private static void Main(string[] args) {
            // Write text to the Console.
            bool done = false;
            // The banner line has no "start " prefix, unlike every command that follows.
            Console.WriteLine("Renlavex v0.1");
            // Setup commands are written back to back without waiting for replies; the character's
            // further setup is tied to the CreateCharacter success reply handled in the loop
            // below.
            Console.WriteLine("start CreatePlace(City, City);");
            Console.WriteLine("start ");
            Console.WriteLine("start CreatePlace(Blacksmith, Blacksmith);");
            Console.WriteLine("start CreatePlace(AlchemyShop, AlchemyShop);");
            Console.WriteLine("start CreateCharacter(Player, F);");
            string line;

            // Reads and answers lines until one starting with "error" arrives, which ends the
            // loop, Main and the thread. Matching is exact and case-sensitive, so a line with
            // extra whitespace or any other text matches no branch and is simply passed over.
            while (!(line = Console.ReadLine()).StartsWith("error") && !done) {
                if (line == "") {
                    // Do nothing
                } else if (line == "succeeded CreateCharacter(Player, F)") {
                    // Once the player exists, clothing, hair and position are requested together;
                    // only SetPosition's success is awaited, after which the camera commands are
                    // sent one at a time, each after the previous one succeeds.
                    Console.WriteLine("start SetClothing(Player, Noble)");
                    Console.WriteLine("start SetHairStyle(Player, Ponytail)");
                    Console.WriteLine("start SetPosition(Player, Blacksmith)");

                    // Any other reply arriving during this wait, including input lines, is
                    // consumed here and never reaches the branches of the outer loop.
                    while ((line = Console.ReadLine()) != "succeeded SetPosition(Player, Blacksmith)") { }

                    Console.WriteLine("start SetCameraMode(follow)");

                    while ((line = Console.ReadLine()) != "succeeded SetCameraMode(follow)") { }

                    // Focus is requested only after follow mode is confirmed.
                    Console.WriteLine("start SetCameraFocus(Player)");

                    while ((line = Console.ReadLine()) != "succeeded SetCameraFocus(Player)") { }

                    //Library
                    Console.WriteLine("start EnableIcon(Open, hand, Library.Door, Open, true)");

                    //GreatHall
                    Console.WriteLine("start EnableIcon(Open, hand, GreatHall.Gate, Open, true)");
                    // Icon commands are written without waiting for replies; the handlers further
                    // down answer "input Open <door>" lines for door names like these.
                    Console.WriteLine("start EnableIcon(Open, hand, GreatHall.BasementDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, hand, GreatHall.LeftDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, hand, GreatHall.RightDoor, Open, true)");

                    //Farm
                    Console.WriteLine("start EnableIcon(Open, hand, Farm.Door, Open, true)");

                    //Dining Room
                    Console.WriteLine("start EnableIcon(Open, open, DiningRoom.Door, Open,true)");

                    //Courtyard
                    Console.WriteLine("start EnableIcon(Open, hand, Courtyard.Gate, Open, true)");

                    //Cottage
                    Console.WriteLine("start EnableIcon(Open, hand, Cottage.Door, Open, true)");

                    //City
                    Console.WriteLine("start EnableIcon(Open, hand, City.GreenHouseDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, hand, City.BrownHouseDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, hand, City.BlueHouseDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, hand, City.RedHouseDoor, Open, true)");

                    //Castle Crossroads
                    Console.WriteLine("start EnableIcon(Open, hand, CastleCrossroads.Gate, Open, true)");

                    //Castle Bedroom
                    Console.WriteLine("start EnableIcon(Open, open, CastleBedroom.Door, Open, true)");

                    //Tavern
                    Console.WriteLine("start EnableIcon(Open, open, Tavern.Door, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, open, Tavern.BackDoor, Open, true)");

                    //Dungeon
                    Console.WriteLine("start EnableIcon(Open, open, Dungeon.Door, Open, true)");

                    //Storage
                    Console.WriteLine("start EnableIcon(Open, open, Storage.Door, Open, true)");

                    //Hallway
                    Console.WriteLine("start EnableIcon(Open, open, Hallway.Door, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, open, Hallway.BackDoor, Open, true)");

                    //Blacksmith
                    Console.WriteLine("start EnableIcon(Open, open, Blacksmith.Door, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, open, AlchemyShop.Door, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, open, Blacksmith.BackDoor, Open, true)");
                    Console.WriteLine("start EnableIcon(Open, open, AlchemyShop.BackDoor, Open, true)");

                    Console.WriteLine("start ");
                    Console.WriteLine("start     CreateItem(Bottle, Bottle)");

                    // Written only after every setup, icon and item command above has been sent.
                    Console.WriteLine("start Game");
                } else if (line == "input Selected Start") {
                    // A "Selected Start" input fades in and enables input without waiting for
                    // either reply.
                    Console.WriteLine("start FadeIn()");
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Key Inventory") {
                    // The Inventory and Interact keys switch the camera mode between track and
                    // follow, and no reply is awaited.
                    Console.WriteLine("start SetCameraMode(track)");
                } else if (line == "input Key Interact") {
                    Console.WriteLine("start SetCameraMode(follow)");
                } else if (line == "input arrived Player position Camp.Exit") {
                    // Reaching Camp.Exit moves the player to Bridge.NorthEnd. Every transition
                    // handler uses the same four steps (disable input, exit the current point,
                    // enter the linked point, re-enable input) and sends each step only after the
                    // exact success reply of the previous one, so the player cannot act mid-move;
                    // the Bridge.NorthEnd handler below reverses this, making the pair a two-way
                    // link.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Camp.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Camp.Exit, true)") { }
                    Console.WriteLine("start Enter(Player, Bridge.NorthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Bridge.NorthEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Bridge.NorthEnd") {
                    // Reverse of the Camp.Exit link, returning the player from Bridge.NorthEnd to
                    // Camp.Exit in the same disable, exit, enter, enable order.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Bridge.NorthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Bridge.NorthEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Camp.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Camp.Exit, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Bridge.SouthEnd") {
                    // Bridge.SouthEnd leads to SpookyPath.WestEnd, and the next handler is its
                    // reverse.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Bridge.SouthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Bridge.SouthEnd, true)") { }
                    Console.WriteLine("start Enter(Player, SpookyPath.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, SpookyPath.WestEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position SpookyPath.WestEnd") {
                    // SpookyPath.WestEnd returns to Bridge.SouthEnd. An "error" reply read during
                    // any of these waits is discarded like other lines; only the outer loop checks
                    // for it.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, SpookyPath.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, SpookyPath.WestEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Bridge.SouthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Bridge.SouthEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Bridge.WestEnd") {
                    // Bridge.WestEnd joins ForestPath.EastEnd, so the bridge has three linked
                    // ends: north to the camp, south to SpookyPath and west to ForestPath.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Bridge.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Bridge.WestEnd, true)") { }
                    Console.WriteLine("start Enter(Player, ForestPath.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, ForestPath.EastEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position ForestPath.EastEnd") {
                    // ForestPath.EastEnd goes back to Bridge.WestEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, ForestPath.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, ForestPath.EastEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Bridge.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Bridge.WestEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position SpookyPath.EastEnd") {
                    // SpookyPath.EastEnd, the end of that path away from the bridge, leads to
                    // Ruins.Exit.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, SpookyPath.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, SpookyPath.EastEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Ruins.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Ruins.Exit, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Ruins.Exit") {
                    // Ruins.Exit returns to SpookyPath.EastEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Ruins.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Ruins.Exit, true)") { }
                    Console.WriteLine("start Enter(Player, SpookyPath.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, SpookyPath.EastEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position ForestPath.WestEnd") {
                    // ForestPath.WestEnd continues on to CastleCrossroads.EastEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, ForestPath.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, ForestPath.WestEnd, true)") { }
                    Console.WriteLine("start Enter(Player, CastleCrossroads.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, CastleCrossroads.EastEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position CastleCrossroads.EastEnd") {
                    // CastleCrossroads.EastEnd returns to ForestPath.WestEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, CastleCrossroads.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, CastleCrossroads.EastEnd, true)") { }
                    Console.WriteLine("start Enter(Player, ForestPath.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, ForestPath.WestEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position CastleCrossroads.WestEnd") {
                    // CastleCrossroads.WestEnd leads on to City.EastEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, CastleCrossroads.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, CastleCrossroads.WestEnd, true)") { }
                    Console.WriteLine("start Enter(Player, City.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.EastEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position City.EastEnd") {
                    // City.EastEnd returns to CastleCrossroads.WestEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.EastEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.EastEnd, true)") { }
                    Console.WriteLine("start Enter(Player, CastleCrossroads.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, CastleCrossroads.WestEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position City.WestEnd") {
                    // City.WestEnd leads to Port.Exit.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.WestEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Port.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Port.Exit, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Port.Exit") {
                    // Port.Exit returns to City.WestEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Port.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Port.Exit, true)") { }
                    Console.WriteLine("start Enter(Player, City.WestEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.WestEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position City.NorthEnd") {
                    // City.NorthEnd leads to Farm.Exit; by arrival the city links east to the
                    // crossroads, west to the port and north to the farm, and the door handlers
                    // below link it to buildings.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.NorthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.NorthEnd, true)") { }
                    Console.WriteLine("start Enter(Player, Farm.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Farm.Exit, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Farm.Exit") {
                    // Farm.Exit returns to City.NorthEnd.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Farm.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Farm.Exit, true)") { }
                    Console.WriteLine("start Enter(Player, City.NorthEnd, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.NorthEnd, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Farm.Door") {
                    // Door handlers differ from arrival handlers only in their trigger, an "input
                    // Open <door>" line instead of an arrival; opening Farm.Door places the player
                    // at Cottage.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Farm.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Farm.Door, true)") { }
                    Console.WriteLine("start Enter(Player, Cottage.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Cottage.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Cottage.Door") {
                    // Cottage.Door leads back to Farm.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Cottage.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Cottage.Door, true)") { }
                    Console.WriteLine("start Enter(Player, Farm.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Farm.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open City.RedHouseDoor") {
                    // City.RedHouseDoor opens onto Tavern.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.RedHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.RedHouseDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Tavern.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Tavern.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Tavern.Door") {
                    // Tavern.Door returns to City.RedHouseDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Tavern.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Tavern.Door, true)") { }
                    Console.WriteLine("start Enter(Player, City.RedHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.RedHouseDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open City.BrownHouseDoor") {
                    // City.BrownHouseDoor leads to Tavern.BackDoor, a second link between the city
                    // and the tavern.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.BrownHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.BrownHouseDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Tavern.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Tavern.BackDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Tavern.BackDoor") {
                    // Tavern.BackDoor returns to City.BrownHouseDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Tavern.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Tavern.BackDoor, true)") { }
                    Console.WriteLine("start Enter(Player, City.BrownHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.BrownHouseDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open City.GreenHouseDoor") {
                    // City.GreenHouseDoor leads to Blacksmith.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.GreenHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.GreenHouseDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Blacksmith.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Blacksmith.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Blacksmith.Door") {
                    // Blacksmith.Door returns to City.GreenHouseDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Blacksmith.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Blacksmith.Door, true)") { }
                    Console.WriteLine("start Enter(Player, City.GreenHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.GreenHouseDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Blacksmith.BackDoor") {
                    // Exit and Enter both name Blacksmith.BackDoor, so the player leaves and
                    // re-enters at the same door and ends where they started, with input disabled
                    // in between.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Blacksmith.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Blacksmith.BackDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Blacksmith.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Blacksmith.BackDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open City.BlueHouseDoor") {
                    // City.BlueHouseDoor leads to AlchemyShop.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, City.BlueHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, City.BlueHouseDoor, true)") { }
                    Console.WriteLine("start Enter(Player, AlchemyShop.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, AlchemyShop.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open AlchemyShop.Door") {
                    // AlchemyShop.Door returns to City.BlueHouseDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, AlchemyShop.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, AlchemyShop.Door, true)") { }
                    Console.WriteLine("start Enter(Player, City.BlueHouseDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, City.BlueHouseDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open AlchemyShop.BackDoor") {
                    // As with Blacksmith.BackDoor, exit and entry use the same door,
                    // AlchemyShop.BackDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, AlchemyShop.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, AlchemyShop.BackDoor, true)") { }
                    Console.WriteLine("start Enter(Player, AlchemyShop.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, AlchemyShop.BackDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open CastleCrossroads.Gate") {
                    // Opening CastleCrossroads.Gate places the player at Courtyard.Exit; the way
                    // back is triggered by arriving at Courtyard.Exit, not by opening a door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, CastleCrossroads.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, CastleCrossroads.Gate, true)") { }
                    Console.WriteLine("start Enter(Player, Courtyard.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Courtyard.Exit, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Courtyard.Exit") {
                    // Arrival at Courtyard.Exit returns the player to CastleCrossroads.Gate.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Courtyard.Exit, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Courtyard.Exit, true)") { }
                    Console.WriteLine("start Enter(Player, CastleCrossroads.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, CastleCrossroads.Gate, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Courtyard.Gate") {
                    // Courtyard.Gate leads to GreatHall.Gate.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Courtyard.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Courtyard.Gate, true)") { }
                    Console.WriteLine("start Enter(Player, GreatHall.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, GreatHall.Gate, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open GreatHall.Gate") {
                    // GreatHall.Gate returns to Courtyard.Gate.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, GreatHall.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, GreatHall.Gate, true)") { }
                    Console.WriteLine("start Enter(Player, Courtyard.Gate, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Courtyard.Gate, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open GreatHall.RightDoor") {
                    // GreatHall.RightDoor leads to Hallway.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, GreatHall.RightDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, GreatHall.RightDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Hallway.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Hallway.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Hallway.Door") {
                    // Hallway.Door returns to GreatHall.RightDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Hallway.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Hallway.Door, true)") { }
                    Console.WriteLine("start Enter(Player, GreatHall.RightDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, GreatHall.RightDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input arrived Player position Hallway.Stairs") {
                    // Arriving at Hallway.Stairs, rather than opening a door, moves the player to
                    // Dungeon.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Hallway.Stairs, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Hallway.Stairs, true)") { }
                    Console.WriteLine("start Enter(Player, Dungeon.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Dungeon.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Dungeon.Door") {
                    // Opening Dungeon.Door returns the player to Hallway.Stairs.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Dungeon.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Dungeon.Door, true)") { }
                    Console.WriteLine("start Enter(Player, Hallway.Stairs, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Hallway.Stairs, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Hallway.BackDoor") {
                    // Hallway.BackDoor leads to Library.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Hallway.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Hallway.BackDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Library.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Library.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Library.Door") {
                    // Library.Door returns to Hallway.BackDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Library.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Library.Door, true)") { }
                    Console.WriteLine("start Enter(Player, Hallway.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Hallway.BackDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open DiningRoom.Door") {
                    // DiningRoom.Door leads to GreatHall.BasementDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, DiningRoom.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, DiningRoom.Door, true)") { }
                    Console.WriteLine("start Enter(Player, GreatHall.BasementDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, GreatHall.BasementDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open GreatHall.BasementDoor") {
                    // GreatHall.BasementDoor returns to DiningRoom.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, GreatHall.BasementDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, GreatHall.BasementDoor, true)") { }
                    Console.WriteLine("start Enter(Player, DiningRoom.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, DiningRoom.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open DiningRoom.BackDoor") {
                    // DiningRoom.BackDoor leads to Storage.Door.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, DiningRoom.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, DiningRoom.BackDoor, true)") { }
                    Console.WriteLine("start Enter(Player, Storage.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, Storage.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open Storage.Door") {
                    // Storage.Door returns to DiningRoom.BackDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, Storage.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, Storage.Door, true)") { }
                    Console.WriteLine("start Enter(Player, DiningRoom.BackDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, DiningRoom.BackDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open CastleBedroom.Door") {
                    // CastleBedroom.Door leads to GreatHall.LeftDoor.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, CastleBedroom.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, CastleBedroom.Door, true)") { }
                    Console.WriteLine("start Enter(Player, GreatHall.LeftDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, GreatHall.LeftDoor, true)") { }
                    Console.WriteLine("start EnableInput()");
                } else if (line == "input Open GreatHall.LeftDoor") {
                    // GreatHall.LeftDoor returns to CastleBedroom.Door; a line that matches none
                    // of the branches is passed over and the loop reads the next one.
                    Console.WriteLine("start DisableInput()");
                    while ((line = Console.ReadLine()) != "succeeded DisableInput()") { }
                    Console.WriteLine("start Exit(Player, GreatHall.LeftDoor, true)");
                    while ((line = Console.ReadLine()) != "succeeded Exit(Player, GreatHall.LeftDoor, true)") { }
                    Console.WriteLine("start Enter(Player, CastleBedroom.Door, true)");
                    while ((line = Console.ReadLine()) != "succeeded Enter(Player, CastleBedroom.Door, true)") { }
                    Console.WriteLine("start EnableInput()");
                }
            }
        }
    }
}
