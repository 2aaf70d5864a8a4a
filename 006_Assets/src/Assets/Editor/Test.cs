/*
 * Runs a scripted test against the experience manager over a console line protocol: a command X is
 * sent as "start X" and is answered by "succeeded X" or "failed X". The constructor loads the
 * script file and starts a reader thread, which keeps only the relevant replies in a shared
 * synchronized list. A second thread builds a place and two characters, plays the script, and then
 * shows a pass or fail narration. Script lines can skip waiting, skip position resets and bind
 * responses to player input, and an "input Reset" line restarts the script thread from setup.
 */
namespace Renlavex.Api
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;

    class Test : Communication
    {
        /// <summary>
        /// Milliseconds that StartAndWait allows for a reply, so 100000 gives 100 seconds.
        /// </summary>
        private const float timeout = 100000f;
        /// <summary>
        /// Replies shared by two threads: the reader thread appends to it, and the script thread
        /// polls it and removes entries.
        /// </summary>
        private ArrayList console;
        private string[] actions;
        /// <summary>
        /// A script line ending in this symbol is sent without waiting for its reply.
        /// </summary>
        private const string dontWaitSymbol = ".";
        /// <summary>
        /// A script line starting with this symbol does not reset Player or NPC positions
        /// afterwards.
        /// </summary>
        private const string dontResetSymbol = "-";
        /// <summary>
        /// Set by an "EnableInput()" script line; it makes Start hand over to RespondToInputs
        /// instead of showing the completion narration.
        /// </summary>
        private bool inputEnabled;
        /// <summary>
        /// 0 during setup, 1 while the script runs and 2 after a failure; Reset acts only in state
        /// 1.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Commands sent without waiting whose "succeeded" or "failed" reply is still expected;
        /// SanityCheck settles them.
        /// </summary>
        private List<string> IgnoreSucceed = new List<string>();
        /// <summary>
        /// Maps an input message, as built by ManageInput, to the command to run when that exact
        /// message arrives.
        /// </summary>
        private Dictionary<string, string> inputs = new Dictionary<string, string>();
        /// <summary>
        /// Input message from a "for" line that is waiting for the next script line to become its
        /// response; it carries over between Run calls.
        /// </summary>
        private string inputAction;
        public Test(string argument) : base(argument)
        {
            actions = File.ReadAllLines(argument);
            new Thread(Main).Start();
        }
        private void Main()
        { // Read all lines.
            console = ArrayList.Synchronized(new ArrayList());
            Thread thread = new Thread(Start);
            thread.Start();
            while (true)
            {
                var response = ConsoleExperienceManager.Console.ReadLine();
                // A reset discards every stored reply and restarts the script from setup on a new
                // thread.
                if (response.Equals("input Reset"))
                {
                    console.Clear();
                    thread.Abort();
                    thread = new Thread(Start);
                    thread.Start();
                }
                else
                {
                    // Drops every line that is not a command reply, a bound input message or a
                    // cancel, so the list holds only what the script thread waits for.
                    if (!response.Contains("succeeded") && !response.Contains("failed") && !inputs.ContainsKey(response) && response != "input Cancel")
                    {
                        continue;
                    }
                    console.Add(response);
                }
            }
        }

        private void Start()
        {
            // Setup runs in state 0, so the SetPosition line in Character does not also trigger
            // Reset.
            state = 0;
            // Setup runs the place, the Player, the NPC, and then the camera and fade-in. && stops
            // at the first step that fails and falls through to the failure path.
            if (Run(Place, true) && Run(Character(), true) && Run(NPC(), true) && Run(Initial, true))
            {
                state = 1;
                // With state now 1, passing both names moves Player and NPC to their start
                // positions before the script runs.
                Reset("Player NPC");
                if (Run(actions, true))
                {
                    if (inputEnabled && RespondToInputs())
                    {
                        Finish();
                        return;
                    }
                    if (Run(Complete, true))
                    {
                        Finish();
                        return;
                    }
                }
            }
            // Reached when setup, the script or the completion narration fails. Fail runs without
            // SanityCheck, so pending failed replies cannot stop the failure narration.
            state = 2;
            Run(Fail, false);
            Finish();
        }

        /// <summary>
        /// Each time the reply list grows, looks up the newest entry in inputs and runs and awaits
        /// its bound command. Returns true once "input Cancel" is present, and leaves that entry
        /// for Finish to consume.
        /// </summary>
        private bool RespondToInputs()
        {
            int previous = console.Count;
            while (true)
            {
                if (console.Count > previous)
                {
                    previous = console.Count;
                    if (inputs.ContainsKey((string)console[previous - 1]))
                    {
                        StartAndWait(inputs[(string)console[previous - 1]]);
                    }
                    if (console.Contains("input Cancel")) return true;
                }
            }
        }
        /// <summary>
        /// Blocks until the player cancels, removes that reply, and then asks the experience
        /// manager to quit.
        /// </summary>
        private void Finish()
        {
            WaitFor("input Cancel");
            ConsoleExperienceManager.Console.WriteLine("start Quit()");
        }
        /// <summary>
        /// Executes script lines in order and returns false at the first failure. A "for" line
        /// registers an input binding whose response is the next line. Blank lines are skipped
        /// after the pending-reply check, a leading "-" suppresses the reset, and a trailing "."
        /// sends without waiting. Example: "-Wave(NPC)." sends "start Wave(NPC)", records
        /// "Wave(NPC)" in IgnoreSucceed and does not reset the NPC.
        /// </summary>
        private bool Run(string[] coms, bool sanityCheck = true)
        {
            foreach (var item in coms)
            {
                bool reset = true;
                // Tested before trimming, so only lines with "//" in the very first column are
                // skipped here.
                if (item.StartsWith("//")) continue;
                var data = item.Trim();
                if (data.ToLower().StartsWith("for"))
                {
                    inputAction = ManageInput(data);
                    continue;
                }
                // The line right after a "for" line is stored as that binding's response and is
                // not run now.
                if (inputAction != null)
                {
                    inputs[inputAction] = data;
                    inputAction = null;
                    continue;
                }
                // Checked before every line, including blank ones, so a failed unwaited command
                // stops the script at the following line.
                if (sanityCheck && !SanityCheck())
                    return false;
                if (data.Length == 0)
                {
                    continue;
                }
                if (data.StartsWith(dontResetSymbol))
                {
                    reset = false;
                    data = data.Remove(0, dontResetSymbol.Length);
                }
                if (data.EndsWith(dontWaitSymbol))
                {
                    // Only the last "." is removed, so a dot inside the arguments is kept.
                    string msg = data.Remove(data.LastIndexOf(dontWaitSymbol), dontWaitSymbol.Length);
                    IgnoreSucceed.Add(msg);
                    ConsoleExperienceManager.Console.WriteLine(Start(msg));
                }
                else if (!StartAndWait(data)) return false;
                if (reset) Reset(data);
                // Matched after the "-" prefix is removed; the "." form does not match because
                // data still ends with the dot.
                if (data.Equals("EnableInput()")) inputEnabled = true;
            }
            return true;
        }
        /// <summary>
        /// Turns the text after "for " into the exact input message to bind. "for arrived Door"
        /// gives "input arrived Player Door", "for key E" gives "input Key E", and "for cancel"
        /// gives "input Cancel". Any other type, such as "for talk NPC", first sends "start
        /// EnableIcon(talk, talk, NPC, talk)" and then binds "input talk NPC".
        /// </summary>
        private string ManageInput(string item)
        {
            string log = item.Substring(item.IndexOf("for ") + 4);
            string type = log.Substring(0, log.Contains(" ") ? log.IndexOf(' ') : log.Length);
            // When the type is the last word, IndexOf returns -1 and the start becomes
            // type.Length, so entityList is empty: "cancel" gives -1 + 6 + 1 = 6 and "".
            string entityList = log.Substring(log.IndexOf(type + " ") + type.Length + 1);
            switch (type.ToLower())
            {
                case "arrived":
                    return "input arrived Player " + entityList;
                case "key":
                    return "input Key " + entityList;
                case "cancel":
                    return "input Cancel";
            }
            // If we don't want to press a key or input for something else
            ConsoleExperienceManager.Console.WriteLine(Start(string.Format("EnableIcon({0}, {0}, {1}, {0})", type, entityList)));
            return "input " + log;
        }
        /// <summary>
        /// Finds the first stored reply that answers a command in IgnoreSucceed. A "failed" reply
        /// makes the check fail, while a "succeeded" reply is consumed and its command is dropped
        /// from the set. Only one reply is settled per call, and with none pending the check
        /// returns true. The lock keeps the reader thread out while the list is enumerated.
        /// </summary>
        private bool SanityCheck()
        {
            string lastCall;
            lock (console.SyncRoot) lastCall = console.Cast<string>().FirstOrDefault(z => IgnoreSucceed.Select(x => Succeeded(x)).Contains(z) || IgnoreSucceed.Select(x => Failed(x)).Contains(z));
            if (lastCall != null)
            {
                if (lastCall.Contains("failed"))
                {
                    return false;
                }
                // The command is everything after the first space: "succeeded Wave(NPC)" gives
                // "Wave(NPC)".
                IgnoreSucceed.Remove(lastCall.Substring(lastCall.IndexOf(' ') + 1));
                console.Remove(lastCall);
            }
            return true;
        }
        /// <summary>
        /// Moves Player, NPC or both back to their test positions when the item names them. The
        /// NPC's expression is reset without waiting, and each move is awaited.
        /// </summary>
        private void Reset(string item)
        {
            if (state != 1) return;
            if (item.Contains("Player"))
            {
                StartAndWait("SetPosition(Player, Test)");
            }
            if (item.Contains("NPC"))
            {
                ConsoleExperienceManager.Console.WriteLine(Start("SetExpression(NPC)"));
                StartAndWait("SetPosition(NPC, Test.NPC)");
            }
        }
        /// <summary>
        /// Sends the command and spins until its "succeeded" reply appears. Returns false if a
        /// "failed" reply shows up or if more than timeout milliseconds pass. The success reply is
        /// removed so that a later identical command waits for its own answer.
        /// </summary>
        private bool StartAndWait(string msg)
        {
            ConsoleExperienceManager.Console.WriteLine(Start(msg));
            DateTime start = DateTime.Now;
            while (!console.Contains(Succeeded(msg)))
            {
                if (DateTime.Now.Subtract(start).TotalMilliseconds > timeout)
                    return false;
                if (console.Contains(Failed(msg)))
                {
                    return false;
                }
            }
            console.Remove(Succeeded(msg));
            return true;
        }

        /// <summary>
        /// Spins with no time limit until the exact line appears, then consumes it.
        /// </summary>
        private bool WaitFor(string msg)
        {
            while (!console.Contains(msg)) { }
            console.Remove(msg);
            return true;
        }
        private string[] Complete { get { return new string[]{ "SetNarration('Test Complete')",
                                                    "ShowNarration()" }; } }
        private string[] Fail { get { return new string[]{  "SetNarration('Test Failed')",
                                                    "ShowNarration()"}; } }
        private string[] Place
        {
            get
            {
                return new string[]{"CreatePlace(Test, Test)"};
            }
        }
        private string[] Initial
        {
            get
            {
                return new string[]
                {
                    "SetCameraMode(follow)",
                    "SetCameraFocus(Player)",
                    "FadeIn()"
                };
            }
        }
        private string[] Character()
        {
            return new string[] { "CreateCharacter(Player, M)",
                                  "SetEyeColor(Player, Green)",
                                  "SetHairStyle(Player, Parted)",
                                  "SetSkinColor(Player, 8)",
                                  "SetAge(Player, 30)",
                                  "SetWeight(Player, 100)",
                                  "SetClothing(Player, PeasantMale)",
                                  "SetPosition(Player, Test)" };
        }
        private string[] NPC()
        {
            return new string[] { "CreateCharacter(NPC, F)",
                                  "SetClothing(NPC, Peasant)",
                                  "SetHairStyle(NPC, Shoulder)",
                                  "SetSkinColor(NPC, 3)",
                                  "SetAge(NPC, 50)",
                                  "SetWeight(NPC, 150)"};
        }
        private string[] Item
        {
            get
            {
                return new string[]{"CreateItem(potion, Potion)",
                                    "CreateItem(sword, Sword)"};
            }
        }

        /// <summary>
        /// These formats must match the replies exactly, because the reader filters on "succeeded"
        /// and "failed" and StartAndWait compares whole lines.
        /// </summary>
        private string Start(string log) { return string.Format("start {0}", log); }
        private string Succeeded(string log) { return string.Format("succeeded {0}", log); }
        private string Failed(string log) { return string.Format("failed {0}", log); }
    }
}
