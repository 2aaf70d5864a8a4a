using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Actions {
    public class PlaySound : Action {
        bool repeat = false;
        GameObject entity;

        public override string Name
        {
            get => "PlaySound";
        }

        public override int ArgumentCount
        {
            get => 1;
        }

        public PlaySound(params string[] args) : base(args) {
            // Sound names are checked at construction, so a bad name fails before the action
            // starts.
            if (!UIManager.uiManager.sfx.Contains(args[0])) throw new ActionArgumentException(this, "The specified sound effect does not exist", args[0]);
            // Three arguments are sound, target or "null", repeat flag. With two arguments, "true"
            // or "false" are always read as the repeat flag and never as a target name.
            if (args.Length > 2) {
                // Any value other than "true" (case-insensitive) leaves repeat false.
                if (args[2].ToLower() == "true") {
                    repeat = true;
                }

                if (args[1] != "null") {
                    entity = Place.Find(args[1]);
                    if (!entity) throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                }
            }
            else if (args.Length > 1) {
                if (args[1].ToLower() == "true") {
                    repeat = true;
                }
                else if (args[1].ToLower() != "false" && args[1] != "null") {
                    entity = Place.Find(args[1]);
                    if (!entity) throw new ActionArgumentException(this, "The specified target does not exist", args[1]);
                }
            }
        }
        protected override void OnStart() {
            var sound = UIManager.uiManager.sfx.Get(Arguments[0]);
            // The sound plays on the target only when the target resolved and has a Sound
            // component. Otherwise it falls back to the camera's Sound.
            if (Arguments.Length > 1 && entity && entity.GetComponent<Sound>()) {
                var target = Place.Find(Arguments[1]);
                target.GetComponent<Sound>().Play(sound, repeat);
            }
            else {
                CameraControl.Sound.Play(sound, repeat);
            }
            Succeed();
        }
    }
}
