/*
 * Maps action names to Action subclasses and turns command text such as Say(NPC, "Hello there")
 * into instances. Register reads each type's Name from an object created without running any
 * constructor, so Name must not depend on constructor state. Parse scans the text by hand. It
 * splits the name from a comma-separated argument list in which double-quoted arguments may hold
 * commas, spaces and backslash escapes. Parse_old does the same with a regular expression. Unknown
 * names yield null.
 */
using Renlavex.Actions;
using Renlavex.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Action = Renlavex.Actions.Action;

namespace Renlavex.Api
{
    class ActionParser
    {
        Dictionary<string, Type> actionTypes = new Dictionary<string, Type>();
        internal void Register<T>() where T : Action
        {
            Register(typeof(T));
        }
        internal void Register(Type type)
        {
            // A type already registered is skipped; a different type with the same Name throws.
            if (!actionTypes.ContainsValue(type))
            {
                var action = FormatterServices.GetUninitializedObject(type) as Action;
                if (actionTypes.ContainsKey(action.Name))
                    throw new Exception("An action with the same name already exists: " + action.Name);
                actionTypes.Add(action.Name, type);
            }
        }
        internal Action Parse(string actionString)
        {
            int i = 0;
            string name = "";
            List<string> arguments = new List<string>();
            try
            {
                // Everything before the first "(" becomes the name; with no "(", the whole text is
                // the name and there are no arguments.
                for (; i < actionString.Length; i++)
                {
                    if (actionString[i] == '(')
                    {
                        break;
                    }
                    name += actionString[i];
                }
                i++;
                for (; i < actionString.Length; i++)
                {
                    if (actionString[i].Equals(')'))
                    {
                        break;
                    }
                    else
                    {
                        // Every position other than ")" starts a new argument, including the space
                        // after a comma; spaces are trimmed later.
                        arguments.Add("");
                    }
                    // An argument whose first non-space character is a double quote is read up to
                    // the closing quote.
                    if (actionString.Substring(i).TrimStart().StartsWith("\""))
                    {
                        i = actionString.IndexOf('"', i) + 1;
                        while (i < actionString.Length)
                        {
                            // A backslash and the character after it are both copied, so \" does
                            // not end the argument and the backslash stays in the value.
                            if (actionString[i].Equals('\\') && i < actionString.Length - 1)
                            {
                                arguments[arguments.Count - 1] += actionString[i];
                                i++;
                            }
                            else if (actionString[i].Equals('"')) 
                            {
                                break;
                                
                            }
                            arguments[arguments.Count - 1] += actionString[i];
                            i++;
                        }
                        // Text after the closing quote up to the next comma is discarded; the for
                        // loop's increment then steps past that comma.
                        while (i < actionString.Length && !actionString[i].Equals(','))
                        {
                            i++;
                        }
                    }
                    else
                    {
                        // Unquoted arguments end at a comma or ")", and the for loop's increment
                        // skips that delimiter.
                        while (i < actionString.Length)
                        {
                            if (actionString[i].Equals(',') || actionString[i].Equals(')'))
                            {
                                break;
                            }
                            arguments[arguments.Count - 1] += actionString[i];
                            i++;
                        }
                    }
                }
            } catch
            {
                throw new Exception(ErrorMessages.FailedToParse(actionString));
            }
            name = name.Trim();
            // Empty and whitespace-only arguments are dropped, so A(x, , y) yields two arguments,
            // not three.
            arguments = arguments.Select(z => z.Trim()).Where(z => z != null && z != "").ToList();

            if (actionTypes.ContainsKey(name))
            {
                Action action = null;
                // With arguments, the type needs a constructor taking a string array. With none, a
                // parameterless constructor is used, and a type without one is reported as short
                // of arguments.
                if (arguments.Count > 0)
                    action = Activator.CreateInstance(actionTypes[name], new object[] { arguments.ToArray() }) as Action;
                else if (actionTypes[name].GetConstructor(Type.EmptyTypes) != null)
                    action = Activator.CreateInstance(actionTypes[name]) as Action;
                else
                    throw new NotEnoughArgumentException(name);
                // Keeps the exact input text so that the action's ToString echoes it.
                action.String = actionString;
                return action;
            }
            else
            {
                return null;
            }
            
        }
        /// <summary>
        /// The name is the run of letters right before "(", and each argument is a quoted or
        /// unquoted segment bounded by "(", "," or ")". Quotes are stripped and String is not set,
        /// so ToString rebuilds the text.
        /// </summary>
        internal Action Parse_old(string actionString)
        {
            string name = Regex.Match(actionString, @"[a-zA-Z]+(?=\()")?.Value ?? "";
            MatchCollection arguments = Regex.Matches(actionString, @"(?<=\()""[^""]+""(?=\))|(?<=\()""[^""]+""(?=,)|(?<=,)\s*""[^""]+""(?=,)|(?<=,)\s*""[^""]+""(?=\))|(?<=\()[^""',]+(?=,)|(?<=,)[^""',]+(?=,)|(?<=,)[^""',]+(?=\))|(?<=\()[^""',]+(?=\))");
            string[] args = new string[arguments.Count];
            for (int i = 0; i < arguments.Count; i++)
                args[i] = arguments[i].Value.Replace("\"", "").Trim();

            if (actionTypes.ContainsKey(name))
            {
                Action action = null;
                if (args.Length > 0)
                    action = Activator.CreateInstance(actionTypes[name], new object[] { args }) as Action;
                else if (actionTypes[name].GetConstructor(Type.EmptyTypes) != null)
                    action = Activator.CreateInstance(actionTypes[name]) as Action;
                else
                    throw new NotEnoughArgumentException(name);
                return action;
            }
            else
            {
                return null;
            }
        }
    }
}
