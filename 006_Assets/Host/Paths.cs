// The host's placeholders for playing the shipped story on foot: each place has ground, so a click beside
// anything clickable walks the player there (Renlavex.Controls.Input.ManageClick); doors and gates have a body to
// click; a path end (Exit, ...End) is an area (the BoxCollider that WalkTo's path check looks for) with a Position
// "Default" that reports the player walking onto it as "input arrived Player position Cottage.Exit". A portal's In and
// Out are positions named after it (Cottage.Exit.In), in front of it and behind it.
using Renlavex.Entities;
using UnityEngine;

static partial class Program
{
    static void StoryPaths()
    {
        foreach (string name in places.Keys)
        {
            GameObject place = Resources.Load<GameObject>(name);
            // The ground is 60 by 60 and 1 thick, centred half a unit down, so its top is at
            // height 0.
            At(Child(place, "Ground"), 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
            foreach (Portal portal in place.GetComponentsInChildren<Portal>())
            {
                // Furniture starts at z 4, so path ends finish at z 8.
                if (portal.isPath) portal.transform.localPosition += new Vector3(0, 0, 4); // behind the doors, off the ways between them
                Body(portal.gameObject, portal.isPath);
                if (portal.isPath) Serialize(Body(Child(portal.gameObject, "Default"), true).AddComponent<Position>(), "associatedObject", portal.gameObject);
                foreach (string side in new[] { "In", "Out" })
                    Serialize(At(portal.transform.Find(side).gameObject, 0, 0, side == "In" ? -2.5f : 1.5f).AddComponent<Position>(), "associatedObject", portal.gameObject);
            }
            Engine.Validate(place);
        }
    }

    static GameObject Body(GameObject gameObject, bool area)
    {
        var box = gameObject.AddComponent<BoxCollider>();
        box.center = new Vector3(0, 1, 0);
        box.size = area ? new Vector3(2, 2, 1) : new Vector3(1.5f, 2, 0.5f);
        // Areas are triggers the player walks into; door and gate bodies stay solid.
        box.isTrigger = area;
        return gameObject;
    }
}
