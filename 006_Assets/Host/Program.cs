// The host example: does Unity's part for the game scripts on the Unity stand-in, and no more. It builds the scene
// objects the scripts look up, registers blank placeholder prefabs for the names PrefabManager is asked for, adds
// ActionManager (which reads config.json in the working folder) and runs frames until Quit stops play mode.
// Typed device input comes on standard input, one command a line (the game's own stdin is not used):
//   key <c>              types the character c (e.g. "key i"): Input.inputString, and its key pressed and released
//   key <KeyCode>        presses and releases a key (e.g. "key Escape")
//   click <object>       left click on the named object: its UI pointer handlers, else the mouse is put on it
//   rightclick <object>  the same with the right button
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Cinemachine;
using Renlavex.Actions;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Test;
using Renlavex.UI;
using UnityEditor;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

static partial class Program
{
    // The places, bodies (CreateCharacter's types) and items of the shipped story, the built-in experience managers
    // and the Test script.
    static readonly Dictionary<string, string[]> places = new Dictionary<string, string[]>
    {   // place: the doors, gates, path ends and chests in it that the story names (Home.Door, Camp.Chest, ...)
        ["Home"] = new[] { "Door" }, ["Cottage"] = new[] { "Door", "Exit" }, ["Crossroads"] = new[] { "EastEnd", "WestEnd", "Gate" },
        ["Market"] = new[] { "Gate" }, ["Camp"] = new[] { "Exit", "Chest" },
        ["Test"] = new string[0], ["City"] = new string[0], ["Blacksmith"] = new string[0], ["AlchemyShop"] = new string[0]
    };
    static readonly string[] bodies = { "Female16", "Male16", "Female25", "Male25", "Female40", "Male40", "Female70", "Male70" };
    static readonly string[] items = { "Medicine", "Coin", "Sword", "Potion", "Bottle" };

