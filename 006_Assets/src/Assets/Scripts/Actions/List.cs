using Renlavex.Entities;
using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Shows the list (UIManager.list) of what AddToList put in it, with its owner in focus and a description.
    /// </summary>
    public class ShowList : Action
    {
        public override string Name => "ShowList";
        public override int ArgumentCount => 2;

        [Arguments(typeof(Entity), typeof(string))]
        public ShowList(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            // The second argument is the description. The action succeeds at once, without waiting
            // for a selection.
            UIManager.list.Show(Place.Find(Arguments[0]), Arguments[1]);
            Succeed();
        }
    }

    /// <summary>
    /// Hides the list and the radial menu opened from it.
    /// </summary>
    public class HideList : Action
    {
        public override string Name => "HideList";
        public override int ArgumentCount => 0;

        protected override void OnStart()
        {
            // Succeeds at once. It does not check whether the list was shown.
            UIManager.list.Hide();
            Succeed();
        }
    }
}
