using UnityEngine;
using Renlavex.Entities;
using Renlavex.Actions;

namespace Renlavex.Actions {
    public class Wait : Action {
        float duration;
        float time;

        public override string Name {
            get => "Wait";
        }

        public override int ArgumentCount {
            get => 0;
        }

        public Wait(params string[] args) : base(args) {
            // A missing or unparsable duration leaves duration at 0, so the wait ends on the next
            // update after starting.
            if (args.Length != 0)
                float.TryParse(args[0], out duration);
        }

        protected override void OnStart() {
            time = Time.time + duration;
        }

        protected override void OnUpdate() {
            if (Status == Status.Running) {
                // time is 0 until OnStart runs, which blocks success before start. For example, a
                // start at 10.0 with "2.5" succeeds after 12.5.
                if (time > 0 && time < Time.time)
                    Succeed();
            }
        }
    }
}
