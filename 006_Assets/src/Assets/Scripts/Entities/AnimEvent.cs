/*
 * Turns an animation clip event into a one-shot callback. AddEvent points the event at NewEvent,
 * stores the callback and adds the event to the named clip on this object's Animator. NewEvent
 * runs the callback and then clears it.
 */
using System.Linq;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Entities
{
    public class AnimEvent : MonoBehaviour
    {
        public delegate void AEvent();
        private System.Action onEvent;

        public void NewEvent()
        {
            if (onEvent != null)
            {
                onEvent();
                onEvent = null;
            }
        }

        public void AddEvent(AnimationEvent evt, string clipName, System.Action callback)
        {
            evt.functionName = "NewEvent";
            // Only one callback is kept, so a second AddEvent before the event fires replaces the
            // first.
            onEvent = callback;
            AnimationClip clip = GetComponent<Animator>().GetAnimationClip(clipName);
            // The event is added only when the clip has no event with the same string parameter,
            // so repeated calls don't stack duplicates.
            if (!clip.events.Any(z => z.stringParameter.Equals(evt.stringParameter)))
                clip.AddEvent(evt);
        }


    }
}
