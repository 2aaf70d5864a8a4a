/*
 * Switches CameraControl to the track, follow or focus mode and succeeds once the switch has
 * settled. It follows the same pattern as SetCameraFocus: mark itself as the most recent
 * transition, subscribe to the transition-stopped, cut and blend events, and change the mode. The
 * handlers are removed when it succeeds or is stopped.
 */
using System;
using Renlavex.Controls;
using Renlavex.Extensions;
using Cinemachine;

namespace Renlavex.Actions {
    [Serializable]
    public class SetCameraMode : Action {
        public override string Name => "SetCameraMode";
        public override int ArgumentCount => 1;

        private string mode;
        private bool canSucceed;
        private System.Action transitionStopped;

        public SetCameraMode(params string[] arguments) : base(arguments) {
            // Lowercased first, so "Track" or "FOCUS" are accepted; any other name throws when the
            // action is constructed.
            mode = arguments[0].ToLower();
            if (mode != "track" &&
                mode != "follow" &&
                mode != "focus")
                throw new ActionArgumentException(this, "Specified camera mode does not exist");
        }

        protected override void OnStart() {
            CameraControl.mostRecentTransition = this;
            CameraControl.TransitionStopped += transitionStopped = () => { if (Status == Status.Running) Succeed(); };
            CameraControl.OnCut().AddListener(Cut);
            CameraControl.OnBlend().AddListener(Blend);
            if (mode == "track") CameraControl.Mode = CameraControl.CameraMode.Track;
            else if (mode == "follow") CameraControl.Mode = CameraControl.CameraMode.Follow;
            else if (mode == "focus") CameraControl.Mode = CameraControl.CameraMode.Focus;
        }

        private void Blend(ICinemachineCamera incoming, ICinemachineCamera outgoing) {
            canSucceed = true;
        }

        private void Cut(CinemachineBrain brain) {
            canSucceed = true;
        }

        protected override void OnUpdate() {
            if (Status == Status.Running) {
                // Succeeds when a newer transition has replaced this one, when CameraControl has
                // no target, or once a cut or blend has been seen with no blend still active.
                // Unlike SetCameraFocus, Track mode does not succeed at once.
                if (CameraControl.mostRecentTransition != this || !CameraControl.Target || (canSucceed && CameraControl.ActiveBlend == null)) Succeed();
            }
        }

        protected override void OnSucceed() {
            CameraControl.OnCut().RemoveListener(Cut);
            CameraControl.OnBlend().RemoveListener(Blend);
            CameraControl.TransitionStopped -= transitionStopped;
            if (CameraControl.mostRecentTransition == this) CameraControl.mostRecentTransition = null;
        }

        /// <summary>
        /// StopTransition runs after the handlers are removed, so it cannot trigger this action's
        /// own transition-stopped handler.
        /// </summary>
        protected override void OnStop() {
            CameraControl.OnCut().RemoveListener(Cut);
            CameraControl.OnBlend().RemoveListener(Blend);
            CameraControl.TransitionStopped -= transitionStopped;
            CameraControl.StopTransition();
        }
    }
}
