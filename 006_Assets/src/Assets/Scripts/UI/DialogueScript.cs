/*
 * Runs the dialogue panel: left and right entity portraits rendered into textures, plus a
 * TextMeshPro text that accumulates lines with clickable labels. Public calls first touch the
 * initialized property, which on first use loads prefabs, wires the ClickableText and finds the
 * four named child panels. AddLine parses simple markup into TMP links. Clicked links and choice
 * buttons end in Selected, which sends an input command to ActionManager. SetLeft and SetRight
 * choose the entities, and ShowSpeaker and ShowHearer start or stop their cameras.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.UI;
using Renlavex.Actions;
using Renlavex.Controls;

namespace Renlavex.UI {
    public class DialogueScript : MonoBehaviour {
        [SerializeField]
        TextMeshProUGUI lines;

        [SerializeField]
        ClickableText clickable;

        public bool active { get; private set; }
        const string _main = "Dialogue";
        const string _lines = "Scroller";
        const string _left = "Left";
        const string _right = "Right";
        const int lettersPerSecond = 75;

        GameObject mainUI, leftUI, rightUI, linesUI;
        string speaker;
        GameObject linePrefab, labelPrefab;

        public RenderTexture leftMat, rightMat;
        GameObject left, right;
        public RenderTexture leftTexture, rightTexture;
        public RawImage leftImage, rightImage;

        int defaultLayerLeft, defaultLayerRight;

        bool _initialized;
        /// <summary>
        /// Lazy setup that always returns true, so callers wrap their body in it only to force the
        /// first-time lookups before touching the child panels.
        /// </summary>
        private bool initialized {
            get {
                if (!_initialized) {
                    _initialized = true;
                    linePrefab = PrefabManager.Get("Line");
                    labelPrefab = PrefabManager.Get("Label");
                    clickable.OnClick = Selected;
                    // The indices below assume the results come back in the order the names are
                    // passed.
                    GameObject[] ui = gameObject.Find(_main, _lines, _left, _right);
                    mainUI = ui[0];
                    linesUI = ui[1];
                    leftUI = ui[2];
                    rightUI = ui[3];
                }
                return true;
            }
        }

        public void SetSpeaker(GameObject speaker) {
            if (initialized) {
                this.speaker = speaker.name;
            }
        }

        public void SetLeft(GameObject left) {
            if (initialized) {
                // Resetting first stops the previous entity's camera while left still points at
                // it, and only then is the new entity stored. Passing null clears the portrait and
                // the label.
                ResetLeft();
                this.left = left == null ? null : left;
                // The label and the texture both take the entity's name, or an empty string when
                // there is none.
                leftUI.GetComponentInChildren<Text>().text = leftTexture.name = left == null ? "" : left.name;
            }
        }

        void ResetLeft() {
            if (left) {
                FocusCamera camera = left.Entity().Render;
                // Passes back the layer saved in ShowSpeaker when the camera was started.
                if (camera) camera.Stop(defaultLayerLeft);
            }
            leftTexture.Release();
            // The released texture is replaced by a fresh one of the same size and depth and
            // reassigned to the image, which leaves the portrait empty.
            leftTexture = new RenderTexture(leftTexture.width, leftTexture.height, leftTexture.depth);
            leftImage.texture = leftTexture;
            leftUI.GetComponentInChildren<Text>().text = "";
        }

        public void SetRight(GameObject right) {
            if (initialized) {
                ResetRight();
                this.right = right == null ? null : right;
                rightUI.GetComponentInChildren<Text>().text = rightTexture.name = right == null ? "" : right.name;
            }
        }

        void ResetRight() {
            if (right) {
                FocusCamera camera = right.Entity().Render;
                if (camera) camera.Stop(defaultLayerRight);
            }
            rightTexture.Release();
            rightTexture = new RenderTexture(rightTexture.width, rightTexture.height, rightTexture.depth);
            rightImage.texture = rightTexture;
            rightUI.GetComponentInChildren<Text>().text = "";
        }

        public void Show(bool showing = true) {
            if (initialized) {
                active = showing;
                transform.GetChild(0).gameObject.SetActive(showing);
                transform.GetChild(1).gameObject.SetActive(showing);
                // The dialogue canvas is pointed at the main camera only once CameraControl has a
                // target.
                if (CameraControl.Target!=null) transform.GetChild(0).GetComponent<Canvas>().worldCamera = CameraControl.MainCamera;

                if (!showing) {
                    Clear();
                }
            }
        }

        public void Clear() {
            lines.text = "";
        }

        internal void ShowSpeaker(bool show) {
            if (left!=null) {
                if (show) {
                    FocusCamera camera = left.Entity().Render;
                    if (camera) {
                        // The entity's layer is saved before rendering so that ResetLeft can hand
                        // it back when stopping the camera.
                        defaultLayerLeft = left.layer;
                        camera.Render(leftTexture, true);
                    }
                } else {
                    ResetLeft();
                }
            } else {
                ResetLeft();
            }
        }

        internal void ShowHearer(bool show) {
            if (right!=null) {
                Entity entity = right.Entity();
                FocusCamera camera = entity.Render;

                if (show) {
                    if (camera) {
                        defaultLayerRight = right.layer;
                        camera.Render(rightTexture);
                    }
                } else {
                    ResetRight();
                }

            } else {
                ResetRight();
            }
        }

        internal void AddLine(string msg) {
            if (initialized) {
                Generate(msg);
            }
        }

        void Generate(string msg) {
            string text = "";
            string key = "";
            // Each message after the first starts on a new line.
            if (lines.text.Length > 0) CreateNewLine();
            for (int i = 0; i < msg.Length; i++) {
                // Text of the form "[key|text]" becomes a blue TMP link with ID key, and plain
                // text is copied as is. For example, "Ask [bob|Bob]" followed by a backslash, an n
                // and "now" appends "Ask ", a Bob link, a line break and "now".
                if (msg[i].Equals('[')) { // [key|text]
                    // Write any prior text and reset
                    if (text.Length > 0) {
                        AddToLine(text);
                        text = "";
                    }

                    i++; // '['

                    // Consume key
                    while (i < msg.Length && !msg[i].Equals('|')) {
                        // Without a '|' the key runs to the end of the message, the label stays
                        // empty, and nothing is written.
                        key += msg[i++];
                    }
                    i++; // '|'

                    // Consume text line
                    while (i < msg.Length && !msg[i].Equals(']')) { // Escape line inside label
                        if (msg[i].Equals('\\') && i + 1 < msg.Length) { // New line
                            i++;
                            if (msg[i].Equals('n')) { // Line feed
                                // A backslash-n inside a label closes the current link, breaks the
                                // line, and continues the label text under the same key.
                                AddToLine(key, text);
                                CreateNewLine();
                                text = "";
                                i++;
                                continue;
                            }
                        }
                        // A backslash followed by any other character is dropped and that
                        // character is kept.
                        text += msg[i++];
                    }

                    // An unclosed label is still written as a link when it reaches the end of the
                    // message.
                    if (text.Length > 0) {
                        AddToLine(key, text);
                        text = "";
                    }
                    key = "";
                    continue;

                } else if (msg[i].Equals('\\') && i + 1 < msg.Length) { // New line
                    // Outside labels the same escape applies: backslash-n breaks the line, and any
                    // other escaped character loses its backslash. A backslash as the very last
                    // character is kept.
                    i++;
                    if (msg[i].Equals('n')) { // Line feed
                        AddToLine(text);
                        CreateNewLine();
                        text = "";
                        continue;
                    }
                }
                text += msg[i];
            }

            if (text.Length > 0) {
                AddToLine(text);
                text = "";
            }
        }

        void CreateNewLine() {
            lines.text += "\n";
        }

        void AddToLine(string msg) {
            lines.text += msg;
        }

        void AddToLine(string key, string value) {
            // In the TMP rich text, the link ID is the key and the value is shown in blue.
            lines.text += string.Format("<link={0}><color=blue>{1}</color></link>", key, value);
        }

        public void Selected(string text) {
            // Both ClickableText and DialogButton route here, and the string is sent on as an
            // "input Selected" command.
            ActionManager.WriteLine($"input Selected {text}", false);
        }

    }
}
