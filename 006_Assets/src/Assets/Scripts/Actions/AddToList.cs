/*
 * Adds an entry for the named object to the UI list and fails if the interface has no list. When
 * the object exists and is interactable, each of its buttons is copied onto the new entry, and the
 * selected one is enabled in its selected state.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    using UI;

    public class AddToList : Action
    {
        /// <summary>
        /// target
        /// </summary>
        private string objName;

        public override string Name => "AddToList";
        public override int ArgumentCount => 1;

        /// <summary>
        /// Holds description
        /// </summary>
        private string description = string.Empty;

        [Arguments(typeof(Entity))]
        public AddToList(params string[] arguments):base(arguments)
        {
            this.objName = arguments[0];
            // The description argument is optional and stays empty when it is not given.
            if (arguments.Length > 1) this.description = arguments[1];
        }
        /// <summary>
        /// Responsible for activation
        /// </summary>
        protected override void OnStart()
        {
            ListScript list = UIManager.list;

            if (list)
            {
                GameObject entry = list.Add(this.objName, this.description);
                // The entry is already added at this point, so a name that finds no object still
                // gets a plain entry with no buttons.
                var target = Place.Find(this.objName);
                if (target != null)
                {
                    var interactable = target.Interactable();
                    if (interactable != null)
                    {
                        var selected = string.Empty;
                        var buttons = interactable.GetButtons(out selected);
                        foreach (Interactable.Button button in buttons)
                        {
                            entry.Interactable().Enable(button.name, button.icon, button.description, button.name == selected);
                        }
                    }
                }

                
                // This success is reached whether or not the target was found or interactable.
                Succeed();
            }
            else Fail("The interface has no list");
        }

    }
}
