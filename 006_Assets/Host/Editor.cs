// The editor host: plays the Unity editor's part for the editor scripts (001, 007, the inspectors, the icon and sound
// lists) and shows the customization screen, each from an option of Host.exe (Program.Main branches here):
//   Host.exe --editor <projectFolder> <command> ...   opens the project (the folder holding "Assets", also the working
//       folder, as in Unity), runs the [InitializeOnLoad] types, then each command (one argument each) in turn:
//     select <asset path>           adds the asset to the selection
//     menu <menu path>              runs the menu item on the selection; prints the selection and the copy buffer
//     character <file>              loads a character from a file (below) of the project folder
//     slider <name> <value>         sets a slider of the character's CharacterSliders
//     inspect <component> [button]  draws the inspector of the character's component (added if missing) with the
//                                   button pressed; prints the character's sliders and meshes
//     list <component>              puts the component (SFX, IconManager) on an object, validates it, prints its list
//   Host.exe --customize <male body> <female body>     shows the customization screen with two of the host's bodies
//       (e.g. Male25 Female25) as "character1" and "character2"; typed device input on stdin, e.g.
//       "click Categories/Outfits", "click Elements/PEASANT", "click Categories/Change"; after each command the screen
//       and the shown character are printed. Ends with the input.
// A character file holds one object a line, as its path under the character (e.g. "Armature/Hips/Spine"); a line
// "<path> skin <root bone path> [shapes <blend shape> ...] [bones <bone name> ...]" gives it a skinned mesh whose
// bones are found by name under its root bone, which must come before it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Test;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

static partial class Program
{
    // Runs the option given on the command line, if any; false when there is none (the game runs).
    static bool Tools(string[] args)
    {
        if (args.Length > 2 && args[1] == "--editor") EditorCommands(args[2], args.Skip(3));
        else if (args.Length > 3 && args[1] == "--customize") Customize(args[2], args[3]);
        else return false;
        return true;
    }

