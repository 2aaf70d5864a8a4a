/*
 * When enabled, destroys a found ClickParticle-tagged object if it is not this one, then destroys
 * its own object after time seconds.
 */
using UnityEngine;

namespace Renlavex.Test
{
    public class DestroyAfter : MonoBehaviour
    {
        public float time = 1;
        private void OnEnable()
        {
            var go = GameObject.FindWithTag("ClickParticle");
            if (go && !go.Equals(gameObject))
                Destroy(go);
            
            Invoke(nameof(Destroy), time);
        }

        private void Destroy()
        {
            Destroy(gameObject);
        }
    }
}
