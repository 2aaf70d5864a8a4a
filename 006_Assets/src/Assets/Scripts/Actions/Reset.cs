/*
 * Resets input and stops the action manager as soon as it starts; OnSucceed is overridden with an
 * empty body.
 */
using System;
using Renlavex.Controls;

namespace Renlavex.Actions
{
    [Serializable]
    public class Reset : Action
    {
        public override string Name { get { return "Reset"; } }
        public override int ArgumentCount { get { return 0; } }
        
        protected override void OnStart()
        {
            Input.Reset();
            ActionManager.Stop();
        }

        protected override void OnSucceed()
        {
        }
    }
}
