using Renlavex.Entities;
using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Sets the dialog's text: its lines ("\n"), with [choice|text] links the player can select.
    /// </summary>
    public class SetDialog : Action
    {
        public override string Name => "SetDialog";
        public override int ArgumentCount => 1;

        public SetDialog(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Each dialog action succeeds inside OnStart, so it finishes in the frame it starts.
        /// </summary>
        protected override void OnStart()
        {
            // Clearing first makes the argument replace the text instead of appending to it.
            UIManager.dialog.Clear();
            UIManager.dialog.AddLine(Arguments[0]);
            Succeed();
        }
    }

    /// <summary>
    /// Shows the dialog with its speaker (left) and hearer (right).
    /// </summary>
    public class ShowDialog : Action
    {
        public override string Name => "ShowDialog";
        /// <summary>
        /// Takes no arguments. It shows what SetDialog, SetLeft and SetRight have set.
        /// </summary>
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            // The panel is shown before its sides. HideDialog hides the sides before the panel.
            UIManager.dialog.Show();
            UIManager.dialog.ShowSpeaker(true);
            UIManager.dialog.ShowHearer(true);
            Succeed();
        }
    }

    /// <summary>
    /// Hides the dialog, which clears its text.
    /// </summary>
    public class HideDialog : Action
    {
        public override string Name => "HideDialog";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            UIManager.dialog.ShowSpeaker(false);
            UIManager.dialog.ShowHearer(false);
            UIManager.dialog.Show(false);
            Succeed();
        }
    }

    /// <summary>
    /// Sets the dialog's left side, the speaker.
    /// </summary>
    public class SetLeft : Action
    {
        public override string Name => "SetLeft";
        public override int ArgumentCount => 1;

        [Arguments(typeof(Entity))]
        public SetLeft(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            // The found object is passed straight to the dialog. This action does no type check of
            // its own.
            UIManager.dialog.SetLeft(Place.Find(Arguments[0]));
            Succeed();
        }
    }

    /// <summary>
    /// Sets the dialog's right side, the hearer.
    /// </summary>
    public class SetRight : Action
    {
        public override string Name => "SetRight";
        public override int ArgumentCount => 1;

        [Arguments(typeof(Entity))]
        public SetRight(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            UIManager.dialog.SetRight(Place.Find(Arguments[0]));
            Succeed();
        }
    }
}
