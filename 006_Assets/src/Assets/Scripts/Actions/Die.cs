/*
 * Plays the death animation on one character inside a Using step, with its input disabled first.
 */
namespace Renlavex.Actions
{
	using System;
	using System.Collections.Generic;
	using Renlavex.Controls;
	using Renlavex.Entities;

	[Serializable]
	public class Die : MultiAction
	{
		public override string Name => "Die";
		public override int ArgumentCount => 1;

		[Arguments(typeof(Character))]
		public Die(params string[] arguments) : base(arguments)
		{
		}

		protected override List<Action> GetActions()
		{
			// No EnableTargetInput follows, so the character's input stays disabled once the
			// animation ends.
			return new List<Action>()
			{
				new Using(
					new Sequence(
						new DisableTargetInput(Arguments[0]),
						new Animate(Arguments[0], Character.Animations.Die,
							Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
					),
					Arguments[0]
				)
			};
		}
	}
}
