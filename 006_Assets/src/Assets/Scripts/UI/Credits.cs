/*
 * Keeps the credits title equal to the main menu's title each frame, and shows credits text with
 * literal backslash-n pairs turned into line breaks.
 */
using Renlavex.Actions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI {
    public class Credits : MonoBehaviour {
        [SerializeField]
        private Text title, content;

        [SerializeField]
        private MainMenu menu;

        void Update() {
            if (menu.GetTitle()!=title.text) title.text = menu.GetTitle();
        }

        public void SetContent(string text) {
            content.text = text.Replace("\\n","\n");
        }
    }
}
