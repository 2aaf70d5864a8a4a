/*
 * Empties the UI list when the interface has one. Unlike AddToList, a missing list is not a
 * failure, so this action always succeeds.
 */
using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions
{
    using UI;

    public class ClearList : Action
    {

        public override string Name => "ClearList";

        public override int ArgumentCount => 0;

        /// <summary>
        /// Responsible for activation
        /// </summary>
        protected override void OnStart()
        {
            ListScript list = UIManager.list;

            if (list)
            {
                list.Clear();
            }

            Succeed();
        }

    }
}
