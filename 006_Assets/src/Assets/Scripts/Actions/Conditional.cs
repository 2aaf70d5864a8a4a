using System;

namespace Renlavex.Actions
{
    /// <summary>
    /// This subsequece switches from one action based on a certain condition or predicate
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class Conditional : Subaction
    {
        private Action action;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Conditional";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 2;
        /// <summary>
        /// Initializes a new instance of the <see cref="Conditional"/> class.
        /// </summary>
        /// <param name="condition">if set to <c>true</c> [condition].</param>
        /// <param name="conditionTrue">The condition true.</param>
        /// <param name="conditionFalse">The condition false.</param>
        public Conditional(bool condition, Func<Action> conditionTrue, Func<Action> conditionFalse = null) 
            : base(condition.ToString(),"conditional")
        {
            // The branch is chosen and built in the constructor, not at start; the factory not
            // chosen is never invoked. A false condition with no conditionFalse leaves no action.
            this.action = condition ? conditionTrue.Invoke() : conditionFalse?.Invoke();
        }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
           // With no action chosen, the Conditional succeeds immediately.
           if (action == null)
           {
               Succeed();
           }
           else
           {
               // The child takes this action's root before starting so nested actions share the
               // same root.
               action.root = root;
               action.Start();
           }
        }

        /// <summary>
        /// Called when [update].
        /// </summary>
        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // Mirrors the child: updates it while running, then succeeds or fails with its
                // message.
                switch (action.Status)
                {
                    case Status.Running: action.Update(); break;
                    case Status.Succeeded: Succeed(); break;
                    case Status.Failed: Fail(action.StatusMessage); break;
                }
            }
        }

        /// <summary>
        /// Called when [stop].
        /// </summary>
        protected override void OnStop() { action?.Stop(); }
    }
}
