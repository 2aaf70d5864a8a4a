/*
 * Makes an object clickable. A list of named action buttons controls whether it can be
 * highlighted, raycast or opened as a radial menu. Actions are added with Enable and removed with
 * Disable, and any action may be marked as the default. While no buttons exist, Update moves the
 * colliders onto the "Ignore Raycast" layer so clicks pass through. Hovering toggles the cakeslice
 * outlines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Extensions;
using Renlavex.UI;
using Renlavex.Actions;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(cakeslice.Outline))]
    public class Interactable : MonoBehaviour
    {
        /// <summary>
        /// One radial-menu entry. Its name is the action sent back when chosen.
        /// </summary>
        public class Button
        {
            public Button(string name, string icon, string description)
            {
                this.name = name;
                this.icon = icon;
                this.description = description;
            }

            public string name { get; set; }
            public string icon { get; set; }
            public string description { get; set; }
        }

        /// <summary>
        /// The outline border color starts as clear, so the shader border is invisible by default.
        /// </summary>
        private static readonly Color REGULAR_OUTLINE_COLOR = Color.clear;
        private static float BORDER_SIZE = 0.07f;

        private List<Button> buttons = new List<Button>();
        [SerializeField] private Collider[] colliders;
        [SerializeField] private List<Transform> _arrows;
        private bool highlighted;
        public string defaultAction { get; private set; }
        /// <summary>
        /// An object counts as active only while it has at least one button.
        /// </summary>
        private bool active
        {
            get
            {
                return buttons.Count > 0;
            }
        }

        /// <summary>
        /// Only materials using "Custom/OutlineShader" are touched.
        /// </summary>
        private void Start()
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach(Renderer renderer in renderers)
            foreach(Material material in renderer.materials)
                if(material.shader.name == "Custom/OutlineShader") {
                    material.SetVector("_BorderColor", REGULAR_OUTLINE_COLOR);
                    material.SetFloat("_Border", BORDER_SIZE);
                }
        }

        /// <summary>
        /// Caches only colliders that are on the Default layer when validated in the editor. These
        /// are the ones Update later moves between layers.
        /// </summary>
        private void OnValidate()
        {
            colliders = GetComponentsInChildren<Collider>().Where(z => z.gameObject.layer == LayerMask.NameToLayer("Default")).ToArray();
            _arrows = GetComponentsInChildren<Arrow>().Select(z => z.transform).ToList();
        }

        private RadialMenuScript menu { get { return UIManager.radialMenu; } }
        /// <summary>
        /// On Items the arrows are re-read every time, because AddArrow can create new Arrow
        /// children at runtime.
        /// </summary>
        internal List<Transform> arrows {
            get
            {
                if (GetComponent<Item>())
                    _arrows = GetComponentsInChildren<Arrow>()?.Select(z => z.transform).ToList();
                return _arrows;
            }
        }

        /// <summary>
        /// Returns the arrow nearest to relative, or null when there are none.
        /// </summary>
        public virtual Transform Arrow(Transform relative)
        {
            return arrows.OrderBy(z => Vector3.Distance(relative.position, z.transform.position)).FirstOrDefault();
        }

        internal List<Button> GetButtons(out string defaultAction)
        {
            defaultAction = this.defaultAction;
            return buttons;
        }

        /// <summary>
        /// Sends "input &lt;action&gt; &lt;object name&gt;" through the ActionManager. It returns
        /// false when no default action is set.
        /// </summary>
        public bool PerformDefaultAction()
        {
            if (defaultAction != null)
            {
                ActionManager.WriteLine(string.Format("input {0} {1}", defaultAction, gameObject.name), false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Duplicate names are rejected and return false. isDefault is still applied in that case,
        /// so a repeat call can change the default action.
        /// </summary>
        public bool Enable(string name, string icon, string description, bool isDefault)
        {
            description = description.Unescape();
            if (isDefault) defaultAction = name;
            if (!buttons.Any(z => z.name.Equals(name)))
            {
                buttons.Add(new Button(name, icon, description));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removing the default action's button also clears defaultAction.
        /// </summary>
        public bool Disable(string name)
        {
            Button button = buttons.FirstOrDefault(z => z.name.Equals(name));
            if (button != null)
            {
                if (defaultAction == button.name) defaultAction = null;
                buttons.Remove(button);
                return true;
            }
            return false;
        }

        public bool OpenIfActive(bool listMode = false)
        {
            if (active && enabled)
            {
                menu.Open(gameObject.name, buttons, listMode);
                return true;
            }
            return false;
        }

        public void OnDisable()
        {
            Highlight(false);
        }

        /// <summary>
        /// Highlighting needs buttons, an enabled component and enabled input. If any of these
        /// stops holding while the pointer is over the object, the outline is turned off.
        /// </summary>
        public void OnMouseOver()
        {
            if (active && enabled && Controls.Input.isEnabled)
            {
                if (!highlighted) Highlight(true);
            }
            else if (highlighted)
            {
                Highlight(false);
            }
        }

        public void OnMouseExit()
        {
            if (highlighted) Highlight(false);
        }

        /// <summary>
        /// Swaps colliders between "Default" and "Ignore Raycast" each frame to match whether any
        /// buttons exist.
        /// </summary>
        private void Update()
        {
            if (active)
            {
                foreach(Collider collider in colliders)
                {
                    if(collider.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast")) collider.gameObject.layer = LayerMask.NameToLayer("Default");
                }
            }
            else
            {
                foreach(Collider collider in colliders)
                {
                    if (collider.gameObject.layer == LayerMask.NameToLayer("Default")) collider.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
                }
            }
            if ((!active || !Controls.Input.isEnabled) && highlighted) Highlight(false);
        }

        /// <summary>
        /// Toggles every Outline in the children, including ones on nested objects.
        /// </summary>
        private void Highlight(bool apply)
        {
            highlighted = apply;
            foreach(cakeslice.Outline outline in GetComponentsInChildren<cakeslice.Outline>())
                outline.enabled = apply;
        }
    }
}
