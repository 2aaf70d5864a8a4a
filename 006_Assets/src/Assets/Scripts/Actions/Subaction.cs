using System;

namespace Renlavex.Actions
{
    /// <summary>
    /// Abstract Action base whose constructor and OnUpdate only defer to Action.
    /// </summary>
    public abstract class Subaction : Action
    {
        public Subaction(params string[] arguments) : base(arguments)
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }
    }
}
