namespace Renlavex.Actions
{
    using Entities;
    using Renlavex.Extensions;
    using UnityEngine;

    public class Particle : Subaction
    {
        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Particle";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="Particle" /> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Character))]
        public Particle(params string[] arguments) : base(arguments) { }
        
        private string particleName;
        private GameObject target;

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            // Arguments[0] names the character and Arguments[1] names the prefab passed to
            // PrefabManager.Get.
            this.particleName = this.Arguments[1];
            this.target = Place.Find(this.Arguments[0]);
            
            var prefab = PrefabManager.Get(this.particleName);
            // The effect is parented to the character's EffectPosition and destroyed 4 seconds
            // later; the action does not wait for it.
            Object.Destroy(UnityEngine.Object.Instantiate(prefab, this.target.Character().EffectPosition),4.0f);
            
            Succeed();
        }

    }
}
