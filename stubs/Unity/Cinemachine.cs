// Stand-in for Cinemachine (virtual cameras and the brain). Each frame (after LateUpdate) a brain makes the
// enabled virtual camera with the highest priority live (on a tie the one enabled last); when the live camera
// changes it fires m_CameraActivatedEvent(new, old), then blends over m_DefaultBlend.m_Time seconds (ActiveBlend)
// or, with no blend time or no camera before, cuts (m_CameraCutEvent). The brain's camera takes the live camera's
// position and turns toward its LookAt target.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        string Name { get; }
        int Priority { get; set; }
        GameObject VirtualCameraGameObject { get; }
        Transform LookAt { get; set; }
        Transform Follow { get; set; }
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        public int m_Priority = 10;
        internal int enabledOrder;
        static int enables;

        public string Name => name;
        public int Priority { get => m_Priority; set => m_Priority = value; }
        public GameObject VirtualCameraGameObject => gameObject;
        public abstract Transform LookAt { get; set; }
        public abstract Transform Follow { get; set; }
        internal override void Switched() { base.Switched(); if (live) enabledOrder = ++enables; }

        internal Quaternion Aim(Vector3 from) =>
            LookAt != null && LookAt.position != from ? Quaternion.LookRotation(LookAt.position - from) : transform.rotation;
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        /// <summary>
        /// Follow is only stored and nothing moves the camera toward it; the brain uses this
        /// object's own position. In Cinemachine, the body stage can place the camera relative to
        /// Follow.
        /// </summary>
        public Transform m_LookAt, m_Follow;
        public override Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        public override Transform Follow { get => m_Follow; set => m_Follow = value; }
    }

    /// <summary>
    /// Acts as a plain virtual camera here, while Cinemachine's state-driven camera picks among
    /// child cameras by animator state.
    /// </summary>
    public class CinemachineStateDrivenCamera : CinemachineVirtualCameraBase
    {
        public Transform m_LookAt, m_Follow;
        public override Transform LookAt { get => m_LookAt; set => m_LookAt = value; }
        public override Transform Follow { get => m_Follow; set => m_Follow = value; }
    }

    public struct CinemachineBlendDefinition
    {
        public enum Style { Cut, EaseInOut, EaseIn, EaseOut, HardIn, HardOut, Linear }
        public Style m_Style;
        public float m_Time;
        public CinemachineBlendDefinition(Style style, float time) { m_Style = style; m_Time = time; }
    }

    public class CinemachineBlend
    {
        public ICinemachineCamera CamA { get; }
        public ICinemachineCamera CamB { get; }
        public float Duration { get; }
        public float TimeInBlend { get; internal set; }
        public float BlendWeight => Duration > 0 ? Mathf.Clamp01(TimeInBlend / Duration) : 1f;
        public CinemachineBlend(ICinemachineCamera a, ICinemachineCamera b, float duration) { CamA = a; CamB = b; Duration = duration; }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public class BrainEvent : UnityEvent<CinemachineBrain> { }
        public class VcamActivatedEvent : UnityEvent<ICinemachineCamera, ICinemachineCamera> { }

        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);
        public BrainEvent m_CameraCutEvent = new BrainEvent();
        public VcamActivatedEvent m_CameraActivatedEvent = new VcamActivatedEvent();

        CinemachineVirtualCameraBase active;
        public CinemachineBlend ActiveBlend { get; private set; }

        internal override void Switched() { base.Switched(); if (!live) { active = null; ActiveBlend = null; } }

        internal override void EngineLateUpdate()
        {
            CinemachineVirtualCameraBase next = Engine.behaviours.OfType<CinemachineVirtualCameraBase>().Where(c => c.live)
                .OrderByDescending(c => c.Priority).ThenByDescending(c => c.enabledOrder).FirstOrDefault();
            if (ActiveBlend != null && (ActiveBlend.TimeInBlend += Time.deltaTime) >= ActiveBlend.Duration) ActiveBlend = null;
            if (next != active)
            {
                CinemachineVirtualCameraBase previous = active;
                active = next;
                ActiveBlend = null;
                m_CameraActivatedEvent.Invoke(next, previous);
                if (previous != null && next != null && m_DefaultBlend.m_Style != CinemachineBlendDefinition.Style.Cut && m_DefaultBlend.m_Time > 0)
                    ActiveBlend = new CinemachineBlend(previous, next, m_DefaultBlend.m_Time);
                else m_CameraCutEvent.Invoke(this);
            }
            if (active == null) return;
            Vector3 to = active.transform.position;
            Quaternion aim = active.Aim(to);
            if (ActiveBlend?.CamA is CinemachineVirtualCameraBase from && from)
            {
                // The weight grows linearly for every style except Cut. Cinemachine shapes it by
                // the blend style's curve, which is EaseInOut by default.
                float w = ActiveBlend.BlendWeight;
                to = Vector3.Lerp(from.transform.position, to, w);
                aim = Quaternion.Slerp(from.Aim(from.transform.position), aim, w);
            }
            transform.position = to;
            transform.rotation = aim;
        }
    }
}
