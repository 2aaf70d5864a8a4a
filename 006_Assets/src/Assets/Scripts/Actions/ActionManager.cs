using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Renlavex.Api;

namespace Renlavex.Actions
{
    /// <summary>
    /// The start of the game. Reads config.json, connects to the experience manager it names, runs the actions
    /// that the experience manager starts ("start Action(...)") frame by frame, stops them ("stop Action(...)"),
    /// and writes back "started", "succeeded", "failed" and "error" lines; logs through the in-game console.
    /// </summary>
    public class ActionManager : MonoBehaviour
    {
        /// <summary>
        /// How many places have been created; each new place is put further along.
        /// </summary>
        internal static int locations;

        private static Communication communication;
        private static readonly List<Action> running = new List<Action>();
        private readonly ActionParser parser = new ActionParser();

        private void Awake()
        {
            foreach (Type type in typeof(Action).Assembly.GetTypes().Where(z => typeof(Action).IsAssignableFrom(z) && !z.IsAbstract))
                parser.Register(type);
            try
            {
                Configuration.Read();
                communication = Connect(Configuration.ExperienceManagerMode, Configuration.ExperienceManagerExecutable, Configuration.ExperienceManagerArguments);
            }
            catch (Exception e)
            {
                Configuration.AddStatus(e.Message);
                InGameConsole.WriteError(e.Message);
            }
        }

        // experience_manager_mode: "builtin", "builtin_test" (the two BuiltInCommunication), "replay" (arguments: the log),
        // "test" (arguments: the script), else "external" (em_path run with experience_manager_arguments).
        private static Communication Connect(string mode, string path, string arguments)
        {
            switch (mode)
            {
                case "builtin": return new ConsoleExperienceManager.BuiltInCommunication(arguments);
                case "builtin_test": return new ConsoleExperienceManager.Test.BuiltInCommunication(arguments);
                case "replay": return new Replay(arguments);
                case "test": return new Api.Test(arguments);
                default: return new ExternalCommunication(path, arguments);
            }
        }

        private void Update()
        {
            if (communication == null) return;
            communication.Update();
            string line;
            while ((line = communication.ReadLine()) != null)
                Receive(line);
            foreach (Action action in running.ToList())
                Run(action);
        }

        private void Receive(string line)
        {
            try
            {
                if (line.StartsWith("start "))
                {
                    if (line.Substring(6).Trim().Length > 0) Begin(line.Substring(6));
                }
                else if (line.StartsWith("stop "))
                    running.FirstOrDefault(z => z.String == line.Substring(5) && z.Status == Status.Running)?.Stop();
                else
                    InGameConsole.WriteLine(line);
            }
            catch (Exception e)
            {
                WriteLine("error " + Message(e));
            }
        }

        private void Begin(string text)
        {
            int note = text.IndexOf(';', Math.Max(0, text.LastIndexOf(')')));
            if (note >= 0) text = text.Substring(0, note);
            Action action = parser.Parse(text);
            if (action == null)
            {
                WriteLine("error " + ErrorMessages.FailedToParse(text));
                return;
            }
            WriteLine("started " + action.String);
            running.Add(action);
            try
            {
                action.Start();
            }
            catch
            {
                running.Remove(action);
                throw;
            }
        }

        private void Run(Action action)
        {
            try
            {
                action.Update();
            }
            catch (Exception e)
            {
                running.Remove(action);
                WriteLine("error " + Message(e));
                return;
            }
            if (action.Status == Status.Succeeded || action.Status == Status.Failed)
            {
                running.Remove(action);
                if (action.Status == Status.Failed && action.StatusMessage != null)
                    InGameConsole.WriteLine("Error in Action " + action.String + ": " + action.StatusMessage);
                WriteLine((action.Status == Status.Succeeded ? "succeeded " : "failed ") + action.String);
            }
        }

        private static string Message(Exception e)
        {
            return (e is TargetInvocationException ? e.InnerException : e).Message;
        }

        /// <summary>
        /// Writes a line to the experience manager, and to the in-game console if log is set.
        /// </summary>
        public static void WriteLine(string line, bool log = true)
        {
            communication.WriteLine(line);
            if (log) InGameConsole.WriteLine(line);
        }

        /// <summary>
        /// Stops every running action.
        /// </summary>
        public static void Stop()
        {
            foreach (Action action in running.Where(z => z.Status == Status.Running).ToList())
                action.Stop();
        }
    }
}
