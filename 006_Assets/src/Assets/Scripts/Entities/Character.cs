/*
 * Drives a character entity: its movement, posture, held items and camera rig. Start caches the
 * CharacterAnimation and CharacterControls components and finds the hand bones; Standing and the
 * move methods depend on those references. A move request is passed to the controls at once when
 * standing; otherwise StandUp plays the getup animation first and continues in its callback. Held
 * items are parented under a hand's "palm" child, and any Item already held in that hand is
 * banished first.
 */
using System;
using Action = System.Action;
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Actions;
using Cinemachine;
using cakeslice;
using Renlavex.UI;
using Renlavex.Extensions;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    [RequireComponent(typeof(CharacterAnimation))]
    [RequireComponent(typeof(CharacterControls))]
    [RequireComponent(typeof(Position))]
    [RequireComponent(typeof(Outline))]
    public class Character : Entity, IPlaceable<Character>
    {
        [System.Serializable]
        public enum Animations { None, Die, Take, Pocket, Unpocket, Draw, Sheathe, Drink, Attack, Hit, Open, Open2, Sit, Run, Put, Kneel, Pickup, MDance, FDance, Give, Walk, Cast, Idle, Dodge, CastSelf, PutDown,  Getup, OpenChest, CloseChest, Standing, Lying, TurnLeft, TurnRight, Wave, Clap, Laugh , Put2, Hold}
        const string LEFTHAND = "hand_l";
        const string RIGHTHAND = "hand_r";


        #region Hands/Items Interaction
        internal Transform leftHand, rightHand;
        [SerializeField] Transform eyes;
        public override Transform LookPosition
        {
            get { return eyes; }
        }
        #endregion Hands/Items Interaction

        #region Animation Movement
        /// <summary>
        /// Root motion: the animator's per-frame deltas are applied straight to the transform,
        /// adding position and composing rotation.
        /// </summary>
        internal void OnAnimationMove(Animator animator)
        {
            transform.position += animator.deltaPosition;
            transform.rotation *= animator.deltaRotation;
        }
        #endregion
        #region Character Controls
        public CharacterAnimation animation; //Manages animations and postures.
        public CharacterControls controls; //Manages Movement.
        CharacterIK _IK;
        public CharacterIK IK
        {
            // Searched in children on first access and cached; the search repeats only while the
            // cache is null.
            get { if (_IK == null) _IK = GetComponentInChildren<CharacterIK>(); return _IK; }
        }
        public CharacterProfile profile = new CharacterProfile();
        /// <summary>
        /// Reads and writes go to CharacterAnimation, so this needs the animation reference that
        /// Start assigns.
        /// </summary>
        public bool Standing
        {
            set { animation.SetStanding(value); }
            get { return animation.IsStanding(); }
        }
        
        #endregion Character Controls

        Transform _feet;
        internal Transform feet
        {
            get
            {
                // The "Feet" child is created on first access and reused afterwards.
                if (_feet == null)
                {
                    var feetObj = new GameObject("Feet");
                    feetObj.transform.SetParent(transform);
                    _feet = feetObj.transform;
                }
                return _feet;
            }
        }

        internal void TryMove(float x, float y, Action after = null)
        {
            // When seated, the move waits for StandUp to finish; the after callback then runs
            // before Move.
            if (Standing)
                controls.Move(x, y);
            else
                StandUp(() =>
                {
                    if (after != null) after();
                    controls.Move(x, y);
                });
        }

        internal void TryMoveTo(Vector3 point, Action after = null)
        {
            // Standing: MoveTo runs first, then after. Not standing: after runs first, then
            // MoveTo, once the getup finishes.
            if (Standing)
            {
                controls.MoveTo(point);
                if (after != null) after();
            }
            else
                StandUp(() =>
                {
                    if (after != null) after();
                    controls.MoveTo(point);
                });
        }

        #region Positions/Exiting/Entering
        public OccupiedPosition<Character> occupiedPosition = null;

        public OccupiedPosition<Character> GetOccupiedPosition()
        {
            return occupiedPosition;
        }


        public void StandUp(System.Action onFinish = null)
        {
            // The occupied position is cleared at once, before the getup animation plays.
            occupiedPosition = null;
            Animate(Animations.Getup, exitEvent =>
            {
                // Only the fully-finished (or no-transition) exit sets Standing and calls
                // onFinish; other exit events are ignored.
                if (exitEvent == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                {
                    Standing = true;
                    if (onFinish != null) onFinish();
                }
            });
        }
        #endregion

        public CinemachineStateDrivenCamera CameraRig;

        public void OnValidate()
        {
            // Editor callback: re-finds the state-driven camera among the children whenever the
            // component is validated.
            CameraRig = GetComponentInChildren<CinemachineStateDrivenCamera>();
        }

        void Start()
        {
            animation = GetComponent<CharacterAnimation>();
            controls = GetComponent<CharacterControls>();

            // Hands are looked up by bone name only if they weren't already assigned.
            if (!leftHand) leftHand = gameObject.FindRecursive(LEFTHAND).transform;
            if (!rightHand) rightHand = gameObject.FindRecursive(RIGHTHAND).transform;
        }

        public void Animate(Animations clip, System.Action<CharacterAnimation.AnimationExitEvent> OnDonePlaying = null, bool reset = true)
        {
            animation.Play(clip, OnDonePlaying, reset);
        }

        internal void HoldLeft(GameObject item)
        {
            // The left hand also plays the Hold animation; HoldRight only parents the item.
            animation.Play(Animations.Hold);
            Hold(item, leftHand);
        }

        internal void HoldRight(GameObject item)
        {
            Hold(item, rightHand);
        }

        void Hold(GameObject target, Transform hand)
        {
            Item current = hand.GetComponentInChildren<Item>();
            // Any Item already in this hand's hierarchy is banished, so a hand holds one item at a
            // time.
            if (current) current.gameObject.Banish();

            target.transform.SetParent(hand.Find("palm"));
            target.transform.localScale = Vector3.one;
            target.transform.localPosition = Vector3.zero;
            // Scale, position and rotation are reset relative to the palm before AdjustHandOffset.
            // The item-specific offset is applied last so the reset can't overwrite it.
            target.transform.localEulerAngles = Vector3.zero;
            target.Item().AdjustHandOffset();
        }

        public bool IsHolding(string item)
        {
            // Checks the left hand first, then the right.
            return leftHand.Find(item, true) || rightHand.Find(item, true);
        }

        internal bool IsHoldingItem(bool left)
        {
            // The Unity object converts to bool: true when the chosen hand has any Item component
            // below it.
            return left ? leftHand.GetComponentInChildren<Item>() : rightHand.GetComponentInChildren<Item>();
        }
    }


    [System.Serializable]
    public class CharacterProfile
    {
        /// <summary>
        /// Serialized profile data carried on the character; nothing in Character reads it.
        /// </summary>
        public int age;
        public string skinColor;
    }
}
