/*
 * Gets a character on its feet only if it is not already standing. GetActions resolves the
 * character and stores it in a field. The get-up animation is added only when Standing is false at
 * build time. OnSucceed then sets Standing to true, so GetActions must run before success.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Misc;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class StandUp : MultiAction
    {
        public override string Name { get { return "StandUp"; } }
        public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// Written by GetActions and read by OnSucceed.
        /// </summary>
        private Character character;

        [Arguments(typeof(Character))]
        public StandUp(params string[] arguments) : base(arguments) { }

        protected override List<Action> GetActions()
        {
            character = Place.Find(Arguments[0]).Character();

            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(character.name));
            // Standing is read when the list is built, not when the step runs.
            actions.Add(new Conditional(!character.Standing,
                                        () => new Using(new Sequence(
                                        new Animate(
                                        character.name,
                                        Character.Animations.Getup,
                                        Controls.CharacterAnimation.AnimationExitEvent.OnFinished)), character.name)));
                                        


            actions.Add(new EnableTargetInput(character.name));
              
            return actions;
        }

        protected override void OnSucceed()
        {
            character.Standing = true;
        }

    }
}
