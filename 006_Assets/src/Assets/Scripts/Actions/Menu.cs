using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Hides the main menu (UIManager.menu): the game has started, so its start button resumes from now on.
    /// </summary>
    public class HideMenu : Action
    {
        public override string Name => "HideMenu";
        public override int ArgumentCount => 0;

        /// <summary>
        /// Completes in the frame it starts. Nothing restores the menu if the running sequence is
        /// stopped later.
        /// </summary>
        protected override void OnStart()
        {
            UIManager.menu.UpdateMenu();
            UIManager.menu.gameObject.SetActive(false);
            Succeed();
        }
    }

    /// <summary>
    /// Shows the credits (UIManager.credits).
    /// </summary>
    public class ShowCredits : Action
    {
        public override string Name => "ShowCredits";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            // Succeeds at once, without waiting for the credits to be closed.
            UIManager.credits.gameObject.SetActive(true);
            Succeed();
        }
    }

    /// <summary>
    /// Hides the credits.
    /// </summary>
    public class HideCredits : Action
    {
        public override string Name => "HideCredits";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.credits.gameObject.SetActive(false);
            Succeed();
        }
    }
}
