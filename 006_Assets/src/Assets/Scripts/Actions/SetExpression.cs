using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;
using Renlavex.Controls;

namespace Renlavex.Actions {
	public class SetExpression : Action {

        string expression;
        Customization customization;

        public override string Name {
			get => "SetExpression";
		}


        protected int min {
            get => 1;
        }
        
        protected int max {
            get => 10;
        }

        protected int defaultValue {
            get => max;
        }

        public override int ArgumentCount {
			get => 1;
		}  
        
        [Arguments(typeof(Character), typeof(Optional<string>))]
		public SetExpression(params string[] arguments) : base(arguments) {
            // The name is uppercased before the enum check, so "neutral" matches NEUTRAL. An
            // omitted name defaults to NEUTRAL.
            if (arguments.Length > 1) {
                if (System.Enum.IsDefined(typeof(Customization.Expressions), arguments[1].ToUpper()))
                    expression = arguments[1].ToUpper();
                else throw new ActionArgumentException(this, "Specified expression does not exist");
            }
            else expression = Customization.Expressions.NEUTRAL.ToString();
		}
		
		protected override void OnStart() {
            var entity = Place.Find(Arguments[0]);
            customization = entity.GetComponent<Customization>();
            customization.Set(expression);
            // Enum.Parse cannot fail here because the constructor already validated the name. With
            // three or more arguments only the Customization changes, not the animation.
            if (Arguments.Length < 3) entity.Character().animation.SetExpression((Customization.Expressions)System.Enum.Parse(typeof(Customization.Expressions), expression));
            Succeed ();
		}

        /// <summary>
        /// This resets to NEUTRAL rather than to the previous expression, and touches only the
        /// Customization.
        /// </summary>
        protected override void OnStop() {
            if (customization) {
                customization.Set(Customization.Expressions.NEUTRAL.ToString());
            }
        }
	}
}
