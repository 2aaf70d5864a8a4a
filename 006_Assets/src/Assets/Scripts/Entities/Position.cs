/*
 * A trigger volume that reports characters arriving and leaving. Each event is formatted as "input
 * arrived|exited <character> position <name>" and uploaded through Messenger. It is also written
 * to the ActionManager when the character is the camera target. The collided list tracks which
 * character names are currently inside.
 */
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Controls;
using Renlavex.Extensions;

namespace Renlavex.Entities
{
    public class Position : MonoBehaviour, IPosition
    {
        [SerializeField] private GameObject associatedObject;
        private List<string> collided = new List<string>();
        /// <summary>
        /// Argument order is the character name, then the position name, then the verb, so the verb
        /// comes first in the text.
        /// </summary>
        private const string format = "input {2} {0} position {1}";

        private void OnValidate() { }
        /// <summary>
        /// Only sphere colliders count. Positions whose name ends in "Default" report the
        /// associated object's name instead of their own.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other is SphereCollider)
            {
                Character character = other.GetComponentInParent<Character>();
                if (character)
                {
                    string action = string.Format(format, character.name, name.EndsWith("Default") ? associatedObject.name : name, "arrived");
                    collided.Add(character.name);
                    if (IsCameraTarget(character.gameObject)) ActionManager.WriteLine(action, false);
                    Messenger.Upload(action);
                }
            }
        }

        /// <summary>
        /// Catches characters already inside when the trigger starts, since they never produce an
        /// enter event. The name check keeps this from repeating.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            var character = other.GetComponentInParent<Character>();
            if (character && !collided.Contains(character.name))
            {
                OnTriggerEnter(other);
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other is SphereCollider)
            {
                Character character = other.GetComponentInParent<Character>();
                if (character)
                {
                    string action = string.Format(format, character.name, name.EndsWith("Default") ? associatedObject.name : name, "exited");
                    collided.Remove(character.name);
                    if (IsCameraTarget(character.gameObject)) ActionManager.WriteLine(action, false);
                    Messenger.Upload(action);
                }
            }
        }

        /// <summary>
        /// Prefixes the name with the associated object's name when one is set, otherwise with the
        /// place. For example, "Door" under place "Inn" becomes "Inn.Door".
        /// </summary>
        internal void UpdateName(string place)
        {
            if(associatedObject)
            {
                name = $"{associatedObject.name}.{name}";
            }
            else
            {
                name = $"{place}.{name}";
            }
        }

        /// <summary>
        /// Compares the camera target with the Character found from the other object.
        /// </summary>
        private bool IsCameraTarget(GameObject gameObject) 
        {
            return CameraControl.Target != null && CameraControl.Target.Equals(gameObject.Character());
        }

        public Entity Entity()
        {
            return associatedObject?.Entity();
        }
    }
}
