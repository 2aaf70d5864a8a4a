/*
 * Makes input both visible and enabled, then succeeds immediately, reversing DisableInput.
 */
namespace Renlavex.Actions
{
	public class EnableInput : Action
	{
		public override string Name => "EnableInput";
		public override int ArgumentCount => 0;
		
		public EnableInput() : base()
		{
		}
		
		protected override void OnStart()
		{
			Controls.Input.isVisible = true;
			Controls.Input.isEnabled = true;
			Succeed();
		}
	}
}
