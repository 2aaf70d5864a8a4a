/*
 * Reads keyboard and mouse each frame and routes them to the camera target's CharacterControls, if
 * the target is a Character. Input runs only while the disabled counter is zero. Each isEnabled =
 * false adds one and each isEnabled = true removes one, never going below zero. When enabled,
 * Update feeds mouse axes to both MouseLook components, turns axis input into TryMove, records the
 * position every two seconds at most, and raycasts on mouse button release to interact or walk.
 * Escape toggles pause through the same counter, and mapped keys are logged through ActionManager.
 */
using System.Collections.Generic;
using Renlavex.Actions;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Controls
{
    public class Input : MonoBehaviour
    {
        /// <summary>
        /// Null when the camera target is not a Character, and then controls is null too.
        /// </summary>
        Character character { get { return CameraControl.Target as Character; } }

        CharacterControls controls { get { if (!character) return null; else return character.controls; } }

        /// <summary>
        /// Last camera mode seen by Update, used to refresh mouse look once after a mode change.
        /// </summary>
        CameraControl.CameraMode cameraMode;

        // This int, a byte or a bool allows us to increase or decrease the amount off times
        // input will be disabled. The result is a system in which input can be turned off
        // multiple types simultanously, because the input will not be turned back on until
        // a corresponding enabler/overrider has be called the same amount of times as the
        // corresponding disabler/blocker.
        [SerializeField] int disabled = 1;

        static Input instance;
        public static bool isVisible = true;

        internal static void Reset()
        {
            // Drops the counter straight to zero however many disables are outstanding. Unlike the
            // isEnabled setter, it leaves onEnabled unset.
            instance.disabled = 0;
        }

        public static bool isEnabled
        {
            get { return instance.disabled == 0; }
            // Example: with disabled at 2, setting true gives 1 and input stays off. Setting true
            // again gives 0 and raises onEnabled. Further true values stay clamped at 0.
            set { instance.disabled = Mathf.Max(instance.disabled + (value ? -1 : 1), 0); onEnabled = instance.disabled == 0; }
        }

        /// <summary>
        /// Set when the counter reaches zero and consumed by the next Update.
        /// </summary>
        private static bool onEnabled;

        private readonly float positionLogCooldown = 2.0f;
        private System.Collections.Generic.Dictionary<string, string> keys;
        private float positionLog;

        public void Start()
        {
            // Maps Input.inputString to the name written to the log.
            keys = new Dictionary<string, string>();
            keys.Add("i", "Inventory");
            keys.Add("e", "Interact");
        }

        private void Update()
        {
            Cursor.visible = true; // Default to:true, feel free to remove this if there is to many problems with it
            CharacterControls controls = this.controls;

            ManageInputKeys();

            if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
                ToggleMenu();

            if (onEnabled)
            {
                // The frame input comes back is spent only turning mouse look on; movement and
                // clicks resume on the next frame.
                onEnabled = false;
                SetMouseLook(true);
            }
            else
                if (isEnabled)
            {
                // if the camera mode has changed we update the mouse looks
                if (cameraMode != CameraControl.Mode)
                {
                    cameraMode = CameraControl.Mode;
                    SetMouseLook(true);
                }

                // Moving Mouselook
                if (controls != null)
                {
                    // Both components get the same deltas; each one uses only the axes its own
                    // setting selects.
                    controls.mouseLookX.Set(UnityEngine.Input.GetAxis("Mouse X"), UnityEngine.Input.GetAxis("Mouse Y"));
                    controls.mouseLookY.Set(UnityEngine.Input.GetAxis("Mouse X"), UnityEngine.Input.GetAxis("Mouse Y"));

                    // Moving by keyboard
                    var horizontal = UnityEngine.Input.GetAxis("Horizontal");
                    var vertical = UnityEngine.Input.GetAxis("Vertical");
                    if (horizontal != 0.0f || vertical != 0.0f)
                    {
                        // Listeners hear of the keyboard interruption before the new move is
                        // requested.
                        if (controls.onKeyboardInterrupted != null)
                            controls.onKeyboardInterrupted();
                        character.TryMove(horizontal, vertical, () => SetMouseLook(true));
                    }

                    if (this.positionLog < Time.time)
                    {
                        // Limits RecordPosition to one call per 2 seconds.
                        positionLog = Time.time + positionLogCooldown;
                        controls.RecordPosition();
                    }
                }

                // A left release takes priority. A right release is handled as a right click only
                // in a frame with no left release.
                if (UnityEngine.Input.GetMouseButtonUp(0))
                    ManageClick(true);
                else
                    if (UnityEngine.Input.GetMouseButtonUp(1))
                    ManageClick(true, false);

                // Any right button release turns mouse look back on, whether or not it was handled
                // as a click above.
                if (UnityEngine.Input.GetMouseButtonUp(1))
                {
                    SetMouseLook(true);
                }
            }
            else
            {
                SetMouseLook(false);
            }
        }

        private void ToggleMenu()
        {
            paused = !paused;
            // Pausing adds one disable and unpausing removes one. If other disables are active,
            // unpausing alone leaves input off.
            isEnabled = !paused;
        }

        public void SetMouseLook(bool value)
        {
            if (controls) controls.mouseLook = value;
        }

        private void Awake()
        {
            if (instance != null)
                Debug.LogWarning("There are multiple PlayerInput scripts in the scene");
            instance = this;
        }
        private bool paused = false;

        private void ManageInputKeys()
        {
            // inputString holds the characters typed this frame, so "i" alone logs "input Key
            // Inventory", while two characters typed in one frame match nothing.
            if (keys != null && keys.ContainsKey(UnityEngine.Input.inputString))
            {
                ActionManager.WriteLine(string.Format("input Key {0}", keys[UnityEngine.Input.inputString]), false);
            }
            else if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
                ActionManager.WriteLine("input Key Pause", false);
        }

        private void ManageClick(bool mouselook, bool leftClick = true)
        {
            RaycastHit hit;
            Ray ray = CameraControl.MainCamera.ScreenPointToRay(UnityEngine.Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                // The click is tried as an interaction first. Only when nothing interactable takes
                // it does the target character walk to the hit point.
                if (!IsInteractable(leftClick, hit.transform.gameObject))
                {
                    if (controls != null)
                    {
                        if (controls.onKeyboardInterrupted != null)
                            controls.onKeyboardInterrupted();
                        character.TryMoveTo(hit.point, () => SetMouseLook(mouselook));
                    }
                }

                // Hits on anything that is not an Entity spawn a marker particle at the hit point.
                if (!hit.transform.gameObject.Entity())
                {
                    // Instantiate a prefab for showing where a character should go
                    GameObject clickParticle = Instantiate(PrefabManager.Get("ClickParticle"));
                    clickParticle.tag = "ClickParticle";
                    clickParticle.transform.position = hit.point;
                }
            }
        }

        internal void EnableInstantly()
        {
            disabled = 0;
        }

        private bool IsInteractable(bool leftClick, GameObject target)
        {
            Interactable interactable = target.Interactable();
            if (interactable == null) return false;
            // A left click runs the default action and a right click opens the object if it is
            // active. A true result means the click was used up.
            if (leftClick && interactable.PerformDefaultAction())
            {
                // A clicked character also has its own keyboard-interrupt listeners notified.
                if (target.Character() && target.Character().controls.onKeyboardInterrupted != null) target.Character().controls.onKeyboardInterrupted();
                return true;
            }
            else if (!leftClick && interactable.OpenIfActive()) return true;
            return false;
        }
    }
}
