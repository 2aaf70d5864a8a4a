/*
 * Switches on the nav-mesh obstacle of the named character at start and succeeds immediately; a
 * missing or non-character name does nothing.
 */
namespace Renlavex.Actions
{
	using System;
	using Renlavex.Entities;
	using Renlavex.Extensions;

	[Serializable]
	public class EnableObstacle : Action
	{
		public override string Name => "EnableObstacle";
		public override int ArgumentCount => 1;
		private Character character;
		
		[Arguments(typeof(Entity))]
		public EnableObstacle(params string[] arguments) : base(arguments)
		{
		}
		
		protected override void OnStart()
		{
			character = Place.Find(Arguments[0])?.Character();
			if (character) character.controls.EnableNavMeshObstacle();
			Succeed();
		}
		
		/// <summary>
		/// Stopping reverses this by switching the obstacle off again, for example when a later
		/// step in a MultiAction fails.
		/// </summary>
		protected override void OnStop()
		{
			if (character)
			{
				character.controls.DisableNavMeshObstacle();
			}
		}
	}
}
