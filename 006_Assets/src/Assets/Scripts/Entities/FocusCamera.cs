/*
 * Renders an entity's child camera into a RenderTexture, either continuously or as a single
 * snapshot. Before each cull the parent entity is prepared with AdjustFocus. After a snapshot
 * render it is reset with ClearFocus.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    public class FocusCamera : MonoBehaviour
    {
        private bool left;
        private bool snapshot;
        private RenderTexture lastTexture; 
        public RenderTexture render;

        /// <summary>
        /// The camera is disabled so that it renders only through explicit Render calls.
        /// </summary>
        public void Awake()
        {
            GetComponent<Camera>().enabled = false;
        }

        private void OnPreCull()
        {
            GetComponentInParent<Entity>().gameObject.AdjustFocus(render, left);
        }

        private void OnPostRender()
        {
            if (snapshot)
            {
                GetComponentInParent<Entity>().gameObject.ClearFocus();
            }
        }

        /// <summary>
        /// In continuous mode, the camera renders every frame while a target texture is set. Stop
        /// clears the texture to end this.
        /// </summary>
        private void Update()
        {
            if (render && !snapshot) GetComponent<Camera>().Render();
        }

        internal void Render(RenderTexture render, bool left = false)
        {
            this.left = left;
            this.render = render;
            snapshot = false;
            GetComponent<Camera>().targetTexture = render;
            GetComponent<Camera>().Render();
        }

        /// <summary>
        /// The snapshot flag stops the per-frame renders in Update. The previous target texture is
        /// saved in lastTexture before being replaced.
        /// </summary>
        internal void RenderSnapshot(RenderTexture render, bool left = false)
        {
            this.left = left;
            snapshot = true;
            Camera cam = GetComponent<Camera>();
            lastTexture = cam.targetTexture;
            this.render = render;
            cam.targetTexture = render;
            cam.Render();
        }

        internal void Stop(int defaultLayer)
        {
            render = null;
            GetComponentInParent<Entity>().gameObject.ClearFocus(defaultLayer);
        }
    }
}
