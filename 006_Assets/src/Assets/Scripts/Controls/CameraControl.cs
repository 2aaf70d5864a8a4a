/*
 * Keeps one scene-wide instance that decides which Cinemachine virtual camera is live for the
 * current target entity. Setting Target or Mode goes through SetTarget and SetMode. SetTarget
 * records the target's place and picks a blend time. SetMode then enables the camera that fits the
 * mode and disables the previous one. Update and the Positioning place-change event re-run
 * SetTarget when the target moves to another place. Curve, Mode, ActiveCamera and the brain
 * accessors dereference the instance set in Awake, while MainCamera, Sound and Target return null
 * when there is none.
 */
using UnityEngine;
using Cinemachine;
using Renlavex.Entities;
using Renlavex.Actions;

namespace Renlavex.Controls
{
    public class CameraControl : MonoBehaviour
    {
        [SerializeField] AnimationCurve curve;
        [SerializeField] CinemachineBrain brain;

        public static AnimationCurve Curve { get { return instance.curve; } }
        public static Camera MainCamera { get { return instance?.mainCamera; } }

        [SerializeField] private static CameraControl instance;
        internal static Sound Sound { get { return instance?.sound; } }

        [SerializeField] CameraMode mode;

        [SerializeField] CinemachineVirtualCameraBase active_camera;
        [SerializeField] Entity target;
        [SerializeField] Sound sound;
        [SerializeField] Camera mainCamera;

        public static Action mostRecentTransition = null;

        /// <summary>
        /// Blend time that SetTarget restores when the target stays in the same place. It is
        /// static, so a value set through SetBlend outlives this instance.
        /// </summary>
        private static float defaultBlendTime = 0.75f;

        public enum CameraMode { Follow, Track, Focus }
        public static CameraMode Mode { get { return instance.mode; } set { SetMode(value); } }
        public static Entity Target { get { return instance?.target; } set { SetTarget(value); } }

        public static CinemachineVirtualCameraBase ActiveCamera { get { return instance.active_camera; } private set { instance.active_camera = value; } }

        /// <summary>
        /// Place of the target when SetTarget last ran. Update compares it with the target's
        /// current place to notice moves, and SetTarget compares it to choose a hard cut.
        /// </summary>
        Place currentTargetPlace;

        public static System.Action TransitionStopped;

        public void OnValidate()
        {
            // Fills both references from components on this same GameObject whenever the inspector
            // validates.
            sound = GetComponent<Sound>();
            mainCamera = GetComponent<Camera>();
        }

        private void Awake()
        {
            Debug.Assert(!instance, "Instance of this object already exists. Only one should exist.");
            instance = this;

            // With no target, SetMode only sets the culling mask to 1 (layer 0 alone) and returns
            // before touching any virtual camera.
            SetTarget(null);

            // Character place changes reach UpdateCurrentPlace, which re-targets only in Track
            // mode.
            Positioning.PlaceHasChanged += UpdateCurrentPlace;
        }

        private void UpdateCurrentPlace(Character character)
        {
            // if the target was the same as the character, and the camera mode is tracking, jump to the place
            if (character == target)
                if (mode == CameraMode.Track)
                    SetTarget(character);
        }

        private void Update()
        {
            if (Target)
            {
                // A target is set, so the live virtual camera is switched back on if something
                // else turned it off.
                if (ActiveCamera && !ActiveCamera.enabled) ActiveCamera.enabled = true;

                if (currentTargetPlace == null)
                {
                    // The target had no place at the last SetTarget, so Track mode keeps retrying
                    // until the target has a place whose camera can be used.
                    if (mode == CameraMode.Track)
                        SetTarget(target);
                }
                else
                    if (target.CurrentPlace != currentTargetPlace)
                {
                    // The running blend is cut before switching. SetTarget then sees a different
                    // place and uses a zero blend, so the view jumps to the new place's camera.
                    StopTransition();
                    SetTarget(target);
                }
            }
        }

