/*
 * Has a character walk to a piece of furniture and close it. Inside a Using step over both names,
 * the character is made an obstacle and is aligned when the furniture has an animation. It then
 * either plays the furniture's agent-close animation alongside Close or just runs Close.
 */
namespace Renlavex.Actions
{
	using System;
	using System.Collections.Generic;
	using Renlavex.Controls;
	using Renlavex.Entities;
	using Renlavex.Extensions;
	using UnityEngine;

	[Serializable]
	public class CloseFurniture : MultiAction
	{
		public override string Name => "CloseFurniture";
		public override int ArgumentCount => 2;

		[Arguments(typeof(Character), typeof(Furniture))]
		public CloseFurniture(params string[] args) : base(args)
		{
		}

		protected override List<Action> GetActions()
		{
			string character = Arguments[0];
			string furnitureName = Arguments[1];
			// Resolved when GetActions runs on the first update, so HasAnimation,
			// RequiresAgentToClose and agentCloseAnimation are read once at that moment; the name
			// must resolve to an object with Furniture.
			Furniture furniture = Place.Find(Arguments[1]).Furniture();

			return (new List<Action>()
			{
				new DisableTargetInput(character),
				new WalkTo(character, furnitureName),
				new Using(
					new Sequence(
						new EnableObstacle(character),
						new Conditional(
							furniture.HasAnimation,
							() => new Align(character, furnitureName),
							null
						),
						new Conditional(
							furniture.RequiresAgentToClose,
							() => new Parallel(
								new Animate(character, furniture.agentCloseAnimation,
									Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished),
								new Close(furnitureName)),
							() => new Close(furnitureName)
						)
					),
					character, furnitureName),
				new EnableTargetInput(character),
			});
		}
	}
}
