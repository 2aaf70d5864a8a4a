// The host's placeholders for the story actions: what the actions look up on bodies (the animator with a
// state for each animation the actions play, reported back by AnimationExit; looks; eyes; sound; effect position;
// focus camera), the place Tavern (a door, a chair, a bed, a table and a corner), the effect and projectile prefabs
// by name, and the sound effects. When the game has quit, the host prints where the characters and items are
// ("Scene: ..."), as Unity's hierarchy would show them.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Entities;
using Cinemachine;
using Renlavex.Actions.Basic;
using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;
using Object = UnityEngine.Object;

static partial class Program
{
    static void StoryPrefabs()
    {
        // Every animation the actions trigger is a state (Idle is the default); Run, Walk, Standing and the turns are
        // only the animator's bools. Postures leave the character no longer standing; the animations that
        // AnimateWithEvent plays come in two parts.
        var skip = new[] { Character.Animations.None, Character.Animations.Run, Character.Animations.Walk, Character.Animations.Standing, Character.Animations.TurnLeft, Character.Animations.TurnRight };
        // Ordering on z != Idle puts Idle, the only false, first and keeps the rest in enum order.
        // Idle becomes the first clip and the default state.
        var states = Enum.GetValues(typeof(Character.Animations)).Cast<Character.Animations>().Except(skip).OrderBy(z => z != Character.Animations.Idle).ToList();
        // Every state lasts 0.5 s.
        var controller = new RuntimeAnimatorController { animationClips = states.Select(z => Clip(z.ToString(), 0.5f)).ToArray() };
        foreach (Character.Animations state in states)
        {
            var exit = ScriptableObject.CreateInstance<AnimationExit>();
            // Matched on enum names, so a renamed animation drops out of these lists.
            exit.posture = new[] { "Sit", "Lying", "Kneel", "Die" }.Contains(state.ToString());
            exit.twoPart = new[] { "PutDown", "Pickup", "Draw", "Attack", "Cast" }.Contains(state.ToString());
            controller.AddBehaviour(exit, state.ToString());
        }
        // One controller, with one set of AnimationExit behaviours, is shared by every body.
        foreach (string name in bodies) BodyParts(Resources.Load<GameObject>(name), controller);

        TavernPrefab();
        foreach (string effect in Enum.GetNames(typeof(Effects))) Prefab(effect).AddComponent<ParticleSystem>();
        foreach (string projectile in Enum.GetNames(typeof(Projectile.Projectiles)))
            Prefab(projectile).AddComponent<AnimationCurveInstance>().curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        Serialize(Child(GameObject.Find("UI"), "SFX").AddComponent<SFX>(), "list",
            new[] { "POCKET", "UNPOCKET", "DRAW", "ATTACK1", "ATTACK2", "HIT1", "HIT2" }.Select(z => new AudioClip { name = z, length = 0.5f }).ToList());
    }

    static AnimationClip Clip(string name, float length)
    {
        return new AnimationClip { name = name, length = length };
    }

    static void BodyParts(GameObject body, RuntimeAnimatorController controller)
    {
        var character = body.GetComponent<Character>();
        GameObject model = body.transform.Find("Model").gameObject;
        model.GetComponent<Animator>().runtimeAnimatorController = controller;
        model.AddComponent<CharacterIK>();
        body.AddComponent<Sound>();
        if (body.name.StartsWith("Female")) Child(body, "Female");
        // Must run before the eyes lookup below, which finds the Eyes object LooksParts makes.
        LooksParts(body);
        Serialize(character, "eyes", body.transform.Find("Eyes"));
        Serialize(character, "effectPosition", At(Child(body, "EffectPosition"), 0, 1, 0).transform);
        character.FocusCamera = At(Child(body, "FocusCamera"), 0, 1.5f, 2).AddComponent<CinemachineVirtualCamera>();
        character.FocusCamera.enabled = false;
        Engine.Validate(body);
    }

