using System;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// This action allows the succession of the action even when not all subsequences are not done
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class SucceedOn : Subaction
    {
        /// <summary>
        /// Action that will make the action succeed
        /// </summary>
        private Action key;
        /// <summary>
        /// Runs alongside the key action, but its outcome never decides the result.
        /// </summary>
        private Action optional;
        
        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "SucceedOn";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="SucceedOn"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="optional">The optional.</param>
        public SucceedOn(Action key, Action optional) : base(key.ToString(), optional.ToString())
        {
            this.key = key;
            this.optional = optional;
        }
        
        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            // Both children share this root and start in the same call.
            key.root = this.root;
            optional.root = this.root;
            key.Start();
            optional.Start();
        }
        
        /// <summary>
        /// Called when [update].
        /// </summary>
        protected override void OnUpdate()
        {
            // The key's success or failure ends the action at once, stopping the optional action
            // if it is still running.
            if (key.Status == Status.Succeeded)
            {
                if (optional.Status == Status.Running) optional.Stop();
                Succeed();
            }
            else if (key.Status == Status.Failed)
            {
                if (optional.Status == Status.Running) optional.Stop();
                Fail(key.StatusMessage);
            }
            else
            {
                // An optional action that has finished is just no longer updated; its success or
                // failure is ignored.
                if (key.Status == Status.Running) key.Update();
                if (optional.Status == Status.Running) optional.Update();
            }
        }
    }
}
