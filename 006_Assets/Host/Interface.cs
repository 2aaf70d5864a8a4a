// The host's interface: the parts under "UI" that the interface scripts look up (narration, the dialog, the
// list's texts and images, the radial menu, the main menu and the credits), with the buttons the Unity scene wires to
// them; the interface drawn as console lines ("screen <part> <what it shows>", on each change); and two more typed
// device commands:
//   link <id>      clicks the dialog's link <id> (a [id|text] choice)
//   wait <text>    reads no more commands until the console shows <text> (after where the previous wait's showed)
// Close buttons are "Narration/Close", "List/Close" and "CreditsScreen/Close"; the main menu's are Start, Credits, Quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Renlavex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

static partial class Program
{
    static readonly StringBuilder consoleOutput = new StringBuilder();

    static void InterfaceScene()
    {
        // Output is recorded only from here on, so a wait can match nothing written before this
        // line. Input goes through Waiting, so wait lines never reach Device.
        Console.SetOut(new Tee(Console.Out));
        Console.SetError(new Tee(Console.Error));
        Console.SetIn(new Waiting(Console.In));
        GameObject ui = GameObject.Find("UI");
        UIManager manager = ui.GetComponent<UIManager>();
        Serialize(manager, "buttonSound", new AudioClip { name = "Click" });
        Serialize(manager, "menuSound", new AudioClip { name = "Expand" });

        GameObject narration = ui.transform.Find("Narration").gameObject;
        Child(narration, "Text").AddComponent<Text>();
        CloseButton(narration, "Narration");
        narration.SetActive(false);

        // The dialog shows and hides its first two children; the sides stay, blank while no one is set.
        GameObject dialog = Child(ui, "Dialog");
        Child(dialog, "Dialogue").AddComponent<Canvas>();
        GameObject lines = Child(Child(dialog, "Scroller"), "Lines");
        lines.AddComponent<RectTransform>();
        var script = dialog.AddComponent<DialogueScript>();
        Serialize(script, "lines", lines.AddComponent<TextMeshProUGUI>());
        Serialize(script, "clickable", lines.AddComponent<ClickableText>());
        script.leftImage = DialogSide(dialog, "Left");
        script.rightImage = DialogSide(dialog, "Right");
        script.leftTexture = new RenderTexture(256, 256, 16);
        script.rightTexture = new RenderTexture(256, 256, 16);
        // Children 0 and 1 are Dialogue and Scroller, made first above; Left and Right are 2 and
        // 3. A child added before them would hide the wrong ones. InterfaceView also reads child 0
        // as whether the dialog is shown.
        for (int i = 0; i < 2; i++) dialog.transform.GetChild(i).gameObject.SetActive(false);

        ListScript list = ui.GetComponentInChildren<ListScript>(true);
        list.nameText = Child(list.gameObject, "Name").AddComponent<Text>();
        list.descriptionText = Child(list.gameObject, "Description").AddComponent<Text>();
        list.itemTitle = Child(list.gameObject, "ItemTitle").AddComponent<Text>();
        list.itemDescription = Child(list.gameObject, "ItemDescription").AddComponent<Text>();
        list.focusImage = Child(list.gameObject, "Focus").AddComponent<RawImage>();
        list.detailImage = Child(list.gameObject, "Detail").AddComponent<RawImage>();
        list.renderTexture = new RenderTexture(256, 256, 16);
        list.detailTexture = new RenderTexture(256, 256, 16);
        CloseButton(list.gameObject, "List");

        GameObject radial = Child(ui, "RadialMenu");
        radial.SetActive(false);
        var menu = radial.AddComponent<RadialMenuScript>();
        menu.background = Child(radial, "Background");
        GameObject main = Child(radial, "Main");
        main.AddComponent<RectTransform>();
        menu.list = Child(main, "List");
        menu.container = Child(main, "Buttons");
        menu.description = Child(Child(radial, "DescriptionPanel"), "Description").AddComponent<Text>();
        GameObject detail = Child(radial, "DetailPanel");
        menu.description2 = Child(detail, "Description").AddComponent<Text>();
        menu.title = Child(detail, "Title").AddComponent<Text>();
        menu.renderTexture = Child(detail, "Render").AddComponent<RawImage>();
        menu.renderTexture.texture = new RenderTexture(256, 256, 16);
        Engine.Validate(radial);

        GameObject start = Child(ui, "MainMenu");
        var mainMenu = start.AddComponent<MainMenu>();
        GameObject title = Child(start, "Title");
        Serialize(mainMenu, "title", title.AddComponent<Text>());
        title.GetComponent<Text>().text = "Renlavex";
        // The main menu's resume field holds the Start button's label, not the button.
        Serialize(mainMenu, "resume", MenuButton(start, "Start", mainMenu.OnStart));
        MenuButton(start, "Credits", mainMenu.OnCredits);
        MenuButton(start, "Quit", mainMenu.OnQuit);

        GameObject credits = Child(ui, "CreditsScreen");
        credits.SetActive(false);
        var creditsScript = credits.AddComponent<Credits>();
        Serialize(creditsScript, "title", Child(credits, "Title").AddComponent<Text>());
        Serialize(creditsScript, "content", Child(credits, "Content").AddComponent<Text>());
        Serialize(creditsScript, "menu", mainMenu);
        // Cancel is given "Credits" here, not the object's name "CreditsScreen".
        CloseButton(credits, "Credits");

        // Added after every part it reads exists. Its first LateUpdate draws each part once.
        ui.AddComponent<InterfaceView>();

        // The follow camera (a body's CameraRig) sits behind and above the body, so the player sees and clicks what is before it.
        foreach (string body in bodies) Resources.Load<GameObject>(body).transform.Find("CameraRig").localPosition = new Vector3(0, 2, -4);
    }

