using UnityEngine;
using System.Collections.Generic;

namespace Renlavex.UI {
    public class IconManager : MonoBehaviour {
        public List<Texture2D> iconList;
        public static Dictionary<string, Texture2D> icons = new Dictionary<string, Texture2D>();
        static IconManager singleton = null;

        void OnValidate() { // Called when populating scriplt or code updating
            #if UNITY_EDITOR
            iconList.Clear();
            iconList.AddRange(Assets.Load<Texture2D>("Assets/Images/Icons", "*.png", System.IO.SearchOption.AllDirectories));
            #endif
        }

        private void Awake() {
            if (singleton) Destroy(gameObject);
            else {
                singleton = this;
                DontDestroyOnLoad(gameObject);
                icons.Clear();
                foreach (Texture2D t in iconList) icons[t.name.ToLower()] = t;
            }
        }

        public static Texture2D Get(string name) {
            if (icons.ContainsKey(name)) return icons[name];
            return null;
        }
    }
}
