/*
 * Holds the last error message statically so it is still there when Start writes it into the Text
 * of the object named Message.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI {
    public class ErrorManager : MonoBehaviour {
        public static string ErrorMessage { get; private set; }

        public static void Error(string message) {
            ErrorMessage = message;
        }

        private void Start() {
            GameObject.Find("Message").GetComponent<Text>().text = ErrorMessage;
        }
    }
}
