/*
 * Moves a fireball prefab from a source entity to a target entity in the source's current place,
 * and the action completes when it arrives. OnStart resolves the optional color argument and both
 * objects, then spawns the projectile. OnUpdate advances it each frame along an animation curve
 * and either succeeds or fails. Success, failure and stop each destroy the spawned instance if it
 * exists.
 */
using UnityEngine;
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions.Basic {
    /// <summary>
    /// Projectile Action for launching projectiles at a target
    /// </summary>
    public class Projectile : Action
    {
        public override string Name { get { return "Projectile"; } }
        public override int ArgumentCount { get { return 2; } }
        /// <summary>
        /// Maps lower-case color names to effects, and the effect's enum name is also the prefab
        /// name: "blue" loads "BlueFireball".
        /// </summary>
        public Dictionary<string, Projectiles> colors = new Dictionary<string, Projectiles>();
        public enum Projectiles { RedFireball, BlueFireball, PurpleFireball }
        private AnimationCurveInstance curve;
        private GameObject projectile;
        private GameObject source, target;
        private float elapsedTime = 0;

        private const float speed = 1f;
        private const float originY = 1.13f;

        // Arguments: ProjectileSource [0], ProjectileTarget [1], ProjectileColor [2] 
        [Arguments(typeof(Entity), typeof(Entity))]
        public Projectile(params string[] args) : base(args) {
            // Add all available colors
            colors.Add("red", Projectiles.RedFireball);
            colors.Add("blue", Projectiles.BlueFireball);
            colors.Add("purple", Projectiles.PurpleFireball);
        }

        protected override void OnStart() {
            // Get color (defaults to red)
            string color = "red";
            // The color is a third argument beyond ArgumentCount, so it is read only when present.
            // Names not found after lower-casing fall back to red.
            if (Arguments.Length > 2) color = Arguments[2]??color;
            if (!colors.ContainsKey(color.ToLower())) color = "red";

            // Get GameObjects
            source = Place.Find(Arguments[0]);
            // The target is looked up relative to the source's current place, so a target
            // elsewhere is not found and the action fails.
            target = Place.Find(Arguments[1],source.CurrentPlace());

            // Create Projectile if target exists
            if (target) {
                Projectiles projectileEffect = colors[color.ToLower()];
                projectile = CreateProjectile(projectileEffect);
            }
            else Fail(ErrorMessages.targetNotInPlace);
        }

        private GameObject CreateProjectile(Projectiles projectileEffect) {
            // Spawns at the source's unraised position and rotation, and the first update moves it
            // up to the raised start point.
            GameObject projectile = GameObject.Instantiate(PrefabManager.Get(projectileEffect.ToString()));
            projectile.transform.position = source.transform.position;
            projectile.transform.rotation = source.transform.rotation;
            curve = projectile.GetComponent<AnimationCurveInstance>();

            return projectile;
        }

        protected override void OnUpdate() {
            if (Status == Actions.Status.Running && projectile) {
                    // When Projectile reaches target, complete Action
                    if (!target) Fail(ErrorMessages.placeChanged);
                    else if (projectile.transform.position == Adjust(target.transform.position)) {
                        Succeed();
                    }
                    else if (source && target && projectile) {
                        elapsedTime += Time.deltaTime;
                        // With speed 1 the curve is sampled at the elapsed seconds, so after half
                        // a second it is sampled at 0.5.
                        float amount = elapsedTime * speed;
                        projectile.transform.position = Vector3.Lerp(Adjust(source.transform.position), Adjust(target.transform.position), curve.Evaluate(amount));
                    }
              }
        }

        private Vector3 Adjust(Vector3 v) {
            // Start and end points sit originY (1.13) units above each entity's position.
            return new Vector3(v.x,v.y+originY,v.z);
        }

        protected override void OnSucceed() {
            if (projectile) GameObject.Destroy(projectile);
        }

        protected override void OnFail() {
            if (projectile) GameObject.Destroy(projectile);
        }

        protected override void OnStop() {
            if (projectile) GameObject.Destroy(projectile);
        }
    }
}
