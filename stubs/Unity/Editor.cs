// Stand-in for Unity's editor (UnityEditor: MenuItem, InitializeOnLoad, Selection, AssetDatabase, EditorGUIUtility,
// Editor/CustomEditor, EditorGUILayout, EditorApplication; UnityEngine.GUILayout; UnityEditor.Analytics).
// AssetDatabase works over a project folder (EditorHost.projectPath) holding "Assets/..." files and their ".meta"
// files ("guid: ..."); an asset depends on the assets whose GUIDs its text names. No window is drawn.
// Stand-in host API (the editor's own loop is not public): EditorHost.InitializeOnLoad(assembly) runs the
// [InitializeOnLoad] static constructors, EditorApplication.ExecuteMenuItem(path) runs a [MenuItem], and
// EditorHost.Inspect(target, button) draws target's custom inspector with the named GUILayout.Button pressed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEngine
{
    public sealed class GUILayoutOption { }

    public static class GUILayout
    {
        internal static string pressed;
        public static bool Button(string text, params GUILayoutOption[] options) => text == pressed;
    }
}

namespace UnityEditor
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class MenuItem : Attribute
    {
        public string menuItem;
        public bool validate;
        public int priority;
        public MenuItem(string itemName, bool isValidateFunction = false, int priority = 1000) { menuItem = itemName; validate = isValidateFunction; this.priority = priority; }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class InitializeOnLoad : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CustomEditor : Attribute
    {
        internal readonly Type inspectedType;
        public CustomEditor(Type inspectedType) { this.inspectedType = inspectedType; }
    }

    public class Editor : ScriptableObject
    {
        public Object target { get; internal set; }
        public Object[] targets => new[] { target };
        public virtual void OnInspectorGUI() => DrawDefaultInspector();
        // The default inspector shows the serialized fields; nothing is edited here, so nothing changes.
        public bool DrawDefaultInspector() => false;
    }

    public static class EditorGUILayout
    {
        public static void LabelField(string label, params GUILayoutOption[] options) { }
        public static float Slider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) => Mathf.Clamp(value, leftValue, rightValue);
    }

    public static class EditorGUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class EditorApplication
    {
        public static bool isPlaying { get; set; }

        // Runs the static [MenuItem] method whose menu path (without its shortcut, e.g. " %t") is menuItemPath.
        public static bool ExecuteMenuItem(string menuItemPath)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (Type t in Types(a))
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        foreach (MenuItem item in m.GetCustomAttributes(typeof(MenuItem), false))
                            if (!item.validate && Regex.Replace(item.menuItem, @" [%#&_]\S*$", "") == menuItemPath)
                            {
                                m.Invoke(null, null);
                                return true;
                            }
            return false;
        }

        internal static IEnumerable<Type> Types(Assembly a)
        {
            try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }
    }

    public static class EditorHost
    {
        // The folder that holds the project's "Assets" folder.
        public static string projectPath = Directory.GetCurrentDirectory();

        public static void InitializeOnLoad(Assembly assembly)
        {
            foreach (Type t in EditorApplication.Types(assembly))
                if (t.IsDefined(typeof(InitializeOnLoad), false)) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }

        // Draws the [CustomEditor] inspector of target's type once, with the button labelled pressedButton clicked.
        public static Editor Inspect(Object target, string pressedButton = null)
        {
            Type type = EditorApplication.Types(target.GetType().Assembly).FirstOrDefault(t =>
                typeof(Editor).IsAssignableFrom(t) && t.GetCustomAttributes(typeof(CustomEditor), false).Cast<CustomEditor>().Any(c => c.inspectedType == target.GetType()));
            var editor = type == null ? new Editor() : (Editor)Activator.CreateInstance(type, true);
            editor.target = target;
            GUILayout.pressed = pressedButton;
            try { editor.OnInspectorGUI(); } finally { GUILayout.pressed = null; }
            return editor;
        }
    }

    public static class Selection
    {
        public static Object[] objects { get; set; } = new Object[0];
        public static string[] assetGUIDs => objects.Select(AssetDatabase.GetAssetPath).Where(p => p != "").Select(AssetDatabase.AssetPathToGUID).ToArray();
    }

    public static class AssetDatabase
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        static string Full(string path) => Path.Combine(EditorHost.projectPath, path);

        public static string[] GetAllAssetPaths()
        {
            string root = Full("Assets");
            if (!Directory.Exists(root)) return new string[0];
            return Directory.GetFileSystemEntries(root, "*", SearchOption.AllDirectories).Where(p => !p.EndsWith(".meta"))
                .Select(p => "Assets" + p.Substring(root.Length).Replace('\\', '/')).OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        public static string AssetPathToGUID(string path)
        {
            string meta = Full(path) + ".meta";
            if (!File.Exists(meta)) return "";
            Match m = Regex.Match(File.ReadAllText(meta), @"guid:\s*([0-9a-fA-F]+)");
            return m.Success ? m.Groups[1].Value : "";
        }

        public static string GUIDToAssetPath(string guid) => GetAllAssetPaths().FirstOrDefault(p => AssetPathToGUID(p) == guid) ?? "";

        // The asset itself and the assets whose GUIDs its text names (and theirs, when recursive).
        public static string[] GetDependencies(string pathName, bool recursive = true)
        {
            var found = new List<string> { pathName };
            for (int i = 0; i < found.Count && (recursive || i == 0); i++)
            {
                string file = Full(found[i]);
                if (!File.Exists(file)) continue;
                foreach (Match m in Regex.Matches(File.ReadAllText(file), @"guid:\s*([0-9a-fA-F]{32})"))
                {
                    string p = GUIDToAssetPath(m.Groups[1].Value);
                    if (p != "" && !found.Contains(p)) found.Add(p);
                }
            }
            return found.ToArray();
        }

        // One object per asset file, named after the file.
        public static T LoadAssetAtPath<T>(string assetPath) where T : Object
        {
            if (!File.Exists(Full(assetPath)) && !Directory.Exists(Full(assetPath))) return null;
            if (loaded.TryGetValue(assetPath, out Object o) && o is T same) return same;
            T asset = typeof(T) == typeof(GameObject) ? (T)(Object)new GameObject { asset = true } : (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileNameWithoutExtension(assetPath);
            loaded[assetPath] = asset;
            return asset;
        }

        public static string GetAssetPath(Object assetObject) => loaded.FirstOrDefault(p => p.Value == assetObject).Key ?? "";
    }
}

namespace UnityEditor.Analytics
{
    public static class AnalyticsEventTrackerEditor
    {
        public static bool serviceMenuDisabled { get; private set; }
        // Unity greys out the analytics event tracker's service menu when disabled.
        public static void SetServiceMenuDelegate(bool disableMenu) => serviceMenuDisabled = disableMenu;
    }
}
