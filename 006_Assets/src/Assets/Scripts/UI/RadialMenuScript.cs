/*
 * Shows a context menu of actions for a named target. Open stores the target, disables game input,
 * clears old buttons, builds one ButtonData per Interactable.Button and lays them out on a circle.
 * It then configures either list mode (title plus a snapshot of the target) or radial mode
 * (centred on the mouse, pushed off screen edges). Choosing a button sends an "input" command with
 * the button's name and the stored target to ActionManager and closes the menu. Close re-enables
 * input and raises onClosed.
 */
using Renlavex.Entities;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Renlavex.Extensions;
using Renlavex.Actions;
using System.Linq;
using UnityEngine.EventSystems;

namespace Renlavex.UI
{
    public class RadialMenuScript : MonoBehaviour
    {
        public delegate void Closed();
        public event Closed onClosed;

        private string target;
        private GameObject menuButtonPrefab;

        public GameObject background;
        public Text description;
        public Text description2;
        public GameObject list;
        public GameObject container;

        [SerializeField] private Vector3 subMenuLocation;
        public RawImage renderTexture;
        public Text title;
        /// <summary>
        /// The parent of list is the panel that both list and radial mode reposition.
        /// </summary>
        Transform main => list.transform.parent;

        string RadialButtonPrefabName
        {
            get => typeof(RadialMenuButton).Name;
        }

        void OnValidate()
        {
            // Records the panel's editor position so list mode can put the menu back there.
            subMenuLocation = main.GetComponent<RectTransform>().localPosition;
        }

        void Start()
        {
            // Clicking the background or the list area closes the menu.
            SetCloseTrigger(background);
            SetCloseTrigger(list);
        }

        public void Open(string target, List<Interactable.Button> buttons, bool listMode)
        {
            this.target = target;
            // Game input stays off while the menu is open; Close turns it back on.
            Renlavex.Controls.Input.isEnabled = false;
            // Old buttons are destroyed before new ones are added; Destroy takes effect at the end
            // of the frame.
            Clear();
            Rearrange(buttons);
            MenuMode(listMode);
            UIManager.Expand();
            gameObject.SetActive(true);
        }

        void MenuMode(bool listMode)
        {
            if (listMode)
            {
                // Drops everything up to the first dot. For "Room.Chest", IndexOf is 4 and the
                // length is 10, so Substring(5, 5) gives "Chest".
                if(target.Contains(".")) title.text = target.Substring(target.IndexOf(".")+1, target.Length-1- target.IndexOf("."));
                else title.text = target;
            }
            else
            {
                title.text = "";
            }

            // List mode shows the render image, the title and description2's panel; radial mode
            // shows only description's panel.
            renderTexture.enabled = listMode;
            title.enabled = listMode;
            description2.transform.parent.gameObject.SetActive(listMode);
            description.transform.parent.gameObject.SetActive(!listMode);

            if(listMode)
            {
                //Change position of menu if we are in list mode.
                main.GetComponent<RectTransform>().localPosition = subMenuLocation;
                //Sends texture to image
                GameObject target = Place.Find(this.target);

                //Generates snapshot of the given object
                if (target.Item() != null)
                {

                    // Items copy their stored image into the RawImage's texture. Other entities
                    // render a fresh snapshot through their icon's FocusCamera. Both paths cast
                    // the texture to RenderTexture.
                    Graphics.Blit(target.Item().image, (RenderTexture)renderTexture.texture);
                }
                else
                {
                    target.Entity().Icon.GetComponent<FocusCamera>().RenderSnapshot((RenderTexture)renderTexture.texture);
                }
            }
            else
            {
                //In radial mode, menu needs to follow the cursor.
                float UIHeight = 514.0f;
                // The 85-unit button radius is scaled from a 514-unit reference height. At
                // 1920×1080, ButtonSizeY ≈ 178.6 and ButtonSizeX ≈ 317.5.
                float ScreenHeight = Screen.height;
                //Adjust the bounds in both x and y by the size of the buttons.
                float ButtonSizeY = ((85/UIHeight) * ScreenHeight);
                float ButtonSizeX = ((85 / UIHeight) * Screen.width);
                Debug.Log("Height val:" + ButtonSizeY + "Width val" + ButtonSizeX);

                //Anchors the menu to follow the mouse.
                main.transform.position = Input.mousePosition;
                //Right Screen Clamp
                if (Math.Abs(Input.mousePosition.x - Screen.width) < ButtonSizeX)
                {
                    // Near the right edge, the menu shifts left by one button size.
                    main.transform.position = new Vector3(Input.mousePosition.x - ButtonSizeX, main.transform.position.y);
                }
                //Left Screen Clamp
                if (Input.mousePosition.x < ButtonSizeX)
                {
                    // For x below ButtonSizeX, x + |ButtonSizeX − x| equals ButtonSizeX; with x =
                    // 100 and size 317.5, the menu lands at 317.5.
                    main.transform.position = new Vector3(Input.mousePosition.x + Math.Abs((ButtonSizeX - Input.mousePosition.x)), main.transform.position.y);
                }
                //Top Screen Clamp
                if (Math.Abs(Input.mousePosition.y - Screen.height) < ButtonSizeY)
                {
                    // The vertical clamps keep whatever x the horizontal clamps chose.
                    main.transform.position = new Vector3(main.transform.position.x , Input.mousePosition.y - ButtonSizeY);
                }
                //Bottom Screen Clamp
                if (Input.mousePosition.y < ButtonSizeY)
                {
                    main.transform.position = new Vector3(main.transform.position.x, Input.mousePosition.y + Math.Abs((ButtonSizeY - Input.mousePosition.y)));
                }
            }
        }

