/*
 * Switches the global input flag off and succeeds at once; EnableInput turns it back on.
 */
using System;
using Renlavex.Controls;

namespace Renlavex.Actions
{
	[Serializable]
	public class DisableInput : Action
	{
		public override string Name => "DisableInput";
		public override int ArgumentCount => 0;

		public DisableInput() : base()
		{
		}

		protected override void OnStart()
		{
			Input.isEnabled = false;
			Succeed();
		}
	}
}
