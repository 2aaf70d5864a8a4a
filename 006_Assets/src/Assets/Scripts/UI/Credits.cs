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

        public void SetContent(string target) {
            content.text = target.Replace("\\n","\n");
        }
    }
}