        private void OnDestroy()
        {
            // Clearing the instance makes the null-tolerant accessors return null and lets a later
            // instance pass the Awake assert.
            instance = null;
        }

        private static void SetMode(CameraMode mode)
        {
            instance.mode = mode;

            // Mask 1 draws only layer 0 when there is no target. A target gets -1, every bit,
            // unless Track mode narrows it below.
            MainCamera.cullingMask = Target == null ? 1 : -1;

            if (!Target) return;

            if (instance.mode == CameraMode.Track)
            {
                if (Target.CurrentPlace)
                {
                    // Track mode draws every layer except the one named Invisible. For example, if
                    // Invisible were layer 8, the mask would be ~256, which clears only bit 8.
                    MainCamera.cullingMask = ~(1 << LayerMask.NameToLayer("Invisible"));

                    // The new camera is enabled before the old one is disabled, so a live virtual
                    // camera stays available to the brain.
                    Target.CurrentPlace.Camera.enabled = true;
                    if (ActiveCamera) ActiveCamera.enabled = false;

                    ActiveCamera = Target.CurrentPlace.Camera;
                    ActiveCamera.LookAt = Target.transform;
                    ActiveCamera.Follow = Target.transform;
                }
            }
            else if (instance.mode == CameraMode.Focus || !Target.GetComponent<Character>())
            {
                // Focus mode, and Follow mode for a target without a Character component, use the
                // target's focus camera. LookAt is filled in only when empty, so a preset look
                // target is kept.
                if (Target.FocusCamera)
                {
                    Target.FocusCamera.enabled = true;
                    if (ActiveCamera) ActiveCamera.enabled = false;

                    ActiveCamera = Target.FocusCamera;
                    if (ActiveCamera.LookAt == null) ActiveCamera.LookAt = Target.transform;
                }
                else Debug.LogError("Target has no focus camera attached to it");
            }
            else if (instance.mode == CameraMode.Follow)
            {
                Character character = Target as Character;
                if (character && character.CameraRig)
                {
                    character.CameraRig.enabled = true;
                    if (ActiveCamera) ActiveCamera.enabled = false;

                    ActiveCamera = character.CameraRig;
                }
                else Debug.LogError("Target has no follow camera attached to it");
            }
        }

        public static CinemachineBrain.BrainEvent OnCut() { return instance.brain.m_CameraCutEvent; }
        public static CinemachineBrain.VcamActivatedEvent OnBlend() { return instance.brain.m_CameraActivatedEvent; }
        public static CinemachineBlend ActiveBlend { get { return instance.brain.ActiveBlend; } }

        public static void SetBlend(float time)
        {
            StopTransition();
            // The time is stored both in the brain and in defaultBlendTime, so later same-place
            // SetTarget calls reuse it.
            instance.brain.m_DefaultBlend.m_Time = defaultBlendTime = time;
        }

        internal static void StopTransition()
        {
            // Turning the brain off and on cuts off any blend in progress; TransitionStopped
            // listeners are told afterwards.
            instance.brain.enabled = false;
            instance.brain.enabled = true;
            TransitionStopped?.Invoke();
        }

        internal static float GetBlendDuration()
        {
            return instance.brain.m_DefaultBlend.m_Time;
        }

        private static void SetTarget(Entity target)
        {
            // A change of place, including to or from null, gives a 0 s blend, which is a hard
            // cut. Re-targeting within the same place uses defaultBlendTime, which is 0.75 s
            // unless SetBlend changed it.
            if (instance.currentTargetPlace != target?.CurrentPlace) instance.brain.m_DefaultBlend.m_Time = 0.0f;
            else instance.brain.m_DefaultBlend.m_Time = defaultBlendTime;

            instance.currentTargetPlace = target?.CurrentPlace;

            instance.target = target;

            // SetMode is re-run with the unchanged mode so the matching camera is switched to the
            // new target.
            SetMode(Mode);
        }
    }
}
