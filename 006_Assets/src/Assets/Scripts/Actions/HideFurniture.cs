using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;

namespace Renlavex.Actions {
	public class HideFurniture : Action {
        Furniture furniture;

        public override string Name {
			get => "HideFurniture";
		}

        public override int ArgumentCount {
			get => 1;
		}

        [Arguments(typeof(Furniture))]
        public HideFurniture(params string[] args) : base (args) {}

		protected override void OnStart() {
			furniture = Place.Find(Arguments[0]).Furniture();
			furniture.Hide();
			Succeed();
		}
		
		/// <summary>
		/// This undoes the hide from OnStart. The check skips it when OnStart never ran, because
		/// furniture is only assigned there.
		/// </summary>
		protected override void OnStop() {
            if (furniture) {
                furniture.Show();
            }
		}
	}
}
