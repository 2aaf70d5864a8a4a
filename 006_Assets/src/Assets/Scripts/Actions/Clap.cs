/*
 * Plays a clap animation on the character named by the first argument, disabling its input before
 * and enabling it after, all inside one Using step holding that name.
 */
namespace Renlavex.Actions
{
	using System;
	using System.Collections.Generic;
	using Renlavex.Controls;
	using Renlavex.Entities;
	using UnityEngine;

	[Serializable]
	public class Clap : MultiAction
	{
		public override string Name => "Clap";

		public override int ArgumentCount => 0;

		[Arguments(typeof(Character))]
		public Clap(params string[] arguments) : base(arguments)
		{
		}

		protected override List<Action> GetActions()
		{
			// Input comes back only once the Animate step ends at its exit event.
			return new List<Action>()
			{
				new Using(
					new Sequence(
						new DisableTargetInput(Arguments[0]),
						new Animate(Arguments[0], Character.Animations.Clap,
							Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
						new EnableTargetInput(Arguments[0])
					),
					Arguments[0]
				)
			};
		}
	}
}
