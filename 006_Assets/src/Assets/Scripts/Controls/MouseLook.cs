/*
 * Rotates its transform from mouse deltas passed to Set: yaw, pitch or both, as axes selects. This
 * happens only while enabled and the camera is in Follow mode. Angles accumulate in rotationX and
 * rotationY, are limited by ClampAngle, and are applied on top of originalRotation.
 * originalRotation is captured at Start and by ResetX each time the component is enabled. For the
 * camera target, Update locks the cursor while Input is enabled and unlocks it otherwise;
 * disabling the component unlocks it.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Controls
{
    public class MouseLook : MonoBehaviour
    {
        public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
        public RotationAxes axes = RotationAxes.MouseXAndY;

        public float sensitivityX = 8F;
        public float sensitivityY = 8F;

        public float minimumX = -360F;
        public float maximumX = 360F;

        public float minimumY = -60F;
        public float maximumY = 60F;

        /// <summary>
        /// Accumulated degrees since originalRotation was taken, kept inside the min/max limits.
        /// </summary>
        private float rotationX = 0F;
        private float rotationY = 0F;

        private Quaternion originalRotation;

        public void Set(float x, float y)
        {
            if (enabled && CameraControl.Mode == CameraControl.CameraMode.Follow)
            {
                if (axes == RotationAxes.MouseXAndY)
                {
                    rotationX += x * sensitivityX;
                    rotationY += y * sensitivityY;

                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);

                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    // Rotating about -right means a positive mouse Y delta tilts the view up. The
                    // single-axis branch below gets the same effect by negating the angle.
                    Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

                    transform.localRotation = originalRotation * xQuaternion * yQuaternion;
                }
                else if (axes == RotationAxes.MouseX)
                {
                    rotationX += x * sensitivityX;

                    rotationX = ClampAngle(rotationX, minimumX, maximumX);

                    Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    transform.localRotation = originalRotation * xQuaternion;
                }
                else
                {
                    rotationY += y * sensitivityY;

                    rotationY = ClampAngle(rotationY, minimumY, maximumY);

                    Quaternion yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                    transform.localRotation = originalRotation * yQuaternion;
                }
            }
        }

        private void Start()
        {
            originalRotation = transform.localRotation;
        }

        private void OnEnable()
        {
            // Re-enabling rebases yaw on the current rotation, so yaw gathered before the disable
            // is not applied twice; rotationY is kept.
            ResetX();
        }

        private void Update()
        {
            if (CameraControl.Target == gameObject.Entity())
                if (Input.isEnabled)
                {
                    // The lock state is changed only when it differs, so other code can still set
                    // other lock modes.
                    if (Cursor.lockState == CursorLockMode.None) Cursor.lockState = CursorLockMode.Locked;
                }
                else
                    if (Cursor.lockState == CursorLockMode.Locked) Cursor.lockState = CursorLockMode.None;
        }

        private void OnDisable()
        {
            Cursor.lockState = CursorLockMode.None;
        }

        public void ResetX()
        {
            if (axes == RotationAxes.MouseX || axes == RotationAxes.MouseXAndY)
                originalRotation = transform.localRotation;
            rotationX = 0.0f;
        }

        public static float ClampAngle(float angle, float min, float max)
        {
            // The angle is wrapped once by 360 and then clamped. For example, 370 with limits of
            // -360 to 360 becomes 10, and 70 with pitch limits of -60 to 60 becomes 60.
            if (angle < -360F)
                angle += 360F;
            if (angle > 360F)
                angle -= 360F;
            return Mathf.Clamp(angle, min, max);
        }
    }
}
