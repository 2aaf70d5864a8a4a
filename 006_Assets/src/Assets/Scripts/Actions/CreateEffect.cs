using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Api;
using Assets.Scripts.Entities;

namespace Renlavex.Actions {
    /// <summary>
    /// Spawns a particle effect at the entity's effect position and succeeds in the same call. The
    /// effect defaults to diamond.
    /// </summary>
    public class CreateEffect : Action {
        float duration = 2.0f;
        Effects effect = Effects.diamond;
        protected Entity entity;
        protected GameObject effectObject;

        public override string Name {
            get => "CreateEffect";
        }

        public override int ArgumentCount {
            get => 1;
        }

        [Arguments(typeof(Entity), typeof(Optional<string>))]
        public CreateEffect(params string[] args) : base(args) {
            if (Arguments.Length > 1) {
                // The name is lowered before lookup. Enum.IsDefined is case-sensitive, so only
                // lowercase member names can match.
                if (System.Enum.IsDefined(typeof(Effects), args[1].ToLower())) {
                    effect = (Effects)System.Enum.Parse(typeof(Effects), args[1].ToLower());
                }
                else {
                    throw new ActionArgumentException(this, "Specified effect does not exist", args[1]);
                }
            }
        }

        protected override void OnStart() {
            Create(effect.ToString());
        }

        protected void Create(string effect) {
            var effectPrefab = PrefabManager.Get(effect);
            entity = Place.Find(Arguments[0]).Entity();
            var effectPosition = entity.GetEffectPosition();
            // Spawned under the effect position, then set to local zero so it sits exactly there.
            effectObject = Object.Instantiate(effectPrefab, effectPosition);
            effectObject.name = effect;
            effectObject.transform.localPosition = Vector3.zero;
            // Runs before Play so subclasses can change the particle settings first.
            OnCreate(effectPosition);
            effectObject.GetComponent<ParticleSystem>().Play();
            if (Status == Status.Running) Succeed();
        }

        protected virtual void OnCreate(Transform effectPosition) {
            // Detached so it stays where it was spawned, then destroyed after duration (2)
            // seconds.
            effectObject.transform.parent = null;
            Object.Destroy(effectObject, duration);
        }

        protected override void OnStop() {
            Object.Destroy(effectObject);
        }
    }
}
