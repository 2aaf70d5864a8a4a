using System.Collections.Generic;
using System.IO;
using System.Linq;
#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Renlavex
{
    #if UNITY_EDITOR
    /// <summary>
    /// Loads the assets of type T in a project folder (editor only), e.g. the icons or the sound effects.
    /// </summary>
    public static class Assets
    {
        public static List<T> Load<T>(string folder, string pattern, SearchOption option) where T : UnityEngine.Object
        {
            return Directory.GetFiles(folder, pattern, option)
                .Select(z => AssetDatabase.LoadAssetAtPath<T>(z))
                .Where(z => z != null).ToList();
        }
    }
    #endif
}
