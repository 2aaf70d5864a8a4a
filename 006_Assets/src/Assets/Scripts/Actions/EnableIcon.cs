/*
 * Turns on a named action on an entity's Interactable and on its entry in UIManager.list. The
 * action carries an icon, an optional description and an optional default flag, and the step
 * succeeds at once in OnStart.
 */
namespace Renlavex.Actions
{
	using System;
	using Renlavex.Entities;
	using Renlavex.Extensions;
	using Renlavex.UI;
	using UnityEngine;

	[Serializable]
	public class EnableIcon : Action
	{
		public override string Name => "EnableIcon";
		public override int ArgumentCount => 3;
		private string actionName;
		private string icon;
		private GameObject item;
		private string itemName;
		private string description = string.Empty;
		private bool defaultAction;

		[Arguments(typeof(string), typeof(string), typeof(Entity), typeof(Optional<string>),
			typeof(Optional<string>))]
		public EnableIcon(params string[] arguments) : base(arguments)
		{
			actionName = arguments[0];
			icon = arguments[1];
			itemName = arguments[2];
			if (arguments.Length > 3) description = arguments[3];
			// Any fifth argument other than "false", in any case, marks the default action:
			// "FALSE" gives false, "yes" gives true, and no fifth argument gives false.
			if (arguments.Length > 4 && !arguments[4].ToLower().Equals("false")) defaultAction = true;
		}

		protected override void OnStart()
		{
			GameObject target = Place.Find(itemName);
			Interactable interactable = target.Interactable();
			if (interactable != null)
			{
				interactable.Enable(actionName, icon, description, defaultAction);

				Transform listIcon = UIManager.list.Find(itemName);
				if (listIcon != null)
					listIcon.Interactable().Enable(actionName, icon, description, defaultAction);

				Succeed();
			}
			else
			{
				// Unlike DisableIcon, an entity without an Interactable throws, and the list entry
				// is then not updated either.
				throw new Exception("The entity gameobject must have an interactable script attached to it");
			}
		}
	}
}
