/*
 * Base for actions that expand into a list of child actions built by GetActions. The list is built
 * on the first update rather than in OnStart. After that, each update drives only the current
 * child: start it when ready, update it while running, and move on once it succeeds. A child
 * failure stops the finished children in reverse order and fails this action with the child's
 * message. Stopping this action stops the running child and the finished ones.
 */
using System;
using System.Collections.Generic;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {
    public abstract class MultiAction : Action {
        private List<Action> actions;
        /// <summary>
        /// Advances only on a Succeeded status, so a finished child is noticed one update after it
        /// succeeds, and the next child starts on the update after that.
        /// </summary>
        private int currentActionIndex = 0;

        protected abstract List<Action> GetActions();

        public MultiAction(params string[] arguments) : base(arguments) {
        }

        public virtual List<GameObject> GetObjectsToLock() {
            List<GameObject> targets = new List<GameObject>();

            foreach (var item in Arguments) {
                GameObject target = Place.Find(item);
                if (target != null) {
                    if (target.Character() || target.Item() || target.Furniture())
                        targets.Add(target);
                }
            }
            return (targets);
        }

        protected sealed override void OnStart() {

        }

        protected sealed override void OnUpdate() {
            if (actions == null) {
                try {
                    actions = GetActions();
                } catch (ActionArgumentException e) {
                    // Rethrown with this action as the source so the error names the composite,
                    // keeping the original message.
                    throw new ActionArgumentException(this, e.Message);
                }
            }

            if (actions == null) {
                Succeed();
                return;
            }

            if (Status == Status.Running) RunActions();
        }

        private void RunActions() {
            if (currentActionIndex >= actions.Count) {
                Succeed();
                return;
            }
            Action currentAction = actions[currentActionIndex];

            switch (currentAction.Status) {
                case Status.Ready:
                    Debug.Log("<color=blue>STARTED</color><color=purple>SUB</color> " + currentAction);
                    // Children share this action's root, which is what Locks compares when
                    // deciding ownership.
                    currentAction.root = root;
                    currentAction.Start();
                    break;
                case Status.Running:
                    currentAction.Update();
                    break;
                case Status.Succeeded:
                    Debug.Log("<color=green>SUCCEEDED</color><color=purple>SUB</color> " + currentAction);
                    currentActionIndex++;
                    break;
                case Status.Failed:
                    Debug.Log("<color=red>FAILED</color><color=purple>SUB</color> " + currentAction);
                    for (int i = currentActionIndex - 1; i >= 0; i--) actions[i].Stop();
                    Fail(currentAction.StatusMessage);
                    break;
            }
        }


        protected override void OnStop() {
            if (actions != null && currentActionIndex < actions.Count && actions[currentActionIndex].Status == Status.Running) actions[currentActionIndex].Stop();
            // Before GetActions has run, actions is null and currentActionIndex is 0, so neither
            // line reaches the list.
            for (int i = currentActionIndex - 1; i >= 0; i--) actions[i].Stop();
        }
    }
}
