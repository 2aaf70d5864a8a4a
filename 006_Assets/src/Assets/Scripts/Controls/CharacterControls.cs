/*
 * Moves a character with a NavMeshAgent and switches between the agent and a NavMeshObstacle. A
 * resting character blocks others, while a walking one navigates. MoveTo, and camera-relative axis
 * input through Move, enable the agent, log a start when a new walk begins and set the
 * destination. FixedUpdate counts still steps and, once past stopCounterDuration, logs the stop
 * and swaps back to the obstacle. Walk messages go to Messenger.Upload and, for the camera target
 * only, to ActionManager.WriteLine. The mouseLook setter allows mouse look only in Follow camera
 * mode while the character is standing.
 */
using System;
using Renlavex.Actions;
using Renlavex.Api;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;
using UnityEngine.AI;

namespace Renlavex.Controls
{
    public class CharacterControls : MonoBehaviour
    {
        [SerializeField] public readonly float alignTime = 0.75f;

        private GameObject cameraRig;
        private bool isMoving;

        private Vector2 previousMovement = Vector2.zero;
        /// <summary>
        /// Counts down in FixedUpdate while the agent looks stopped and must pass below zero. With
        /// a duration of 2, the stop is confirmed on the third still step counted since the walk
        /// started.
        /// </summary>
        private int stopCounter = stopCounterDuration;
        private const int stopCounterDuration = 2;
        /// <summary>
        /// Last position logged by RecordPosition; a new line is written only when the position
        /// differs from it.
        /// </summary>
        private Vector3 lastPosition = Vector3.zero;

        public Transform destination;
        internal MouseLook mouseLookX;
        internal MouseLook mouseLookY;

        public GameObject targetBall;
        public System.Action onKeyboardInterrupted;
        public System.Action<bool> OnAligningComplete;
        /// <summary>
        /// The serialized field can be set in the inspector; otherwise the first matching component
        /// in the children is found on first use.
        /// </summary>
        public NavMeshObstacle navMeshObstacle { get { if (_navMeshObstacle == null) { _navMeshObstacle = GetComponentInChildren<NavMeshObstacle>(); } return _navMeshObstacle; } }
        [SerializeField] NavMeshObstacle _navMeshObstacle;
        public NavMeshAgent navMeshAgent { get { if (_navMeshAgent == null) { _navMeshAgent = GetComponentInChildren<NavMeshAgent>(); } return _navMeshAgent; } }
        [SerializeField] NavMeshAgent _navMeshAgent;

        [SerializeField] Character _character;
        private Character character { get { if (_character == null) { _character = GetComponent<Character>(); } return _character; } }
        internal bool mouseLook { set { if (value && CameraControl.Mode == CameraControl.CameraMode.Follow && character.Standing) { if (mouseLookY) mouseLookX.enabled = true; if (mouseLookY) mouseLookY.enabled = true; } else { if (mouseLookX) mouseLookX.enabled = false; if (mouseLookY) mouseLookY.enabled = false; } } }

        // Use this for initialization
        protected void Start()
        {
            // Lets find the target ball if not assigned
            if (!targetBall) targetBall = GameObject.Find("TargetBall");
            if (!cameraRig) cameraRig = GetComponent<Character>().CameraRig.gameObject;

            // Assigning MouseLook components
            if (!mouseLookX)
                mouseLookX = GetComponentsInChildren<MouseLook>()[1];
            if (!mouseLookY)
                mouseLookY = GetComponentsInChildren<MouseLook>()[0];
        }

        internal Vector3 GetVelocity()
        {
            // Returns zero when no agent component exists, so callers such as the animation feed
            // read no movement.
            return navMeshAgent?.velocity ?? Vector3.zero;
        }
        public float GetSpeed()
        {
            return navMeshAgent?.speed ?? 0.0f;
        }

        private void FixedUpdate()
        {
            // Zeroing the quaternion's x and z components leaves a rotation about the vertical
            // axis only, which keeps the character upright.
            transform.rotation = new Quaternion(0, transform.rotation.y, 0, transform.rotation.w);
            if (navMeshAgent)
            {
                // An enabled agent that is off the NavMesh cannot path, so the walk is dropped and
                // the agent turned off.
                if (navMeshAgent.enabled && !navMeshAgent.isOnNavMesh)
                {
                    isMoving = false;
                    DisableNavMesh();
                }
                else
                    if (isMoving)
                {
                    if (AgentNotMoving)
                    {
                        stopCounter--;
                        if (stopCounter < 0)
                        {
                            stopCounter = stopCounterDuration;
                            // After the stop is confirmed, the counter is reset for the next walk
                            // and the agent is replaced by the obstacle, so others route around
                            // this character.
                            StopWalking();
                            isMoving = false;
                            EnableNavMeshObstacle();
                        }
                    }
                }
            }
        }

