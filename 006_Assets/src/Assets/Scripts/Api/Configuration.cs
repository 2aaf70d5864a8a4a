/*
 * Loads experience manager settings from JSON and edits the text of a UI element named "Status".
 * Read prefers config.json in the working directory and falls back to a "config" TextAsset in
 * Resources. A parse error, or no source at all, throws. On success the mode, executable and
 * arguments are stored from their keys.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;
using System.IO;

namespace Renlavex.Api
{
    internal static class Configuration
    {
        public const string shellScriptArgument = "em_path";
        internal static string ExperienceManagerMode { get; private set; }
        internal static string ExperienceManagerExecutable { get; private set; }
        internal static string ExperienceManagerArguments { get; private set; }
        internal static void Read()
        {
            JSONNode data = null;
            try
            {
                if (File.Exists("config.json"))
                    data = JSON.Parse(File.ReadAllText("config.json"));
                else
                {
                    var config = Resources.Load("config") as TextAsset;
                    if (config != null)
                        data = JSON.Parse(config.text);
                }
            } catch (Exception)
            {
                throw new Exception("An error occured while parsing the configuration file.");
            }
            if (data == null)
                throw new Exception("No configuration file was found.");
            ExperienceManagerMode = data["experience_manager_mode"];
            ExperienceManagerExecutable = data[shellScriptArgument];
            ExperienceManagerArguments = data["experience_manager_arguments"];
        }

        private static Text _status;
        /// <summary>
        /// Finds the "Status" object on first use and caches its Text component.
        /// </summary>
        private static Text status {
            get {
                if (_status == null)
                    _status = GameObject.Find("Status").GetComponent<Text>();
                return _status;
            }
        }
        private static void SetStatus(string message)
        {
            status.text = message;
        }
        internal static void AddStatus(string message)
        {
            status.text += message;
        }
        /// <summary>
        /// Removes every occurrence of the message, not just the last one added.
        /// </summary>
        internal static void RemoveStatus(string message)
        {
            status.text = status.text.Replace(message, "");
        }
    }
}
