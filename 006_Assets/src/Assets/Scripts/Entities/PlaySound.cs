/*
 * Plays a clip from its list through a Sound component on a parent, either by explicit index or,
 * on enable, by the inspector's index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities
{
    public class PlaySound : MonoBehaviour
    {
        public int index;

        [SerializeField] private Sound sound;
        [SerializeField] private List<AudioClip> clips = new List<AudioClip>();

        void OnValidate()
        {
            // The Sound reference is found in the editor; when it is null, both play paths do
            // nothing.
            sound = GetComponentInParent<Sound>();
        }

        public void Play(int index)
        {
            if (sound != null) sound.Play(clips[index]);
        }

        void OnEnable()
        {
            if (sound != null) sound.Play(clips[index]);
        }

    }
}
