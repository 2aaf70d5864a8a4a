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

        protected override void OnCreate(Transform effectPosition) {
            var ps = effectObject.GetComponentsInChildren<ParticleSystem>();
            foreach (var item in ps) {
                var main = item.main;
                main.loop = true;
            }
        }
    }
}
