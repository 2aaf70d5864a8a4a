/*
 * Wraps a sequence so that it starts only after Locks.Lock grants the listed objects to this
 * action under its root. Until then the sequence stays Ready and the lock is tried again on each
 * update. Once running, updates are forwarded and the sequence's success or failure becomes this
 * action's. The objects are unlocked on either outcome.
 */
namespace Renlavex.Actions
{
    using Entities;
    using Subactions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// This subsequence locks an entity so no other character can use as long as the Using action is still active
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    [Serializable]
    public class Using : Subaction, Renlavex.Subactions.IUsing
    {
        Action sequence;
        List<string> objectsToLock;
        public override string Name => "Using";

        public override int ArgumentCount => 1;

        public Using(Action sequence, params string[] objectsToLock) : base(sequence.ToString()) { 
            // Null names are dropped so that they are never passed to the lock calls.
            this.objectsToLock = objectsToLock.Where(z => z != null).ToList();
            this.sequence = sequence;
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                switch (sequence.Status)
                {
                    case Status.Ready:
                        // If the lock is refused, nothing changes and the next update retries, so
                        // the action can wait for as long as the objects stay locked.
                        if (Locks.Lock(this, this.root, objectsToLock))
                        {
                            // The root is assigned before Start so that the wrapped sequence runs
                            // under the same root as this lock.
                            sequence.root = this.root;
                            sequence.Start();
                        }
                        break;
                    case Status.Running: sequence.Update(); break;
                    case Status.Succeeded: Succeed(); break;
                    case Status.Failed: Fail(sequence.StatusMessage); break;
                }
            }
        }

        protected override void OnStop()
        {
            sequence.Stop();
        }

        protected override void OnFail()
        {
            Locks.Unlock(this, objectsToLock);
        }

        protected override void OnSucceed()
        {
            Locks.Unlock(this, objectsToLock);
        }
    }
}
