using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Assets.Scripts.Entities;

namespace Renlavex.Actions {
    public class EnableEffect : CreateEffect {
        public override string Name {
            get => "EnableEffect";
        }

        public override int ArgumentCount {
            get => 1;
        }

        [Arguments(typeof(Entity), typeof(Optional<string>))]
        public EnableEffect(params string[] args) : base(args) {}

        /// <summary>
        /// Replaces CreateEffect's detach-and-destroy. The effect stays parented to the entity and
        /// loops until DisableEffect removes it.
        /// </summary>
        protected override void OnCreate(Transform effectPosition) {
            var particleSystems = effectObject.GetComponentsInChildren<ParticleSystem>();
            foreach (var particleSystem in particleSystems) {
                var main = particleSystem.main;
                main.loop = true;
            }
        }
    }
}
