using UnityEngine;
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;

namespace Renlavex.Actions {
	public class ShowFurniture : Action {
        Furniture furniture;

        public override string Name {
			get => "ShowFurniture";
		}

        public override int ArgumentCount {
			get => 1;
		}

        [Arguments(typeof(Furniture))]
        public ShowFurniture(params string[] args) : base (args) {}

        /// <summary>
        /// Lists the same single Furniture type as the Arguments attribute on the constructor.
        /// </summary>
        protected override List<System.Type> ArgumentTypes {
            get {
                var list = new List<System.Type>();
                list.Add(typeof(Furniture));
                return list;
            }
        }

		protected override void OnStart() {
			furniture = Place.Find(Arguments[0]).Furniture();
			furniture.Show();
			Succeed();
		}
		
		/// <summary>
		/// This reverses OnStart. The null check skips hiding when OnStart never resolved the
		/// furniture.
		/// </summary>
		protected override void OnStop() {
            if (furniture) {
                furniture.Hide();
            }
		}
	}
}
