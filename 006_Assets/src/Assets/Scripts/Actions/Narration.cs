/*
 * Three actions drive the narration panel, UIManager.narration: SetNarration writes its one
 * argument into the panel's text, and ShowNarration and HideNarration switch the panel on and off.
 * Each calls Succeed inside OnStart.
 */
using UnityEngine.UI;
using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Sets the text of the narration (UIManager.narration).
    /// </summary>
    public class SetNarration : Action
    {
        public override string Name => "SetNarration";
        public override int ArgumentCount => 1;

        public SetNarration(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            // Passing true makes the search include inactive children, so the text can be set
            // while the narration is still hidden. Only the first Text found gets the argument.
            UIManager.narration.GetComponentInChildren<Text>(true).text = Arguments[0];
            Succeed();
        }
    }

    /// <summary>
    /// Shows the narration.
    /// </summary>
    public class ShowNarration : Action
    {
        public override string Name => "ShowNarration";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.narration.SetActive(true);
            Succeed();
        }
    }

    /// <summary>
    /// Hides the narration.
    /// </summary>
    public class HideNarration : Action
    {
        public override string Name => "HideNarration";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.narration.SetActive(false);
            Succeed();
        }
    }
}
