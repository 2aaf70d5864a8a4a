/*
 * Works like Using: it locks the listed objects, then runs the wrapped sequence and mirrors its
 * result, with unlocking on success or failure. During construction it also checks that every
 * listed name that resolves to a character belongs to one place, and it raises an error otherwise.
 */
namespace Renlavex.Actions
{
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using Subactions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// This subsequence only can lock entities that are in the same place as the current character
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    [Serializable]
    public class UsingLocal : Subaction, Renlavex.Subactions.IUsing
    {
        Action sequence;
        List<string> objectsToLock;
        private Place place;
        public override string Name => "UsingLocal";

        public override int ArgumentCount => 1;

        public UsingLocal(Action sequence, params string[] objectsToLock) : base(sequence.ToString()) {
            this.objectsToLock = objectsToLock.Where(z => z != null).ToList();
            this.sequence = sequence;
            // The check runs once, here, against where the characters are at construction time,
            // not when the lock is taken later.
            this.CheckPlace();
        }

        protected void CheckPlace()
        { 
            // Names that do not resolve to a character are skipped. The first character found sets
            // place. For example, A and B in one room and C in another gives an error at C, and
            // the loop stops there.
            foreach (string item in this.objectsToLock)
            {
                var character = Place.Find(item)?.Character();
                if (character != null)
                {
                    // The comparison is skipped only on the first character, while place is still
                    // null.
                    if (place != null) if (place != character.CurrentPlace) { 
                            this.Error("Target must be in the same place as the character");
                            break;
                    }
                    this.place = character.CurrentPlace;
                }
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                switch (sequence.Status)
                {
                    case Status.Ready:
                        // A refused lock leaves the sequence Ready, and it is retried on the next
                        // update.
                        if (Locks.Lock(this, this.root, objectsToLock))
                        {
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
