using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// The prefabs that actions and the UI instantiate by name (places, bodies, items, effects, UI parts), from Resources.
    /// </summary>
    public static class PrefabManager
    {
        public static GameObject Get(string name)
        {
            return Resources.Load<GameObject>(name);
        }
    }
}
