/*
 * Holds static references to the UI panels under this object so any code can reach them, and plays
 * click and menu sounds through CameraControl.Sound. All statics are set in Start, so they are
 * null before it runs.
 */
using UnityEngine;
using Renlavex.Controls;
using Cinemachine;
using Renlavex.Actions;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.UI
{
    public class UIManager : MonoBehaviour
    {
        public static UIManager uiManager { get; set; }
        public static ListScript list { get; private set; }
        public static DialogueScript dialog { get; private set; }
        public static GameObject fadeScreen { get; private set; }
        public static GameObject narration { get; set; }
        public static RadialMenuScript radialMenu { get; set; }
        public static MainMenu menu { get; set; }
        public static Credits credits { get; set; }

        [SerializeField] private AudioClip buttonSound;
        [SerializeField] private AudioClip menuSound;
        public CinemachineBrain brain;
        public Material daySky;
        public Material nightSky;
        public Material dayForest;
        public Material nightForest;
        public GameObject DayLight;
        public GameObject NightLight;
        public SFX sfx;

        // Use this for initialization
        void Start()
        {
            uiManager = this;
            // Index 0 is taken as FadeScreen and index 1 as Narration, matching the argument
            // order.
            var children = gameObject.Find("FadeScreen", "Narration");
            fadeScreen = children[0];
            narration = children[1];
            // Passing true includes inactive children, so hidden panels are still found.
            dialog = GetComponentInChildren<DialogueScript>(true);
            list = GetComponentInChildren<ListScript>(true);
            radialMenu = GetComponentInChildren<RadialMenuScript>(true);
            menu = GetComponentInChildren<MainMenu>(true);
            credits = GetComponentInChildren<Credits>(true);
            // This replaces any SFX assigned in the inspector.
            sfx = GetComponentInChildren<SFX>(true);
        }

        /// <summary>
        /// Click and Expand read the static uiManager, so they depend on Start having run.
        /// </summary>
        internal static void Click()
        {
            //play button click sound.
            Renlavex.Controls.CameraControl.Sound.Play(uiManager.buttonSound);
        }

        internal static void Expand()
        {
            //Play menu opening sound.
            Renlavex.Controls.CameraControl.Sound.Play(uiManager.menuSound);
        }

        public void Cancel(string uiName)
        {
            Renlavex.Controls.CameraControl.Sound.Play(buttonSound);
            // Plays the click sound, then sends "input Close <uiName>" to ActionManager.
            ActionManager.WriteLine("input Close " + uiName);
        }

    }
}