    // A body's looks as Customization, EyeColor and SetSkinColor find them: an object per outfit (the naked body is
    // the NAKED outfit), a hair object and facial hair per hair style, two eyes, and the skin (also the face's blend
    // shapes), whose material is the body's skin.
    static void LooksParts(GameObject body)
    {
        GameObject outfits = Child(body, "Outfits"), hair = Child(body, "Hair"), eyes = Child(body, "Eyes");
        // Skin and Naked start active; every other part made by Part starts inactive.
        GameObject skin = Part(body, "Skin", "Body_Skin", true), naked = Part(body, "Naked", "Body_Skin", true);
        var customization = body.AddComponent<Customization>();
        Serialize(customization, "outfits", Enum.GetValues(typeof(Outfits)).Cast<Outfits>().Select(z => new Customization.OutfitGroup
        {
            name = z.ToString(), outfit = z, gameObjects = new List<GameObject> { z == Outfits.NAKED ? naked : Part(outfits, z.ToString(), "Cloth") }
        }).ToList());
        Serialize(customization, "hairStyles", Enum.GetValues(typeof(HairStyles)).Cast<HairStyles>().Select(z => new Customization.HairGroup
        {
            name = z.ToString(), style = z,
            hair = z == HairStyles.BALD || z == HairStyles.SHAVED ? null : Part(hair, z.ToString(), "Hair"),
            facialHair = z.ToString().EndsWith("BEARD") || z.ToString().EndsWith("FULL") ? new List<GameObject> { Part(hair, z + "_FACIAL", "Hair") } : new List<GameObject>()
        }).ToList());
        Serialize(customization, "blendshapeObjects", new List<GameObject> { skin });
        // The two eyes are made active.
        Serialize(body.AddComponent<EyeColor>(), "eyes", new[] { "Eye_L", "Eye_R" }.Select(z => Part(eyes, z, "Eye", true).GetComponent<Renderer>()).ToList());
    }

    static GameObject Part(GameObject parent, string name, string material, bool active = false)
    {
        GameObject part = Child(parent, name);
        part.AddComponent<SkinnedMeshRenderer>().material = new Material(Shader.Find("Standard")) { name = material };
        part.SetActive(active);
        return part;
    }

    // A place with a door (it opens with the character's Open animation; its In and Out are positions), a chair and a
    // bed to sit and lie on, a table with a spot on top and a standing place in front of it, and a corner (a position).
    static void TavernPrefab()
    {
        GameObject place = Prefab("Tavern");
        CinemachineVirtualCamera camera = At(Child(place, "Camera"), 0, 3, -6).AddComponent<CinemachineVirtualCamera>();
        camera.enabled = false;
        place.AddComponent<Place>().Camera = camera;
        Child(place, "Spawn");
        Spot(At(Child(place, "Corner"), -4, 0, -2), null);

        GameObject door = At(Child(place, "Door"), 0, 0, 6);
        Portal portal = door.AddComponent<Portal>();
        portal.agentOpenAnimation = Character.Animations.Open;
        // The door is at z 6, so In is at 5 and Out at 7, and both report as the door's positions.
        Serialize(portal, "inPosition", Spot(At(Child(door, "In"), 0, 0, -1), door));
        Serialize(portal, "outPosition", Spot(At(Child(door, "Out"), 0, 0, 1), door));
        Child(door, "Model").AddComponent<Animator>().runtimeAnimatorController =
            new RuntimeAnimatorController { animationClips = new[] { Clip("Closed", 1), Clip("Open", 0.5f), Clip("Close", 0.5f) } };

        foreach (string name in new[] { "Chair", "Bed" })
        {
            // Chair at x 3 and bed at x -3, both at z 2.
            GameObject seat = At(Child(place, name), name == "Chair" ? 3 : -3, 0, 2);
            seat.AddComponent<Seat>();
            Child(seat, "Seat").AddComponent<SeatPosition>();
        }

        GameObject table = At(Child(place, "Table"), 0, 0, 3);
        GameObject front = At(Child(table, "Front"), 0, 0, -1);
        front.AddComponent<Arrow>();
        // The top is 0.8 up, reached from the Front arrow one unit before the table.
        SurfacePosition top = At(Child(table, "Top"), 0, 0.8f, 0).AddComponent<SurfacePosition>();
        top.groundLevelPositions = new[] { front.transform };
        Serialize(table.AddComponent<Surface>(), "positions", new List<SurfacePosition> { top });
        Engine.Validate(place);
    }

    // A position: a trigger that reports the characters arriving at it (named after the object it belongs to, if any).
    static Transform Spot(GameObject spot, GameObject associated)
    {
        Serialize(spot.AddComponent<Position>(), "associatedObject", associated);
        spot.AddComponent<BoxCollider>().isTrigger = true;
        return spot.transform;
    }

    static GameObject At(GameObject gameObject, float x, float y, float z)
    {
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static void Report()
    {
        foreach (Character character in Object.FindObjectsOfType<Character>())
            Console.WriteLine("Scene: " + Hierarchy(character.transform) + " at " + character.transform.position + ", standing " + character.Standing);
        foreach (Item item in Object.FindObjectsOfType<Item>())
            Console.WriteLine("Scene: " + Hierarchy(item.transform));
    }

    static string Hierarchy(Transform transform)
    {
        // Names from the root down, joined by "/", as in Root/Child/Name.
        return transform.parent ? Hierarchy(transform.parent) + "/" + transform.name : transform.name;
    }
}
