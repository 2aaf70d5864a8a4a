/*
 * Manages a list of inventory buttons plus a detail view of one focused object. Add creates
 * ButtonData entries and rejects duplicate names. UpdateIcons redraws every button's texture from
 * the item image or the entity camera. Left clicks run the interactable's default action, and
 * right clicks open it. Show and Hide swap in fresh render textures and stop the previous focus
 * camera with the layer saved when it started.
 */
using Renlavex.Actions;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Renlavex.UI {
    public class ListScript : MonoBehaviour {
        private GameObject buttonPrefab;
        public GameObject container;
        public Text descriptionText, nameText;
        public RenderTexture renderTexture, detailTexture;
        public RawImage detailImage, focusImage;
        private GameObject focus;
        private int defaultLayer;
        private List<ButtonData> data = new List<ButtonData>();

        public Text itemTitle, itemDescription;

        /// <summary>
        /// Lazily loads the ListButton prefab and always returns true, so it can guard Add.
        /// </summary>
        private bool Initialized {
            get {
                if (buttonPrefab == null) buttonPrefab = PrefabManager.Get("ListButton");
                return true;
            }
        }

        public Transform Find(string name) {
            return container.transform.Find(name);
        }

        /// <summary>
        /// Adds a new button to the list and returns the resulting button object; If the list contains that name already, it will return null
        /// </summary>
        public GameObject Add(string name, string description="") {
            // Names are compared exactly, so a second button with the same name is not created and
            // null is returned.
            if (Initialized && !data.Any(z=>z.name.Equals(name))) { // If contains value, return null
                description = description.Unescape();
                ButtonData buttonData = new ButtonData(buttonPrefab, container.transform, OnSelected, OnRightClick, name, description, itemDescription, itemTitle, detailImage);

                data.Add(buttonData);
                // Redraws all buttons, not only the new one.
                UpdateIcons();

                return buttonData.gameObject;
            }

            return null;
        }

        private void OnRightClick(ButtonData data) {
            // The button's name is also used to find the matching container child and its
            // Interactable.
            Interactable interactable = container.transform.Find(data.name).Interactable();
            if (interactable != null) {
                interactable.OpenIfActive(true);
            }
        }

        private void OnSelected(ButtonData data) {
            Interactable interactable = container.transform.Find(data.name).Interactable();
            // Only interactables with a non-empty default action send anything; default action Use
            // on a button named Key sends "input Use Key".
            if (interactable != null && interactable.defaultAction != null && interactable.defaultAction.Length > 0) ActionManager.WriteLine($"input {interactable.defaultAction} {data.name}", false);
        }

        public void Remove(string name) {
            // Removes every entry with that name from the data, then destroys the container child
            // of that name if one is found.
            data.RemoveAll(z => z.name==name);

            Transform item = container.transform.Find(name);
            if (item != null) Destroy(item.gameObject);
        }

        public void Clear() {
            foreach (ButtonData buttonData in data) { // Each data object
                Destroy(buttonData.gameObject);
            }

            data.Clear();
        }

        public void Show(GameObject focus, string desc) {
            // Fresh textures of the same size replace the old ones before anything draws into
            // them, and the previous focus camera is stopped before focus changes.
            detailImage.texture = detailTexture = new RenderTexture(detailTexture.width, detailTexture.height, detailTexture.depth);
            focusImage.texture = renderTexture = new RenderTexture(renderTexture.width, renderTexture.height, renderTexture.depth); // Clears texture, to prevent Blit error
            ResetRender();

            this.focus = focus;
            // Shows the text after the last dot, so "Room.Box.Key" gives "Key". Without a dot,
            // LastIndexOf returns -1 and the whole name is shown.
            nameText.text = focus.name.Substring(focus.name.LastIndexOf('.')+1);
            descriptionText.text = desc;
            if (focus.Item()) {
                UnityEngine.Graphics.Blit(focus.Item().image, renderTexture); // Copies image onto RawImage image
            } else {
                renderTexture.name = focus.name;
                FocusCamera camera = focus.Entity().Render;
                // Saved so that ResetRender can hand it back to the camera's Stop.
                defaultLayer = focus.layer;
                if (camera) camera.Render(renderTexture, true);
            }
            UpdateIcons();
            UIManager.Expand();
            gameObject.SetActive(true);
        }

        private void UpdateIcons() {
            foreach (ButtonData buttonData in data) {
                GameObject target = Place.Find(buttonData.name);

                if (target.Item()) { // Item, draw image
                    UnityEngine.Graphics.Blit(target.Item().image, buttonData.render);
                }
                else if (target.Entity()?.Render) { // Entity, draw renderer
                    target.Entity().Render.RenderSnapshot(buttonData.render);
                }
            }
        }

        public void Hide() {
            gameObject.SetActive(false);
            // Hiding closes the radial menu and resets the textures and the camera the same way
            // Show does.
            UIManager.radialMenu.Close();
            detailImage.texture = detailTexture = new RenderTexture(detailTexture.width, detailTexture.height, detailTexture.depth);
            focusImage.texture = renderTexture = new RenderTexture(renderTexture.width, renderTexture.height, renderTexture.depth); // Clears texture, to prevent Blit error
            ResetRender();
        }

        private void ResetRender() {
            // Items use a static image, so only an entity focus has a camera to stop.
            if (focus) {
                if (!focus.Item()) {
                    FocusCamera camera = focus.Entity().Render;
                    if (camera) camera.Stop(defaultLayer);
                }
            }
        }
    }
}
