using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Linq;
using UnityEngine;
using Renlavex.Api;
using System;
using Renlavex.Controls;
using Renlavex.Actions;
using Assets.Scripts.Entities;

namespace Renlavex.Actions {
    /// <summary>
    /// Removes effects under the entity's effect position. The second argument names one effect,
    /// and without it every child there is removed.
    /// </summary>
    public class DisableEffect : Action {
        List<GameObject> effects = new List<GameObject>();
        List<Entity> parents = new List<Entity>();
        string effect;

        public override string Name {
            get => "DisableEffect";
        }

        public override int ArgumentCount {
            get => 1;
        }

        [Arguments(typeof(Entity))]
        public DisableEffect(params string[] args) : base(args) {
            // Lowered to match names set by CreateEffect, which names each object after the enum
            // member parsed from the lowercased argument.
            if (Arguments.Length > 1) {
                effect = Arguments[1].ToLower();
            }
        }

        protected override void OnStart() {
            var entity = Place.Find(Arguments[0]).Entity();
            Remove(entity, effect);
            Succeed();
        }

        private bool Remove(Entity entity, string effect) {
            var children = entity.GetEffectPosition().Children().ToList();
            for (int i = 0; i < children.Count; i++) {
                // With a name, only the first matching child is destroyed. A null name destroys
                // all.
                if (effect == null || children[i].name.Equals(effect)) {
                    effects.Add(children[i].gameObject);
                    UnityEngine.Object.Destroy(children[i].gameObject);
                    if (effect != null) {
                        return true;
                    }
                }
            }
            // True if a match was found, or in remove-all mode. OnStart does not use the result
            // and always succeeds.
            return effect == null;
        }

        protected override void OnStop() {}
    }
}
