using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;
using System;
using UnityEngine;

namespace Renlavex.Actions {
    public class StopSound : Action {
        bool repeat = false;

        string sound;

        /// <summary>
        /// Chosen in the constructor, so bad sound or target names throw before the action starts.
        /// OnStart ignores the returned bool and always succeeds.
        /// </summary>
        Func<bool> action;

        public override string Name {
            get => "StopSound";
        }

        public override int ArgumentCount {
            get => 0;
        }

        public StopSound() : base(new string[0]) {
            action = () => {
                CameraControl.Sound.Stop();
                return true;
            };
        }

        public StopSound(params string[] args) : base(args) {
            // With one argument, an entity with a Sound component is tried first and all of its
            // sound is stopped. Only otherwise is the argument taken as a camera sound name.
            if (Arguments.Length == 1) {
                 var entity = Place.Find(Arguments[0]);
                if (entity && entity.GetComponent<Sound>()) {
                    action = () => {
                        entity.GetComponent<Sound>().Stop();
                        return true;
                    };
                }
                else {
                    if (UIManager.uiManager.sfx.Contains(args[0])){
                        action = () => CameraControl.Sound.Stop(args[0]);
                    }
                    else throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
                }
            }
            else {
                // With two arguments, args[0] is the sound and args[1] the entity. Both must
                // exist, and the entity must carry a Sound component.
                var entity = Place.Find(Arguments[1]);
                if (entity && entity.GetComponent<Sound>()) {
                    if (UIManager.uiManager.sfx.Contains(args[0])) {
                        action = () => entity.GetComponent<Sound>().Stop(args[0]);
                    }
                    else throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
                }
                else {
                    throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                }
            }
        }

        protected override void OnStart() {
            action();
            Succeed();
        }
    }
}
