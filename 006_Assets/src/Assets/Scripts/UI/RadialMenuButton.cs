/*
 * Connects a button's pointer events to its ButtonData: hovering shows the description, leaving
 * clears it, and left or right clicks run the data's handlers.
 */
using Renlavex.Actions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Renlavex.UI {
    public class RadialMenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerClickHandler {
        public GameObject icon;
        private ButtonData data;

        /// <summary>
        /// Set up from Engine, inserting ButtonData to provide unified clickable object with functionality
        /// </summary>
        internal void Set(ButtonData data) {
            this.data = data;
            // The GameObject takes the button's name.
            name = data.name;

            Texture2D iconTexture = data.icon;
            // An icon from IconManager wins over the render texture, and with neither the image is
            // left unchanged.
            if (iconTexture) icon.GetComponent<RawImage>().texture = iconTexture; // Sets the 'icon'
            else if (data.render) icon.GetComponent<RawImage>().texture = data.render; // Sets the 'render'
        }

        public void OnPointerEnter(PointerEventData eventData) {
            data.ShowDescription();
        }

        public void OnPointerExit(PointerEventData eventData) {
            data.ShowDescription(false);
        }

        public void OnPointerClick(PointerEventData eventData) {
            // Clears the description before any handler runs; clicks with other mouse buttons only
            // clear it.
            data.ShowDescription(false);
            if (eventData.button == PointerEventData.InputButton.Left) {
                UIManager.Click();
                data.LeftClick();
            }
            else if (eventData.button == PointerEventData.InputButton.Right) {
                // Right clicks call UIManager.Expand before the data's right-click handler.
                UIManager.Expand();
                data.RightClick();
            }
        }
    }
}
