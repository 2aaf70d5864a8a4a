/*
 * Runs a scripted test experience on a background thread that the constructor starts. Main writes
 * a fixed series of "start ..." command lines through Console.WriteLine, then blocks on
 * Console.ReadLine to react to incoming lines until one begins with "error". Script state lives in
 * the static varList of named string arrays. Pressing the Inventory key flips the cameraMode entry
 * between "object" and "room" and sends the matching SetCameraMode command.
 * groundActionWithVariable substitutes variable values into a command and can wait for a reply or
 * a delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using ConsoleExperienceManager;

namespace ConsoleExperienceManager
{
    namespace Test
    {
        class BuiltInCommunication : Communication
        {
            /// <summary>
            /// Keys may repeat, and the list is static, so every instance and the worker thread
            /// share it.
            /// </summary>
            static List<Pair<string, string[]>> varList = new List<Pair<string, string[]>>();

            /// <summary>
            /// Each construction overwrites this with the newest thread.
            /// </summary>
            static Thread thread;
            /// <summary>
            /// The argument is ignored and construction is delegated to the parameterless
            /// constructor.
            /// </summary>
            public BuiltInCommunication(string arg):this()
            {

            }
            public BuiltInCommunication()
                : base(null)
            {
                // Main runs on its own thread, so ReadLine's blocking wait does not hold up the
                // caller.
                thread = new Thread(NotMain);
                thread.Start();
            }

            /// <summary>
            /// True if any entry with this key has value at position index; an index past the
            /// entry's array throws.
            /// </summary>
            private static bool checkVar(string key, int index, string value)
            {
                foreach (Pair<string, string[]> var in varList)
                {
                    if (var.First.Equals(key) && (var.Second[index]).Equals(value))
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Only the first values.Length elements are compared, so values {"object"} also
            /// matches an entry holding {"object", "x"}.
            /// </summary>
            private static void removeVar(string key, string[] values)
            {
                bool valuesMatch;
                for (int i = 0; i < varList.Count; i++)
                {
                    if (varList[i].First.Equals(key))
                    {
                        valuesMatch = true;
                        for(int j=0; j<values.Length; j++)
                        {
                            if(values[j] != varList[i].Second[j])
                            {
                                valuesMatch = false;
                            }
                        }
                        if (valuesMatch)
                        {
                            varList.RemoveAt(i);
                            // Stepping back after RemoveAt keeps the element that shifted into
                            // slot i from being skipped.
                            i--;
                        }

                    }
                }
            }

            /// <summary>
            /// Tokens split on spaces, parentheses and commas. A token such as "$cameraMode[0]"
            /// whose name before '[' (with '$' dropped) equals var.First becomes var.Second[0]; for
            /// example, "SetCameraMode($cameraMode[0])" with {"object"} becomes
            /// "SetCameraMode(object)".
            /// </summary>
            private static void groundActionWithVariable(Pair<string, string[]> var, string action, string line)
            {
                int index;
                string actionFinal = action;

                foreach (string varname in action.Split(' ', '(', ')', ','))
                {
                    if (varname.Contains("[") && varname.Substring(0, varname.IndexOf('[')).Replace("$", "").Equals(var.First))
                    {
                        index = Convert.ToInt32(varname.Substring(varname.IndexOf('[') + 1, varname.IndexOf(']') - varname.IndexOf('[') - 1));
                        actionFinal = actionFinal.Replace(varname, var.Second[index]);
                    }
                }

                // With "; wait", only the part before the first ';' is sent, then the method waits
                // as the last word directs.
                if (actionFinal.Contains("; wait"))
                {
                    Console.WriteLine("start " + actionFinal.Substring(0, actionFinal.IndexOf(';')));
                    // The last word comes from the unsubstituted action and is "started",
                    // "succeeded" or a number of seconds.
                    string waitNum = action.Split(' ').Last();
                    if (waitNum.Equals("started"))
                    {
                        // Every incoming line is consumed and dropped until the reply names the
                        // command with its quotes removed.
                        while ((line = Console.ReadLine()) != "started " + actionFinal.Substring(0, actionFinal.IndexOf(';')).Replace("'", "").Replace(";", ""))
                        {
                        }
                    } else if (waitNum.Equals("succeeded"))
                    {
                        while ((line = Console.ReadLine()) != "succeeded " + actionFinal.Substring(0, actionFinal.IndexOf(';')).Replace("'", "").Replace(";", ""))
                        {
                        }
                    } else
                    {
                        // A last word that is not an integer makes Int32.Parse throw.
                        System.Threading.Thread.Sleep(Int32.Parse(waitNum) * 1000);
                    }
                }
                else
                {
                    Console.WriteLine("start " + actionFinal.Replace("; ", ""));

                }
            }

            /// <summary>
            /// Wraps Main so it matches the thread's parameterless entry point.
            /// </summary>
            private static void NotMain()
            {
                Main(null);
            }
            static void Main(string[] args)
            {
                String line;
                bool fadeOut = false;

                // cameraMode starts as "object", so the first Inventory press switches to track
                // mode.
                varList.Add(new Pair<string, string[]>("cameraMode", new string[] { "object" }));

                //ExperienceStart
                Console.WriteLine("Renlavex v0.1");

                //1-1 start
                Console.WriteLine("start CreatePlace(Test, Test); wait succeeded");
                Console.WriteLine("start CreateCharacter(Player, M); wait succeeded");
                Console.WriteLine("start SetPosition(Player, Test);");
                Console.WriteLine("start SetEyeColor(Player, Green);");
                Console.WriteLine("start SetHairStyle(Player, Short);");
                Console.WriteLine("start SetSkinColor(Player, 8);");
                Console.WriteLine("start SetAge(Player, 30);");
                Console.WriteLine("start SetWeight(Player, 150);");
                Console.WriteLine("start SetClothing(Player, PeasantMale);");
                Console.WriteLine("start SetCameraFocus(Player);");
                Console.WriteLine("start SetCameraMode(focus);");
                Console.WriteLine("start EnableInput();");
                Console.WriteLine("start FadeIn();");
                
                // Each pass blocks in ReadLine, so the loop only advances when another thread
                // supplies a line.
                while (!((line = Console.ReadLine()).StartsWith("error")) && !fadeOut)
                {
                    if (line == "")
                    {

                    } else if(line == "input Key Inventory" && checkVar("cameraMode", 0, "object"))
                    {
                        foreach (Pair<string, string[]> var in varList)
                        {
                            if (var.First.Equals("cameraMode"))
                            {
                                // Writing into the stored array changes the list entry in place.
                                var.Second[0] = ("room");
                                
                            }
                        }
                        Console.WriteLine("start SetCameraMode(track)");
                    } else if (line == "input Key Inventory" && checkVar("cameraMode", 0, "room"))
                    {
                        foreach (Pair<string, string[]> var in varList)
                        {
                            if (var.First.Equals("cameraMode"))
                            {
                                var.Second[0] = ("object");

                            }
                        }
                        Console.WriteLine("start SetCameraMode(focus)");
                    }  
                }
            }
        }
    }
}
