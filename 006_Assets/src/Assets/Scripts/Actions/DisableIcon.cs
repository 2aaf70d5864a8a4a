/*
 * Turns off one named action on an entity's Interactable and on the matching entry in
 * UIManager.list, then succeeds at once in OnStart.
 */
namespace Renlavex.Actions
{
	using System;
	using Renlavex.Entities;
	using Renlavex.Extensions;
	using Renlavex.UI;
	using UnityEngine;

	[Serializable]
	public class DisableIcon : Action
	{
		public override string Name => "DisableIcon";
		public override int ArgumentCount => 2;
		private string actionName;
		private GameObject target;
		private string itemName;

		[Arguments(typeof(string), typeof(Entity))]
		public DisableIcon(params string[] arguments) : base(arguments)
		{
			actionName = arguments[0];
			itemName = arguments[1];
		}
		
		protected override void OnStart()
		{
			target = Place.Find(itemName);
			Interactable interactable = target.Interactable();
			if (interactable != null)
				interactable.Disable(actionName);

			// The list entry is optional and is only touched when Find returns it; unlike
			// EnableIcon, an entity without an Interactable is not an error here.
			Transform listIcon = UIManager.list.Find(itemName);
			if (listIcon != null)
				listIcon.Interactable().Disable(actionName);

			Succeed();
		}
	}
}