    static RawImage DialogSide(GameObject dialog, string name)
    {
        GameObject side = Child(dialog, name);
        Child(side, "Name").AddComponent<Text>();
        return side.AddComponent<RawImage>();
    }

    // A button with its label; a click calls what the scene wired to it.
    static Text MenuButton(GameObject parent, string name, UnityEngine.Events.UnityAction onClick)
    {
        GameObject button = Child(parent, name);
        button.AddComponent<Button>().onClick.AddListener(onClick);
        Text label = Child(button, "Text").AddComponent<Text>();
        label.text = name;
        return label;
    }

    /// <summary>
    /// Cancel gets the interface's name, which need not match the parent object's name.
    /// </summary>
    static void CloseButton(GameObject parent, string uiName) => MenuButton(parent, "Close", () => UIManager.uiManager.Cancel(uiName));

    static bool InterfaceDevice(string command)
    {
        // Only "link " with its space counts. A bare "link" goes on to Device, which ignores
        // one-word commands.
        if (!command.StartsWith("link ")) return false;
        ClickLink(command.Substring(5).Trim());
        return true;
    }

    // Clicks the middle of the link's line on the text that holds it.
    static void ClickLink(string id)
    {
        foreach (ClickableText clickable in UnityEngine.Object.FindObjectsOfType<ClickableText>())
        {
            TextMeshProUGUI text = clickable.GetComponent<TextMeshProUGUI>();
            // Splits the raw text, markup included, on '\n'. This finds the drawn line only while
            // each text line takes one drawn line of fontSize height. Only the first text that
            // holds the link is clicked.
            int line = Array.FindIndex(text.text.Split('\n'), z => z.Contains("<link=" + id + ">"));
            if (line < 0) continue;
            Rect rect = ((RectTransform)text.transform).rect;
            Vector3 at = text.transform.position;
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(at.x + rect.x + 1, at.y + rect.y + rect.height - (line + 0.5f) * text.fontSize) };
            ExecuteEvents.Execute(clickable.gameObject, data, ExecuteEvents.pointerClickHandler);
            return;
        }
        Debug.LogWarning("No dialog link " + id);
    }

    // Draws what changed on the interface, each frame.
    class InterfaceView : MonoBehaviour
    {
        readonly Dictionary<string, string> drawn = new Dictionary<string, string>();

        void LateUpdate()
        {
            float alpha = UIManager.fadeScreen.GetComponent<CanvasGroup>().alpha;
            // Child 0 is the Dialogue part, which the dialog script shows and hides.
            GameObject dialog = UIManager.dialog.transform.GetChild(0).gameObject;
            // Mid-fade gives null, which Draw skips. A fade therefore logs only once it is fully
            // clear or fully black.
            Draw("FadeScreen", alpha == 0 ? "clear" : alpha == 1 ? "black" : null);
            Draw("Narration", UIManager.narration, UIManager.narration.GetComponentInChildren<Text>(true).text);
            Draw("Dialog", dialog, UIManager.dialog.GetComponentInChildren<TextMeshProUGUI>(true).text + " | left: " +
                UIManager.dialog.transform.Find("Left").GetComponentInChildren<Text>().text + " | right: " + UIManager.dialog.transform.Find("Right").GetComponentInChildren<Text>().text);
            Draw("List", UIManager.list.gameObject, UIManager.list.nameText.text + ": " + UIManager.list.descriptionText.text + " [" + Names(UIManager.list.container) + "]");
            Draw("RadialMenu", UIManager.radialMenu.gameObject, "[" + Names(UIManager.radialMenu.container) + "]");
            Draw("MainMenu", UIManager.menu.gameObject, UIManager.menu.transform.Find("Title").GetComponent<Text>().text + " [" + string.Join(", ", UIManager.menu.GetComponentsInChildren<Button>(true).Select(z => z.GetComponentInChildren<Text>(true).text)) + "]");
            Draw("Credits", UIManager.credits.gameObject, UIManager.credits.transform.Find("Content").GetComponent<Text>().text);
        }

        static string Names(GameObject container) => string.Join(", ", container.transform.Cast<Transform>().Select(z => z.name));

        /// <summary>
        /// Newlines are escaped so each change stays one console line for wait to match.
        /// </summary>
        void Draw(string part, GameObject shows, string text) => Draw(part, shows.activeInHierarchy ? "shown: " + text.Replace("\n", "\\n") : "hidden");

        void Draw(string part, string state)
        {
            // Logs only when a part's state differs from the last one logged. Every part logs on
            // the first frame, then only on change.
            if (state == null || drawn.TryGetValue(part, out string last) && last == state) return;
            drawn[part] = state;
            Debug.Log("screen " + part + " " + state);
        }
    }

    // Typed device input: a "wait <text>" line holds back the lines after it until the console shows the text.
    class Waiting : TextReader
    {
        readonly TextReader input;
        int seen;
        public Waiting(TextReader input) { this.input = input; }
        public override string ReadLine()
        {
            string line;
            // This runs on Main's reader thread, so the sleep holds back later commands while
            // frames go on. Back-to-back wait lines are each waited for in turn. A wait line is
            // never returned, and end of input returns null.
            while ((line = input.ReadLine()) != null && line.StartsWith("wait "))
                while (!Shown(line.Substring(5))) System.Threading.Thread.Sleep(20);
            return line;
        }

        bool Shown(string text)
        {
            lock (consoleOutput)
            {
                // The search starts where the last match ended, so one appearance of the text
                // satisfies one wait only. A second wait for the same text needs it shown again.
                int at = consoleOutput.ToString().IndexOf(text, seen, StringComparison.Ordinal);
                if (at >= 0) seen = at + text.Length;
                return at >= 0;
            }
        }
    }

    // Writes on to the console and keeps what was written, for wait.
    class Tee : TextWriter
    {
        readonly TextWriter console;
        public Tee(TextWriter console) { this.console = console; }
        public override Encoding Encoding => console.Encoding;
        /// <summary>
        /// TextWriter's other Write and WriteLine overloads end in Write(char), so these two
        /// overrides record everything written.
        /// </summary>
        public override void Write(char value) => Write(value.ToString());
        public override void Write(string value)
        {
            console.Write(value);
            // Locked because Waiting reads this buffer from another thread.
            lock (consoleOutput) consoleOutput.Append(value);
        }
        public override void Flush() => console.Flush();
    }
}
