/*
 * Succeeds only when its single argument is exactly the string "1.3". Any other text, such as
 * "1.30" or "1.3.0", fails with a compatibility message.
 */
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    [Serializable]
    public class CheckVersion : Action
    {
        public override string Name => "CheckVersion";

        public override int ArgumentCount => 1;

        public CheckVersion(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            if (Arguments[0] == "1.3") Succeed();
            else Fail("The current version of the Renlavex is not compatible with your code");
        }

        protected override void OnStop()
        {
            
        }
    }
}
