/*
 * Wraps one instantiated button prefab with its name, description and click handlers, so lists and
 * menus can build buttons and react to clicks. The base constructor instantiates and parents the
 * prefab. The inventory and menu constructors then add a render texture or an icon name and hand
 * the data to the button's RadialMenuButton, which picks the image from them. Hovering calls
 * ShowDescription, which fills or clears the shared text fields and the detail image.
 */
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Actions;
using Renlavex.Extensions;
using Renlavex.Entities;

namespace Renlavex.UI {
    /// <summary>
    /// ButtonData as intermediary between actions and UI via buttons
    /// </summary>
    public class ButtonData {
        string iconName;
        string description;
        GameObject ui;
        Text descriptionText, descriptionText2, titleText;

        public string name { get; set; }
        public RenderTexture render { get; set; }
        public RawImage renderDetail { get; set; }
        public Texture2D icon {
            get {
                // Menu buttons resolve their icon through IconManager by lower-cased name. Buttons
                // without an icon name return null, so RadialMenuButton falls back to the render
                // texture.
                if (iconName == null) return null;

                return IconManager.Get(iconName.ToLower());
            }
        }
        internal GameObject gameObject {
            get {
                return ui.gameObject;
            }
        }

        public delegate void Selection(ButtonData data);

        //left mouse button click
        public event Selection onLeftClick;

        //right mouse button click
        public event Selection onRightClick;

        internal void LeftClick() {
            // Raises the event only when a handler is subscribed, and the constructors attach
            // handlers only when they are non-null.
            if (onLeftClick != null) onLeftClick(this);
        }

        internal void RightClick() {
            if (onRightClick != null) onRightClick(this);
        }

        internal void Visible(bool show = true) {
            ui.SetActive(show);
        }

        /// <summary>
        /// Button without any icon graphic
        /// </summary>
        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText) {
            this.ui = GameObject.Instantiate(prefab);
            this.description = description;
            this.name = name;
            this.descriptionText = descriptionText;
            if (leftClick != null) this.onLeftClick += leftClick;
            if (rightClick != null) this.onRightClick += rightClick;
            if (parent) {
                ui.transform.SetParent(parent);
                // SetParent keeps world scale by default, which can leave an odd local scale under
                // a scaled parent, so local scale is reset to 1.
                ui.transform.localScale = new Vector3(1f, 1f, 1f); // Fix scaling
            }
        }

        /// <summary>
        /// Button with iconographic representation over texture
        /// 
        /// Used exclusively for Inventory
        /// </summary>
        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText, Text titleText, RawImage renderDetail)
            : this(prefab, parent, leftClick, rightClick, name, description, descriptionText) {
            this.titleText = titleText;
            this.renderDetail = renderDetail;
            // Each inventory button gets its own 512 by 512 texture, which ListScript.UpdateIcons
            // draws the item or entity into.
            this.render = new RenderTexture(512, 512, 100);
            this.render.name = name;
            // Set must run after render is assigned, because it reads render to choose the
            // button's image. The true argument includes inactive children.
            ui.GetComponentInChildren<RadialMenuButton>(true).Set(this);
        }

        /// <summary>
        /// Button with iconographic representation over texture via iconName
        /// 
        /// Used exclusively for Menu
        /// </summary>
        public ButtonData(GameObject prefab, Transform parent, Selection leftClick, Selection rightClick, string name, string description, Text descriptionText2, Text descriptionText, string icon) 
            : this(prefab, parent, leftClick, rightClick, name, description, descriptionText) {
            // Assigned before Set so that the icon property already resolves when Set reads it.
            iconName = icon;
            this.descriptionText2 = descriptionText2;
            ui.GetComponentInChildren<RadialMenuButton>(true).Set(this);
        }

        internal void ShowDescription(bool show = true) {
            if (show) {
                descriptionText.text = description;
                if (descriptionText2!=null) descriptionText2.text = description;
                if (titleText!=null) // Has title text
                    if (name.Contains("."))
                        titleText.text = name.Substring(name.IndexOf(".")+1, name.Length - 1 - name.IndexOf("."));
                    else
                        titleText.text = name;
                if (renderDetail!=null) { // Has focus image
                    renderDetail.enabled = true;
                    // The button name doubles as the lookup key for the object to preview. Items
                    // copy their image into the detail texture, and other entities render into it
                    // through their Icon's FocusCamera.
                    GameObject target = Place.Find(name);

                    if (target.Item()) { // Item, draw image
                        UnityEngine.Graphics.Blit(target.Item().image, (RenderTexture)renderDetail.texture);
                    }
                    else { // Entity, draw renderer
                        target.Entity().Icon.GetComponent<FocusCamera>().RenderSnapshot((RenderTexture)renderDetail.texture);
                    }
                }

            } else {
                // Hiding empties every field this button may have filled and disables the detail
                // image.
                descriptionText.text = string.Empty;
                if (descriptionText2!=null) descriptionText2.text = string.Empty;
                if (titleText!=null) titleText.text = string.Empty;
                if (renderDetail!=null) renderDetail.enabled = false;
            }
        }

        public T GetComponent<T>() {
            return ui.GetComponent<T>();
        }
    }
}