        internal void RecordPosition()
        {
            if ((transform.position - lastPosition).magnitude > 0.0f)
            {
                lastPosition = transform.position;
                if (gameObject.Character() == CameraControl.Target)
                    ActionManager.WriteLine("input arrived " + name + " at " + transform.position, false);
            }
        }

        /// <summary>
        /// The agent counts as stopped when it is on the mesh and has either no distance left or a
        /// speed under 0.05.
        /// </summary>
        private bool AgentNotMoving { get { return navMeshAgent.isOnNavMesh && (navMeshAgent.remainingDistance <= 0.0f || navMeshAgent.velocity.magnitude < 0.05f); } }

        public void MoveTo(Vector3 target)
        {
            EnableNavMesh();
            // A walk that already came to rest counts as finished, so this call logs a fresh
            // start.
            if (isMoving && AgentNotMoving)
                isMoving = false;
            if (!isMoving)
                StartWalking();
            isMoving = true;
            if (name == "Player" && targetBall) targetBall.transform.position = target;
            navMeshAgent.SetDestination(target);
        }

        public void Move(float x, float y)
        {
            // Axis input is scaled by 2.5, so (1, 0) becomes (2.5, 0, 0). Zero input returns
            // before the agent is touched.
            Vector3 destinationPosition = new Vector3(x * 2.5f, 0, y * 2.5f);
            if (destinationPosition.sqrMagnitude == 0)
                return;
            EnableNavMesh();
            if (isMoving && AgentNotMoving)
                isMoving = false;
            if (!isMoving)
            {
                StartWalking();
                isMoving = true;
            }
            // Rotating by the camera and dropping y makes the step relative to the view on the
            // ground. After the 1.5 scale, anything longer than 1 is cut to unit length. For
            // example, (1, 0) under an unrotated camera gives 2.5, then 3.75, then 1 unit ahead.
            destinationPosition = CameraControl.MainCamera.transform.rotation * destinationPosition;
            destinationPosition.y = 0;

            destinationPosition *= 1.5f;
            if (destinationPosition.sqrMagnitude > 1)
                destinationPosition.Normalize();

            Vector3 target = transform.position + destinationPosition;

            if (targetBall) targetBall.transform.position = target;
            navMeshAgent.SetDestination(target);
        }

        public void EnableNavMeshObstacle()
        {
            // The agent is turned off before the obstacle is turned on, and the reverse below, so
            // the two are never enabled together.
            if (navMeshAgent) navMeshAgent.enabled = false;
            navMeshObstacle.enabled = true;
        }

        public void DisableNavMeshObstacle()
        {
            navMeshObstacle.enabled = false;
            if (navMeshAgent) navMeshAgent.enabled = true;
        }

        private void EnableNavMesh()
        {
            // Returns at once when there is no agent or it is already on, leaving the obstacle's
            // state alone in both cases.
            if (!navMeshAgent || navMeshAgent.enabled) return;
            navMeshObstacle.enabled = false;
            navMeshAgent.enabled = true;
        }

        private void DisableNavMesh()
        {
            if (!navMeshAgent || !navMeshAgent.enabled) return;
            navMeshAgent.enabled = false;
        }

        private void StartWalking()
        {
            // Each new walk restarts the stop countdown.
            stopCounter = stopCounterDuration;
            string msg = "input started walking " + name + " at " + transform.position;
            Messenger.Upload(msg);
            if (gameObject.Character() == CameraControl.Target)
                ActionManager.WriteLine(msg, false);
        }

        private void StopWalking()
        {
            string msg = "input stopped walking " + name + " at " + transform.position;
            Messenger.Upload(msg);
            if (gameObject.Character() == CameraControl.Target)
                ActionManager.WriteLine(msg, false);
        }

        internal void ResetNavMesh()
        {
            // Turning the agent off and on again restarts it on its NavMesh.
            navMeshAgent.enabled = false;
            navMeshAgent.enabled = true;
        }
    }
}
