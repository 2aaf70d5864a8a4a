using System.Collections.Generic;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;

namespace Renlavex.Entities
{
    public class SFX : MonoBehaviour
    {
        [SerializeField]
        private List<AudioClip> list = null;

        public void OnValidate()
        {
            #if UNITY_EDITOR
            list = new List<AudioClip>();

            var prefabs = Assets.Load<AudioClip>("Assets/SFX", "*.prefab", System.IO.SearchOption.AllDirectories);
            list.AddRange(Assets.Load<AudioClip>("Assets/SFX", "*.mp3", System.IO.SearchOption.AllDirectories));
            list.AddRange(Assets.Load<AudioClip>("Assets/SFX", "*.wav", System.IO.SearchOption.AllDirectories));
            #endif
        }
        internal AudioClip Get(string sound)
        {
            return list.FirstOrDefault(z => z.name.ToUpper().Equals(sound.ToUpper()));
        }

        internal bool Contains(string sound)
        {
            return list.Any(z => z.name.ToUpper().Equals(sound.ToUpper()));
        }
    }
}
