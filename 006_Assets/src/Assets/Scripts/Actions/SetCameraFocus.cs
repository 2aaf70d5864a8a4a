/*
 * Points the camera at an entity and succeeds once the camera has settled. OnStart marks this as
 * CameraControl's most recent transition and subscribes to the transition-stopped, cut and blend
 * events before setting the target. OnSucceed and OnStop remove those same handlers.
 */
namespace Renlavex.Actions
{
	using System;
	using System.Collections.Generic;
	using Renlavex.Controls;
	using Renlavex.Entities;
	using Renlavex.Extensions;
	using Renlavex.UI;
	using Cinemachine;
	using UnityEngine;

	public class SetCameraFocus : Action
	{
		public override string Name => "SetCameraFocus";
		public override int ArgumentCount => 1;
		private string name;
		private GameObject target;
		private bool canSucceed;
		private System.Action transitionStopped;

		[Arguments(typeof(Entity))]
		public SetCameraFocus(params string[] arguments) : base(arguments)
		{
			name = arguments[0];
			// The target is looked up when the action is constructed, not at start, so the entity
			// must exist by then.
			target = Place.Find(arguments[0]);
		}
		
		protected override List<Type> ArgumentTypes => new List<Type> { typeof(Entity) };

		protected override void OnStart()
		{
			CameraControl.mostRecentTransition = this;
			// The lambda is kept in a field so the same delegate can be removed later.
			CameraControl.TransitionStopped += transitionStopped = () => { if (Status == Status.Running) Succeed(); };
			CameraControl.OnCut().AddListener(Cut);
			CameraControl.OnBlend().AddListener(Blend);
			CameraControl.Target = target.Entity();
		}

		private void Blend(ICinemachineCamera incoming, ICinemachineCamera outgoing)
		{
			canSucceed = true;
		}

		private void Cut(CinemachineBrain brain)
		{
			canSucceed = true;
		}

		protected override void OnUpdate()
		{
			if (Status == Status.Running)
			{
				// Succeeds at once when the mode is Track or a newer transition has replaced this
				// one. Otherwise it succeeds only after a cut or blend event has arrived and no
				// blend is active.
				if (!(CameraControl.Mode != CameraControl.CameraMode.Track && CameraControl.mostRecentTransition == this) || (canSucceed && CameraControl.ActiveBlend == null)) Succeed();
				else if (CameraControl.mostRecentTransition != this)
				{
					Succeed();
				}
			}
		}

		protected override void OnSucceed()
		{
			CameraControl.OnCut().RemoveListener(Cut);
			CameraControl.OnBlend().RemoveListener(Blend);
			CameraControl.TransitionStopped -= transitionStopped;
			// Clears the marker only if no newer transition has set it.
			if (CameraControl.mostRecentTransition == this) CameraControl.mostRecentTransition = null;
		}

		protected override void OnStop()
		{
			CameraControl.OnCut().RemoveListener(Cut);
			CameraControl.OnBlend().RemoveListener(Blend);
			CameraControl.TransitionStopped -= transitionStopped;
			CameraControl.StopTransition();
		}
	}
}
