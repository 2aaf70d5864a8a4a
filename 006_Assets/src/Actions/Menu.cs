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

        protected override void OnStart()
        {
            UIManager.menu.UpdateMenu();
            UIManager.menu.gameObject.SetActive(false);
            Succeed();
        }
    }

    /// <summary>
    /// Sets the title of the main menu, which the credits show too.
    /// </summary>
    public class SetTitle : Action
    {
        public override string Name => "SetTitle";
        public override int ArgumentCount => 1;

        public SetTitle(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            UIManager.menu.SetTitle(Arguments[0]);
            Succeed();
        }
    }

    /// <summary>
    /// Sets the text of the credits ("\n" for new lines).
    /// </summary>
    public class SetCredits : Action
    {
        public override string Name => "SetCredits";
        public override int ArgumentCount => 1;

        public SetCredits(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            UIManager.credits.SetContent(Arguments[0]);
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