    static void EditorCommands(string project, IEnumerable<string> commands)
    {
        Directory.SetCurrentDirectory(project);
        EditorHost.projectPath = Directory.GetCurrentDirectory();
        EditorHost.InitializeOnLoad(typeof(CharacterSliders).Assembly);
        Console.WriteLine("Analytics service menu disabled: " + UnityEditor.Analytics.AnalyticsEventTrackerEditor.serviceMenuDisabled);
        GameObject character = null;
        foreach (string command in commands)
        {
            string[] parts = command.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1] : "";
            Console.WriteLine("> " + command);
            switch (parts[0])
            {
                case "select":
                    Selection.objects = Selection.objects.Concat(new[] { AssetDatabase.LoadAssetAtPath<Object>(arg) }).ToArray();
                    break;
                case "menu":
                    string buffer = EditorGUIUtility.systemCopyBuffer;
                    if (!EditorApplication.ExecuteMenuItem(arg)) Console.WriteLine("No menu item " + arg);
                    Console.WriteLine("Selection: " + string.Join(", ", Selection.objects.Where(o => o).Select(AssetDatabase.GetAssetPath)));
                    if (EditorGUIUtility.systemCopyBuffer != buffer) Console.WriteLine("Copy buffer: " + EditorGUIUtility.systemCopyBuffer);
                    break;
                case "character":
                    character = LoadCharacter(arg);
                    break;
                case "slider":
                    var sliders = character.GetComponent<CharacterSliders>();
                    int space = arg.LastIndexOf(' ');
                    sliders.values[sliders.sliders.ToList().IndexOf(arg.Substring(0, space))] = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
                    break;
                case "inspect":
                    string[] words = arg.Split(new[] { ' ' }, 2);
                    Type type = typeof(CharacterSliders).Assembly.GetTypes().First(t => t.Name == words[0]);
                    Component target = character.GetComponent(type);
                    if (!target)
                    {
                        target = character.AddComponent(type);
                        Engine.Validate(character);
                    }
                    EditorHost.Inspect(target, words.Length > 1 ? words[1] : null);
                    ShowCharacter(character);
                    break;
                case "list":
                    GameObject holder = Inactive(arg); // validated only, as in the editor: not awake
                    Component lister = holder.AddComponent(typeof(CharacterSliders).Assembly.GetTypes().First(t => t.Name == arg));
                    FieldInfo list = lister.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(f => typeof(IList).IsAssignableFrom(f.FieldType));
                    list.SetValue(lister, Activator.CreateInstance(list.FieldType)); // a serialized list is never null
                    Engine.Validate(holder);
                    Console.WriteLine(arg + ": " + string.Join(", ", ((IEnumerable<Object>)list.GetValue(lister)).Select(o => o.name)));
                    break;
            }
        }
    }

    static GameObject LoadCharacter(string file)
    {
        var root = new GameObject(Path.GetFileNameWithoutExtension(file));
        foreach (string line in File.ReadAllLines(file))
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Transform part = PartAt(root.transform, words[0]);
            if (words.Length < 3) continue;
            var mesh = part.gameObject.AddComponent<SkinnedMeshRenderer>();
            mesh.sharedMesh = new Mesh { name = part.name };
            mesh.rootBone = PartAt(root.transform, words[2]);
            var bones = new List<Transform>();
            string kind = null;
            foreach (string word in words.Skip(3))
                if (word == "shapes" || word == "bones") kind = word;
                else if (kind == "shapes") mesh.sharedMesh.AddBlendShapeFrame(word, 100, null, null, null);
                else bones.Add(mesh.rootBone.name == word ? mesh.rootBone : mesh.rootBone.Find(word, true));
            mesh.bones = bones.ToArray();
        }
        return root;
    }

    static Transform PartAt(Transform root, string path)
    {
        foreach (string name in path.Split('/')) root = root.Find(name) ? root.Find(name) : Child(root.gameObject, name).transform;
        return root;
    }

    static void ShowCharacter(GameObject character)
    {
        var sliders = character.GetComponent<CharacterSliders>();
        if (sliders) Console.WriteLine($"Sliders ({sliders.sliderBlendValues.Count} keyframes): " + string.Join(", ", sliders.sliders.Select((s, i) => s + "=" + sliders.values[i])));
        foreach (var mesh in character.GetComponentsInChildren<SkinnedMeshRenderer>(true))
            Console.WriteLine($"{PathIn(character, mesh.transform)}: root {PathIn(character, mesh.rootBone)}; bones {string.Join(" ", mesh.bones.Select(b => PathIn(character, b)))}; shapes "
                + string.Join(" ", Enumerable.Range(0, mesh.sharedMesh.blendShapeCount).Select(i => mesh.sharedMesh.GetBlendShapeName(i) + "=" + mesh.GetBlendShapeWeight(i).ToString(CultureInfo.InvariantCulture))));
    }

    static string PathIn(GameObject root, Transform t)
    {
        if (!t) return "none";
        string path = t.name;
        while ((t = t.parent) && t != root.transform) path = t.name + "/" + path;
        return path;
    }

    // The screen (a canvas with Initialize, its three categories, the category list whose first button is Change and
    // the element list) and its two characters from the body prefabs, with the looks the categories choose from.
    static void Customize(string maleBody, string femaleBody)
    {
        BuildScene();
        GameObject screen = Inactive("Customization");
        screen.AddComponent<Canvas>();
        var initialize = screen.AddComponent<Initialize>();
        var characters = new List<GameObject>();
        foreach (string body in new[] { maleBody, femaleBody })
        {
            BodyPrefab(body);
            GameObject character = Object.Instantiate(Resources.Load<GameObject>(body));
            character.name = "character" + (characters.Count + 1);
            LooksParts(character);
            Engine.Validate(character);
            characters.Add(character);
        }
        characters[1].SetActive(false);
        Serialize(initialize, "maleCharacter", characters[0]);
        Serialize(initialize, "femaleCharacter", characters[1]);

        // The categories offer the outfits (but NAKED, an extra item) and hair styles each character has.
        Func<GameObject, List<GameObject>> outfitsOf = c => Looks<Customization.OutfitGroup>(c, "outfits").Where(g => g.outfit != Outfits.NAKED).Select(g => Look(g.outfit.ToString())).ToList();
        Func<GameObject, List<GameObject>> stylesOf = c => Looks<Customization.HairGroup>(c, "hairStyles").Select(g => Look(g.style.ToString())).ToList();
        var outfits = Child(screen, "Outfits").AddComponent<OutfitCategory>();
        outfits.malePrefabs = outfitsOf(characters[0]);
        outfits.femalePrefabs = outfitsOf(characters[1]);
        outfits.extra_items = new List<string> { Outfits.NAKED.ToString() };
        Child(screen, "Skin").AddComponent(typeof(ElementList).Assembly.GetType("Renlavex.Test.SkinColorCategory"));
        var hair = Child(screen, "Hair Styles").AddComponent<HairStyleCategory>();
        hair.maleStyles = stylesOf(characters[0]);
        hair.femaleStyles = stylesOf(characters[1]);

        GameObject[] lists = { Child(screen, "Categories"), Child(screen, "Elements") };
        UIButton(Child(lists[0], "Change")).onClick.AddListener(initialize.Change);
        Serialize(initialize, "categoryList", lists[0]);
        Serialize(initialize, "elementList", lists[1]);
        Serialize(initialize, "categoryPrefab", UIButton(Prefab("Category")).gameObject);
        Serialize(initialize, "elementPrefab", UIButton(Prefab("Element")).gameObject);
        screen.SetActive(true);

        Engine.Tick(0.1f);
        ShowScreen(lists, characters);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Device(line);
            Engine.Tick(0.1f);
            ShowScreen(lists, characters);
        }
    }

    static List<T> Looks<T>(GameObject character, string groups) =>
        (List<T>)typeof(Customization).GetField(groups, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(character.GetComponent<Customization>());

    static GameObject Look(string name)
    {
        var look = new GameObject(name);
        Resources.Register("Looks/" + name, look);
        return look;
    }

    static Button UIButton(GameObject button)
    {
        Child(button, "Text").AddComponent<Text>().text = button.name;
        return button.AddComponent<Button>();
    }

    static void ShowScreen(GameObject[] lists, List<GameObject> characters)
    {
        foreach (GameObject list in lists)
            Console.WriteLine(list.name + ": " + string.Join(" | ", list.transform.Children().Select(c => c.GetComponentInChildren<Text>().text)));
        foreach (GameObject character in characters.Where(c => c.activeSelf))
        {
            Color skin = character.FindRecursive("Skin*").GetComponent<Renderer>().material.color;
            Console.WriteLine($"{character.name} shows: {string.Join(", ", character.GetComponentsInChildren<Renderer>().Select(r => r.name))}; skin "
                + character.GetComponent<Character>().profile.skinColor + string.Format(CultureInfo.InvariantCulture, " ({0:F2}, {1:F2}, {2:F2})", skin.r, skin.g, skin.b));
        }
    }
}
