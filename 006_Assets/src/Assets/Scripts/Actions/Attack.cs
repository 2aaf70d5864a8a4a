/*
 * Builds an attack between two characters as a list of steps that MultiAction runs in order. Input
 * is disabled for both characters, and the attacker walks to the victim. The strike then plays
 * inside a UsingLocal that holds both names, and input is enabled again for both. An optional
 * third argument decides whether the victim is hit or dodges.
 */
namespace Renlavex.Actions
{
	using Renlavex.Entities;
	using Renlavex.Extensions;
	using UnityEngine;

	public class Attack : MultiAction
	{
		public override string Name => "Attack";
		public override int ArgumentCount => 2;

		[Arguments(typeof(Character), typeof(Character))]
		public Attack(params string[] arguments) : base(arguments)
		{
			// Rejects a character attacking itself; the comparison is ordinal and case-sensitive,
			// so "Bob" and "bob" are accepted.
			if (arguments[0].Equals(arguments[1]))
				throw new ActionArgumentException(this, "Target must not be the same entity");
		}

		protected override System.Collections.Generic.List<Action> GetActions()
		{
			// If (false) - Dodge. If (true) - Hit
			// By default its true
			string character = Arguments[0];
			string victim = Arguments[1];
			bool hits = true;

			// Only the exact string "false" as a third argument gives a dodge; "False", any other
			// text or no third argument leaves hits true.
			if (Arguments.Length > 2)
				if (Arguments[2].Equals("false"))
					hits = false;

			// Both names must resolve through Place.Find, because .transform is read directly.
			// Each Transform is later tested as a bool: a found Female child picks ATTACK1 or
			// HIT1, and a missing one picks ATTACK2 or HIT2.
			Transform characterFemaleTag = Place.Find(Arguments[0]).transform.Find("Female", true);
			Transform victimFemaleTag = Place.Find(Arguments[1]).transform.Find("Female", true);

			return new System.Collections.Generic.List<Action>
			{
				new DisableTargetInput(character),
				new DisableTargetInput(victim),
				new WalkTo(character, victim),
				new UsingLocal(
					new Sequence(
						new Conditional(
							!hits,
							() => new Sequence(
								new Face(victim, character),
								new Align(character, victim)
							),
							null
						),
						new Face(character, victim),
						new Parallel(
							new PlaySound(characterFemaleTag ? "ATTACK1" : "ATTACK2", character),
							new AnimateWithEvent(character, Character.Animations.Attack,
								new Conditional(
									hits,
									() => new Parallel(
										new CreateEffect(victim, "Blood"),
										new PlaySound(victimFemaleTag ? "HIT1" : "HIT2", victim),
										new Animate(victim, Character.Animations.Hit,
											Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
									),
									() => new Animate(victim, Character.Animations.Dodge,
										Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
								)
							)
						)
					),
					character, victim),
				new EnableTargetInput(character),
				new EnableTargetInput(victim)
			};
		}
	}
}