        void Rearrange(List<Interactable.Button> buttons)
        {
            List<ButtonData> datas = new List<ButtonData>();

            // Each button's name, icon and description are passed to CreateButton in list order.
            foreach (Interactable.Button button in buttons)
                datas.Add(CreateButton(button.name, button.icon, button.description));

            Rearrange(datas);
        }

        internal ButtonData CreateButton(string name, string icon, string description)
        {
            // The prefab is loaded once, by the RadialMenuButton type name, and cached.
            if (menuButtonPrefab == null) 
                menuButtonPrefab = PrefabManager.Get(RadialButtonPrefabName);

            // ButtonData receives two callbacks: Selected, which sends the command, and one that
            // only closes the menu.
            return new ButtonData(menuButtonPrefab, container.transform,
                new ButtonData.Selection(Selected),
                new ButtonData.Selection((ButtonData data) => Close()),
                name,
                description,
                this.description2, this.description,
                icon);
        }

        void Rearrange(List<ButtonData> buttons)
        {
            float baseSize = 0.48f;
            float sizeShrinkMultiplier = 0.015f;
            float circularRadius = 85;

            // A single button is still laid out as if there were two, which places it at the top.
            int total = Math.Max(buttons.Count, 2); // Always create at least 2 buttons to avoid DivideByZero error on the next line.
            int startingSide = 0;
            // Buttons beyond five shrink x and y scale by 0.015 each. With 8 buttons, 0.48 − 0.045
            // = 0.435; z stays at 0.48.
            int shrinkIndex = Mathf.Max(0, (buttons.Count - 5)); // Shrink by every additional button over 5-radial capacity.

            for (int buttonIndex = 0; buttonIndex < total; buttonIndex++)
            {
                if (buttonIndex < buttons.Count)
                {
                    // Angle 0 gives (0, 1), the top. Because x uses sine, later buttons go
                    // clockwise: with 4 buttons, index 1 sits at (1, 0) × 85.
                    float fraction = 2 * Mathf.PI / total * (buttonIndex + startingSide);
                    float x = Mathf.Sin(fraction);
                    float y = Mathf.Cos(fraction);

                    Transform button = buttons[buttonIndex].gameObject.transform;
                    button.SetParent(container.transform, false);

                    // Mathf.Min keeps the scale at or below baseSize.
                    button.localScale = new Vector3(Mathf.Min(baseSize, baseSize - sizeShrinkMultiplier * shrinkIndex),
                                                    Mathf.Min(baseSize, baseSize - sizeShrinkMultiplier * shrinkIndex),
                                                    baseSize);
                    button.localPosition = new Vector3(x, y, 0) * circularRadius;
                }
            }
        }

        void Clear()
        {
            foreach (Transform child in container.transform)
                Destroy(child.gameObject);
        }

        public void Close()
        {
            // Acts only while the menu is active, so repeated calls don't re-enable input or raise
            // onClosed twice.
            if (gameObject.activeSelf)
            {
                Renlavex.Controls.Input.isEnabled = true;
                gameObject.SetActive(false);
                if (onClosed != null) onClosed();
            }
        }

        void SetCloseTrigger(GameObject target)
        {
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            // An existing EventTrigger is reused; each call appends one more click entry to it.
            if (!trigger) trigger = target.AddComponent<EventTrigger>();

            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerClick;
            entry.callback.AddListener((data) => { Close(); });
            trigger.triggers.Add(entry);
        }

        public void Selected(ButtonData data)
        {
            // The command has the form "input <button name> <target>".
            ActionManager.WriteLine(string.Format("input {0} {1}", data.name, target), false);
            Close();
        }
    }
}