    static void Main()
    {
        if (Tools(Environment.GetCommandLineArgs())) return; // --editor, --customize (Editor.cs)
        BuildScene();
        foreach (var place in places) PlacePrefab(place.Key, place.Value);
        foreach (string name in bodies) BodyPrefab(name);
        foreach (string name in items) ItemPrefab(name);
        UIPrefabs();
        InterfaceScene(); // the interface's parts, its console view and the device commands wait, link (Interface.cs)
        StoryPrefabs();
        StoryPaths(); // ground, door bodies, path-end areas (Paths.cs)

        EditorApplication.isPlaying = true;
        new GameObject("ActionManager").AddComponent<ActionManager>();

        var commands = Queue.Synchronized(new Queue());
        // The reader is a background thread, so a blocked read, at the console or in a wait, never
        // stops frames. It also never keeps the process alive.
        new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Enqueue(line); }) { IsBackground = true }.Start();
        var clock = Stopwatch.StartNew();
        float last = 0;
        while (EditorApplication.isPlaying)
        {
            // At most one command a frame, so each command gets a tick to take effect before the
            // next.
            if (commands.Count > 0) Device((string)commands.Dequeue());
            float now = (float)clock.Elapsed.TotalSeconds;
            // The delta is measured wall time, so game time keeps pace with the clock however long
            // a frame takes.
            Engine.Tick(now - last);
            last = now;
            // This sleep adds 10 ms or more to every frame.
            Thread.Sleep(10);
        }
        Report();
        Environment.Exit(0); // also ends the built-in experience managers' threads
    }

    static void BuildScene()
    {
        new GameObject(Place.LimboString);
        new GameObject("TargetBall");
        new GameObject("Status", typeof(Text));
        new GameObject("EventSystem", typeof(EventSystem));

        // The camera is built inactive and activated only once all its components are in, so none
        // wakes before the others exist.
        GameObject camera = Inactive("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<Sound>();
        Serialize(camera.AddComponent<CameraControl>(), "brain", camera.AddComponent<CinemachineBrain>());
        Engine.Validate(camera);
        camera.SetActive(true);

        new GameObject("Input").AddComponent<Renlavex.Controls.Input>();

        // Same for UI: it is activated only after UIManager, the last component, is added.
        GameObject ui = Inactive("UI");
        ui.AddComponent<Canvas>();
        // Starts fully opaque, so the view first draws the fade screen as black.
        Child(ui, "FadeScreen").AddComponent<CanvasGroup>().alpha = 1;
        Child(ui, "Narration");
        GameObject list = Child(ui, "List");
        list.SetActive(false);
        list.AddComponent<ListScript>().container = Child(list, "Container");
        ui.AddComponent<UIManager>();
        ui.SetActive(true);
    }

    // A place: its spawn point, its (disabled) tracking camera above and behind it, and its furniture: a chest is a
    // surface with one spot, the others are portals (path ends: Exit, ...End) with their in and out points.
    static void PlacePrefab(string name, string[] furniture)
    {
        GameObject place = Prefab(name);
        CinemachineVirtualCamera camera = Child(place, "Camera").AddComponent<CinemachineVirtualCamera>();
        camera.transform.localPosition = new Vector3(0, 3, -6);
        camera.enabled = false;
        place.AddComponent<Place>().Camera = camera;
        Child(place, "Spawn");
        foreach (string part in furniture)
        {
            GameObject thing = Child(place, part);
            // Spaced 4 apart along x from -4. Crossroads puts EastEnd at -4, WestEnd at 0 and Gate
            // at 4, all at z 4.
            thing.transform.localPosition = new Vector3(Array.IndexOf(furniture, part) * 4 - 4, 0, 4);
            if (part == "Chest")
            {
                SurfacePosition spot = Child(thing, "Spot").AddComponent<SurfacePosition>();
                spot.groundLevelPositions = new[] { Child(thing, "Front").transform };
                Serialize(thing.AddComponent<Surface>(), "positions", new List<SurfacePosition> { spot });
                continue;
            }
            Portal portal = thing.AddComponent<Portal>();
            portal.isPath = part == "Exit" || part.EndsWith("End");
            Serialize(portal, "inPosition", Child(thing, "In").transform);
            Serialize(portal, "outPosition", Child(thing, "Out").transform);
        }
        Engine.Validate(place);
    }

    // A body: Character (with the components it requires), its animator, hands, camera rig with two mouse looks,
    // navigation and the trigger sphere that positions and other characters notice.
    static void BodyPrefab(string name)
    {
        GameObject body = Prefab(name);
        body.AddComponent<Character>();
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<NavMeshObstacle>();
        body.AddComponent<Rigidbody>().isKinematic = true;
        body.AddComponent<SphereCollider>().isTrigger = true;
        Child(body, "Model").AddComponent<Animator>();
        foreach (string hand in new[] { "hand_l", "hand_r" }) Child(Child(body, hand), "palm");
        GameObject rig = Child(body, "CameraRig");
        rig.AddComponent<CinemachineStateDrivenCamera>().enabled = false;
        Child(rig, "MouseLookY").AddComponent<MouseLook>();
        Child(rig, "MouseLookX").AddComponent<MouseLook>();
        Engine.Validate(body);
    }

    static void ItemPrefab(string name)
    {
        GameObject item = Prefab(name);
        item.AddComponent<Item>();
        item.AddComponent<BoxCollider>();
        foreach (string part in new[] { "Mesh", "HandPosition", "SurfacePosition" }) Child(item, part);
        Engine.Validate(item);
    }

    // The parts the dialog, the list, the radial menu and clicks instantiate.
    static void UIPrefabs()
    {
        Prefab("Line");
        Prefab("Label");
        foreach (string name in new[] { "ListButton", nameof(RadialMenuButton) })
        {
            GameObject button = Prefab(name);
            GameObject icon = Child(button, "Icon");
            icon.AddComponent<RawImage>();
            button.AddComponent<RadialMenuButton>().icon = icon;
        }
        Engine.Validate(Resources.Load<GameObject>("ListButton").AddComponent<Interactable>().gameObject);
        Prefab("ClickParticle").AddComponent<DestroyAfter>();
    }

    static void Device(string command)
    {
        if (InterfaceDevice(command)) return;
        string[] parts = command.Trim().Split(new[] { ' ' }, 2);
        // One-word commands are ignored.
        if (parts.Length < 2) return;
        switch (parts[0])
        {
            case "key":
                // A single character also becomes the typed text.
                if (parts[1].Length == 1) UnityEngine.Input.SetInputString(parts[1]);
                var key = (KeyCode)char.ToLower(parts[1][0]);
                // Longer arguments are key names, matched regardless of case.
                if (parts[1].Length > 1 && !Enum.TryParse(parts[1], true, out key))
                {
                    Debug.LogWarning("No key named " + parts[1]);
                    break;
                }
                // Pressed and released within the same frame.
                UnityEngine.Input.SetKey(key, true);
                UnityEngine.Input.SetKey(key, false);
                break;
            case "click": Click(parts[1], 0); break;
            case "rightclick": Click(parts[1], 1); break;
        }
    }

    static void Click(string name, int button)
    {
        GameObject target = Place.Find(name);
        if (!target)
        {
            Debug.LogWarning("Nothing to click named " + name);
            return;
        }
        var data = new PointerEventData(EventSystem.current) { button = (PointerEventData.InputButton)button };
        // An object with a click handler takes the click; anything else is clicked through the
        // mouse.
        if (ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler)) return;
        CameraControl.MainCamera.transform.LookAt(target.transform); // the view turns to it (in follow mode the mouse turns the view)
        // After LookAt the target lies straight ahead of the camera, so its screen point is taken
        // from in front of it.
        UnityEngine.Input.SetMousePosition(CameraControl.MainCamera.WorldToScreenPoint(target.transform.position));
        UnityEngine.Input.SetMouseButton(button, true);
        UnityEngine.Input.SetMouseButton(button, false);
    }

    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        Resources.Register(name, prefab);
        return prefab;
    }

    static GameObject Inactive(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    // Sets a serialized field, as Unity's scene loading does.
    static void Serialize(object target, string field, object value)
    {
        // A field name the target does not have makes GetField return null, and SetValue then
        // throws. Names must match the scripts' fields exactly.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
