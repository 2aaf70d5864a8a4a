/*
 * Makes two characters dance facing each other. Each early step runs as a Parallel over both
 * names: disable input, stand up, drop the nav-mesh obstacle, and walk toward each other. Only
 * then does a UsingLocal over both names turn them to look at each other and play each one's
 * female or male dance. Afterwards it restores look targets, input and obstacles one character at
 * a time.
 */
namespace Renlavex.Actions
{
	using System;
	using Renlavex.Entities;
	using UnityEngine;
	using Renlavex.Extensions;

	[Serializable]
	public class DanceTogether : MultiAction
	{
		public override string Name => "DanceTogether";
		public override int ArgumentCount => 2;

		[Arguments(typeof(Character), typeof(Character))]
		public DanceTogether(params string[] arguments) : base(arguments)
		{
			// A character cannot dance with itself; the names are compared ordinally and
			// case-sensitively.
			if (arguments[0].Equals(arguments[1]))
				throw new ActionArgumentException(this, "Target must not be the same entity");
		}

		protected override System.Collections.Generic.List<Action> GetActions()
		{
			// Both names must resolve through Place.Find; each Female child lookup picks FDance
			// when found and MDance otherwise, separately for each dancer.
			Transform characterFemaleTag = Place.Find(Arguments[0]).transform.Find("Female", true);
			Transform dancerFemaleTag = Place.Find(Arguments[1]).transform.Find("Female", true);

			// The first four entries sit outside UsingLocal, which wraps only the steps from the
			// look-at onward.
			return new System.Collections.Generic.List<Action>()
			{
				new Parallel(
					new DisableTargetInput(Arguments[0]),
					new DisableTargetInput(Arguments[1])
				),
				new Parallel(
					new StandUp(Arguments[0]),
					new StandUp(Arguments[1])
				),
				new Parallel(
					new DisableObstacle(Arguments[0]),
					new DisableObstacle(Arguments[1])
				),
				new Parallel(
					new WalkTo(Arguments[0], Arguments[1]),
					new WalkTo(Arguments[1], Arguments[0])
				),
				new UsingLocal(
					new Sequence(
						new Parallel(
							new LookAt(Arguments[0], Arguments[1]),
							new LookAt(Arguments[1], Arguments[0])
						),
						new Parallel(
							new Conditional(
							characterFemaleTag,
							() => new Animate(Arguments[0], Entities.Character.Animations.FDance,
							Controls.CharacterAnimation.AnimationExitEvent.OnFinished),
							() => new Animate(Arguments[0], Entities.Character.Animations.MDance,
							Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
							),
							new Conditional(
								dancerFemaleTag,
								() => new Animate(Arguments[1], Entities.Character.Animations.FDance,
									Controls.CharacterAnimation.AnimationExitEvent.OnFinished),
								() => new Animate(Arguments[1], Entities.Character.Animations.MDance,
									Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
							)
						),
						new LookAt(Arguments[0]),
						new LookAt(Arguments[1]),
						new EnableTargetInput(Arguments[0]),
						new EnableTargetInput(Arguments[1]),
						new EnableObstacle(Arguments[0]),
						new EnableObstacle(Arguments[1])
					), Arguments[0], Arguments[1]
				)
			};
		}
	}
}
