/*
 * Main menu buttons send input Selected commands to ActionManager. Once UpdateMenu has marked the
 * game started and relabelled the resume text, the start button sends Resume instead of Start.
 */
using Renlavex.Actions;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI {
    public class MainMenu : MonoBehaviour {
        [SerializeField]
        private Text title;
        [SerializeField]
        private Text resume;
        internal bool gameStarted = false;

        public void OnStart() {
            // gameStarted picks the word that is sent, so the same button either starts or resumes
            // the game.
            ActionManager.WriteLine("input Selected "+(gameStarted?"Resume":"Start"), false);
        }

        public void OnCredits() {
            ActionManager.WriteLine("input Selected Credits", false);
        }

        internal string GetTitle() {
            return title.text;
        }

        public void OnQuit() {
            ActionManager.WriteLine("input Selected Quit", false);
        }

        internal void SetTitle(string text) {
            title.text = text;
        }

        internal void UpdateMenu() {
            gameStarted = true;
            resume.text = "Resume";
        }
	}
}
