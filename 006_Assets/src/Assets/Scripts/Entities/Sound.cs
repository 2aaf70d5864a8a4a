/*
 * Plays clips by adding a new AudioSource for each call, copying spatial blend, volume and max
 * distance from the required main source. It keeps those sources so they can be stopped all at
 * once or by clip name.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(AudioSource))]
    public class Sound : MonoBehaviour
    {
        [SerializeField]
        private AudioSource main = null;

        public void OnValidate()
        {
            main = GetComponent<AudioSource>();
        }

        public void Play(AudioClip clip, bool loop = false)
        {
            var source = gameObject.AddComponent<AudioSource>();
            source.loop = loop;
            source.dopplerLevel = 0.0f;
            source.spatialBlend = main.spatialBlend;
            source.volume = main.volume;
            source.maxDistance = main.maxDistance;
            source.clip = clip;
            source.Play();
            if (!loop)
            {
                // One-shot sources destroy themselves after the clip length; looping ones remain
                // until Stop.
                Destroy(source, source.clip.length);
            }
            sources.Add(source);
        }

        List<AudioSource> sources = new List<AudioSource>();

        internal void Stop()
        {
            // Destroyed sources compare equal to null in Unity, so they are pruned first.
            sources = sources.Where(z => z != null).ToList();
            for (int i = 0; i < sources.Count; i++)
            {
                Destroy(sources[i]);
            }
        }

        internal bool Stop(string sound)
        {
            sources = sources.Where(z => z != null).ToList();
            // Matches clip names case-insensitively and stops only the first match; false means
            // none was found.
            var source = sources.FirstOrDefault(z => z.clip.name.ToUpper().Equals(sound.ToUpper()));
            if(source)
                Destroy(source);
            else
                return false;

            return true;
        }
    }
}
