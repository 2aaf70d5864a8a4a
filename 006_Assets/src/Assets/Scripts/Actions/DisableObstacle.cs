/*
 * Switches off the nav-mesh obstacle of the named character at start and succeeds immediately; a
 * name that is missing or is not a character does nothing.
 */
namespace Renlavex.Actions
{
	using System;
	using Renlavex.Entities;
	using Renlavex.Extensions;

	[Serializable]
	public class DisableObstacle : Action
	{
		public override string Name => "DisableObstacle";
		public override int ArgumentCount => 1;
		private Character character;
		
		[Arguments(typeof(Entity))]
		public DisableObstacle(params string[] arguments) : base(arguments)
		{
		}
		
		protected override void OnStart()
		{
			character = Place.Find(Arguments[0])?.Character();
			if (character) character.controls.DisableNavMeshObstacle();
			Succeed();
		}

		/// <summary>
		/// Undoes the change when stopped, which MultiAction does to finished steps when a later
		/// one fails.
		/// </summary>
		protected override void OnStop()
		{
			if (character)
			{
				character.controls.EnableNavMeshObstacle();
			}
		}
	}
}
