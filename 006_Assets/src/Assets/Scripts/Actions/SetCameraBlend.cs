using System.Globalization;
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;
using Renlavex.Controls;

namespace Renlavex.Actions {
	public class SetCameraBlend : Action {

        float duration = 0.75f;

        public override string Name {
			get => "SetCameraBlend";
		}

        /// <summary>
        /// No argument is required, but an optional first one overrides the duration.
        /// </summary>
        public override int ArgumentCount {
			get => 0;
		}

        public SetCameraBlend(params string[] args) : base (args) {
            // Read with the invariant culture, so "1.5" parses the same under any locale.
            // Unparsable text keeps 0.75.
            if (args.Length != 0 && float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float time)) duration = time;
        }
		
		protected override void OnStart() {
            CameraControl.SetBlend(duration);
            Succeed ();
		}

        protected override void OnStop() {
            // Stopping resets the blend to the 0.75 default, not to whatever value came before.
            CameraControl.SetBlend(0.75f);
        }
    }
}
