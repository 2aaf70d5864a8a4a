/*
 * Keeps a single console object alive across scene loads and writes tagged messages to Unity's
 * log. The first instance to start becomes the singleton, clears its text and hides its panel;
 * later instances destroy their own GameObject. WriteLine colors a leading status keyword with
 * rich-text tags and logs lines starting with "@" as warnings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.Api
{
    internal class InGameConsole : MonoBehaviour
    {
        private static InGameConsole singleton;
        static Queue textQueue = Queue.Synchronized(new Queue());

        [SerializeField]
        internal Text textbox;
        [SerializeField]
        internal Transform panel;
        private void OnValidate()
        {
            // Fills unset references in the editor from the first child Text and from a child
            // named "Panel".
            if (!textbox) textbox = GetComponentInChildren<Text>();
            if (!panel) panel = transform.Find("Panel");
        }
        void Start()
        {
            if (singleton)
            {
                Destroy(gameObject);
            }
            else
            {
                singleton = this;
                DontDestroyOnLoad(gameObject);
                textbox.text = "";
                panel.gameObject.SetActive(false);
            }
        }
        // Update is called once per frame
        void Update() { }
        internal static void WriteLine(string msg)
        {
            var colorMsg = AddColor(msg);
            // Messages starting with "@" are logged as warnings, and all others as plain logs.
            if (colorMsg.StartsWith("@"))
                Debug.LogWarning(colorMsg);
            else
                Debug.Log(colorMsg);
        }
        /// <summary>
        /// Replaces a leading keyword with a colored capitalized tag and keeps the rest: "failed
        /// Walk(Player)" becomes "&lt;color=orange&gt;FAILED&lt;/color&gt; Walk(Player)". Only the
        /// first matching prefix applies. The prefix matched is "started", not "start", and any
        /// other message passes through unchanged.
        /// </summary>
        private static string AddColor(string message)
        {
            if (message.StartsWith("started"))
            {
                return "<color=blue>STARTED</color>" + message.Substring(message.IndexOf("started") + "STARTED".Length);
            }
            if (message.StartsWith("failed"))
            {
                return "<color=orange>FAILED</color>" + message.Substring(message.IndexOf("failed") + "FAILED".Length);
            }
            if (message.StartsWith("succeeded"))
            {
                return "<color=green>SUCCEEDED</color>" + message.Substring(message.IndexOf("succeeded") + "SUCCEEDED".Length);
            }
            if (message.StartsWith("error"))
            {
                return "<color=red>ERROR</color>" + message.Substring(message.IndexOf("error") + "ERROR".Length);
            }
            if (message.StartsWith("Error in Action"))
            {
                return "<color=red>Error in Action </color>" + message.Substring(message.IndexOf("Error in Action") + "Error in Action".Length);
            }
            return message;
        }

        internal static void WriteError(string message)
        {
            Debug.LogError(message);
        }
    }
}
