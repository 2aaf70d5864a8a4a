using System.Collections.Generic;
using System.Linq;
using Renlavex.Entities;
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Extension methods for game objects.
    /// </summary>
    public static class GameObjectExtension
    {
        /// <summary>
        /// Finds a list of game objects with the given tag.
        /// </summary>
        /// <param name="gameObject">The maintain game object of this method.</param>
        /// <param name="tag">The name of the tag to find.</param>
        /// <returns>The game objects with the given tag</returns>
        public static List<GameObject> FindTag(this GameObject gameObject, string tag)
        {
            // Breadth-first, and the start object is checked too, so results run from shallowest
            // to deepest. Inactive children are searched as well.
            List<GameObject> list = new List<GameObject>();
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameObject.transform);
            while (q.Count > 0)
            {
                Transform t = q.Dequeue();
                if (t.tag.Equals(tag))
                {
                    list.Add(t.gameObject);
                }
                for (int i = 0; i < t.childCount; i++)
                {
                    q.Enqueue(t.GetChild(i));
                }
            }

            return list;
        }

        /// <summary>
        /// Breadth-first search for a game object with the given name.
        /// </summary>
        /// <param name="gameobject">The maintain game object of this method.</param>
        /// <param name="name">The name of the game object to find.</param>
        /// <returns>The game object with the given name, null if not found.</returns>
        public static GameObject FindRecursive(this GameObject gameobject, string name)
        {
            Queue<Transform> q = new Queue<Transform>();

            q.Enqueue(gameobject.transform);
            System.Func<string, bool> contains = x => false;
            // Every '*' is removed and what remains is matched anywhere in the name, so "*Hand"
            // and "Hand*" both match "LeftHand" and "HandTool". Without '*' the name must match
            // exactly.
            if (name.Contains('*'))
                contains = x => x.Contains(name.Replace("*", string.Empty));
            else
                contains = x => x == name;
            // Breadth-first, so the shallowest match wins, and among siblings the one with the
            // lower child index wins.
            while (q.Count > 0)
            {
                Transform t = q.Dequeue();
                if (contains(t.name))
                {
                    return t.gameObject;
                }

                for (int i = 0; i < t.childCount; i++)
                {
                    q.Enqueue(t.GetChild(i));
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the game object and its parents for a game object with the given name.
        /// </summary>
        /// <param name="gameobject">The maintain game object of this method.</param>
        /// <param name="name">The name of the game object to find.</param>
        /// <returns>The game object with the given name, null if not found.</returns>
        public static GameObject FindInverse(this GameObject gameobject, string name)
        {
            // Walks from the object itself up to the root, so the queue never holds more than one
            // transform. Children are never checked.
            Queue<Transform> q = new Queue<Transform>();

            q.Enqueue(gameobject.transform);
            while (q.Count > 0)
            {
                Transform t = q.Dequeue();
                if (name == t.name)
                {
                    return t.gameObject;
                }

                if (t.parent)
                    q.Enqueue(t.parent);
            }

            return null;
        }

        /// <summary>
        /// Find multiple objects at once and returns them in order.
        /// </summary>
        /// <param name="gameobject">The maintain game object of this method.</param>
        /// <param name="names">The names of the objects to find.</param>
        /// <returns></returns>
        public static GameObject[] Find(this GameObject gameobject, params string[] names)
        {
            // Each result sits at the index of its name in names. Names never found leave null in
            // their slot.
            GameObject[] results = new GameObject[names.Length];
            List<string> left = names.ToList();
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameobject.transform);
            while (q.Count > 0)
            {
                Transform t = q.Dequeue();
                if (left.Contains(t.name))
                {
                    // IndexOf gives the first index for a name. If a name appears twice, each
                    // match writes that first slot, so the later slot stays null and the first
                    // slot ends up holding the second object found.
                    results[names.ToList().IndexOf(t.name)] = t.gameObject;
                    left.Remove(t.name);
                    // Stops early once every name has been matched. Otherwise the whole hierarchy
                    // is walked.
                    if (left.Count == 0)
                        return results;
                }

                for (int i = 0; i < t.childCount; i++)
                {
                    q.Enqueue(t.GetChild(i));
                }
            }

            return results;
        }

        /// <summary>
        /// Find all objects with the given component type.
        /// </summary>
        /// <param name="gameobject">The maintain game object of this method.</param>
        /// <typeparam name="T">The type to check.</typeparam>
        /// <returns>All objects with the given component type.</returns>
        public static List<T> Find<T>(this GameObject gameobject)
        {
            // Includes the start object. Adds one entry per object, because GetComponent returns
            // only the first matching component. T may also be an interface.
            List<T> results = new List<T>();
            Queue<Transform> q = new Queue<Transform>();
            q.Enqueue(gameobject.transform);
            while (q.Count > 0)
            {
                Transform t = q.Dequeue();
                if (t.GetComponent<T>() != null)
                {
                    results.Add(t.GetComponent<T>());
                }

                for (int i = 0; i < t.childCount; i++)
                {
                    q.Enqueue(t.GetChild(i));
                }
            }

            return results;
        }

        /// <summary>
        /// Retrieves the first object with the given name and script.
        /// </summary>
        /// <param name="obj">The maintain game object of this method</param>
        /// <param name="name">The name of the objects.</param>
        /// <typeparam name="T">The type of the object</typeparam>
        /// <returns>The first object with the given name.</returns>
        public static GameObject Find<T>(this GameObject obj, string name) where T : MonoBehaviour
        {
            // The receiver plays no part. FindObjectsOfTypeAll covers every loaded T, including
            // inactive objects and assets that are not in a scene, and the first one with the
            // given name is returned.
            Component component = Resources.FindObjectsOfTypeAll<T>().FirstOrDefault(z => z.name == name);

            return component?.gameObject;
        }

        /// <summary>
        /// Set up the Icon camera to focus on the given game object.
        /// </summary>
        /// <param name="gameobject">The maintain game object of this method.</param>
        /// <param name="texture">The texture the camera are rendering on.</param>
        /// <param name="left">Render on the left side icon or the right one.</param>
        public static void AdjustFocus(this GameObject gameobject, RenderTexture texture, bool left)
        {
            // Every object in the hierarchy is moved onto the "Left" or "Right" layer, and the
            // icon camera culls everything else, so it sees only this object. Both layers must
            // exist in the project.
            Camera camera = gameobject.Entity().Icon;
            string name = left ? "Left" : "Right";
            gameobject.ChangeLayer(LayerMask.NameToLayer(name), gameobject.transform);
            camera.targetTexture = texture;
            camera.gameObject.SetActive(true);
            camera.cullingMask = 1 << LayerMask.NameToLayer(name);
        }

        /// <summary>
        /// Puts every object in the hierarchy on layer 0, which discards any layers the children
        /// had before. Use the overload below to restore a chosen layer.
        /// </summary>
        public static void ClearFocus(this GameObject gameobject)
        {
            Camera camera = gameobject.Entity().Icon;
            gameobject.ChangeLayer(0, gameobject.transform);
            camera.gameObject.SetActive(false);
        }


        public static void ClearFocus(this GameObject gameobject, int defaultLayer)
        {
            Camera camera = gameobject.Entity().Icon;
            camera.cullingMask = 0;
            gameobject.ChangeLayer(defaultLayer, gameobject.transform);
            camera.gameObject.SetActive(false);
            camera.targetTexture = null;
            // Leaves the camera seeing only layer 0 (mask 1 << 0) the next time it is used.
            camera.cullingMask = 1;
        }

        /// <summary>
        /// Depth-first over obj and all of its descendants. The receiver only forwards the call.
        /// </summary>
        private static void ChangeLayer(this GameObject gameobject, int layer, Transform obj)
        {
            obj.gameObject.layer = layer;
            foreach (Transform child in obj.transform)
            {
                gameobject.ChangeLayer(layer, child);
            }
        }

        public static void Banish(this GameObject gameobject)
        {
            // GameObject.Find only sees active objects, so an active object named
            // Place.LimboString must exist, or this throws.
            gameobject.transform.SetParent(GameObject.Find(Entities.Place.LimboString).transform);
            gameobject.transform.localPosition = new Vector3();
            gameobject.transform.localRotation = new Quaternion();
        }

        /// <summary>
        /// Falls back to the Interactable reached through an InteractableMouseEvent on the same
        /// object. Returns null if neither component is present.
        /// </summary>
        public static Interactable Interactable(this GameObject gameobject)
        {
            var interactable = gameobject.GetComponent<Interactable>();
            if (interactable == null)
            {
                InteractableMouseEvent mouseEvent = gameobject.GetComponent<InteractableMouseEvent>();
                if (mouseEvent != null) interactable = mouseEvent.Interactable();
            }

            return interactable;
        }

        /// <summary>
        /// Searches the object itself and its active children. Returns the component, or null if
        /// there is none.
        /// </summary>
        public static SurfacePosition HasSurface(this GameObject gameobject) => gameobject.GetComponentInChildren<SurfacePosition>();
        public static Item Item(this GameObject gameobject) => gameobject.GetComponent<Item>();
        public static Entity Entity(this GameObject gameobject) => gameobject.GetComponent<Entity>();

        /// <summary>
        /// Starts at the object itself, so calling this on a Place returns that same Place.
        /// </summary>
        public static Place CurrentPlace(this GameObject gameobject) => gameobject.GetComponentInParent<Place>();
        public static Place Place(this GameObject gameobject) => gameobject.GetComponent<Place>();
        public static Character Character(this GameObject gameobject) => gameobject.GetComponent<Character>();
        public static Furniture Furniture(this GameObject gameobject) => gameobject.GetComponent<Furniture>();

        /// <summary>
        /// Unlike the GameObject overload, this keeps the local rotation.
        /// </summary>
        public static void Banish(this Transform transform)
        {
            transform.SetParent(GameObject.Find(Entities.Place.LimboString).transform);
            transform.localPosition = new Vector3();
        }

        /// <summary>
        /// Unlike the GameObject overload, this has no InteractableMouseEvent fallback.
        /// </summary>
        public static Interactable Interactable(this Transform transform) => transform.GetComponent<Interactable>();
        public static Position Position(this Transform transform) => transform.GetComponent<Position>();
        public static Entity Entity(this Transform transform) => transform.GetComponent<Entity>();
        public static Character Character(this Transform transform) => transform.GetComponent<Character>();

        /// <summary>
        /// True only if a direct child is named "MaleModels". Grandchildren are not searched.
        /// </summary>
        public static bool IsMale(this GameObject character) => character.transform.Find("MaleModels");
    }
}
