using System;

namespace Renlavex.Actions
{
    [Serializable]
    public class Quit: Action
    {
        public override string Name { get { return "Quit"; } }
        public override int ArgumentCount { get { return 0; } }

        protected override void OnStart()
        {
            Close();
        }

        protected void Close()
        {
            #if UNITY_EDITOR
            UnityEditor.EditorApplication.isPlaying = false;
            #endif
        }
    }
}
