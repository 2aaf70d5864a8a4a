namespace Renlavex.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class executes operations in parallel, until all is executed
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public sealed class Parallel : Subaction
    {
        private IEnumerable<Action> actions;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Parallel";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 0;

        /// <summary>
        /// The base arguments are the children's strings joined by commas; the children themselves
        /// are kept for execution.
        /// </summary>
        public Parallel(params Action[] actions) : base(IEnumarableExtension.ItemsToString(actions,",")) => this.actions = actions;

        protected override void OnStart()
        {
            // Every child shares this root and starts in the same call.
            foreach (Action action in actions)
            {
                action.root = this.root;
                action.Start();
            }
        }

        protected override void OnUpdate()
        {
            int completed = 0;
            foreach (Action action in actions)
            {

                switch (action.Status)
                {
                    case Status.Running: action.Update(); break;
                    case Status.Succeeded: ++completed; break;
                    // The first failure stops the children still running and fails with that
                    // child's message.
                    case Status.Failed: this.StopRunningActions(); Fail(action.StatusMessage); break;
                }
            }

            // Succeeds only when every child has succeeded in the same pass; with no children it
            // succeeds on the first update.
            if (completed == actions.Count())
            {
                Succeed();
            }
        }

        private void StopRunningActions()
        {
            foreach (Action action in actions)
                if (action.Status == Status.Running)
                    action.Stop();
        }

    }


}
