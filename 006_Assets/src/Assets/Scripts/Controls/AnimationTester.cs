/*
 * Test driver: each left click restarts character1's animation and, deathTime seconds later,
 * character2's; timeScale is pushed to the global clock every frame.
 */
using UnityEngine;

namespace Renlavex.Controls
{
    public class AnimationTester : MonoBehaviour {
        public Animator character1;
        public string animationName1;
        public Animator character2;
        public string animationName2;
        public float timeScale = 1;
        public float deathTime = .5f;
        void Update() {
            Time.timeScale = timeScale;
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                if(character1) character1.Play(animationName1, -1, 0);
                    // Invoke runs on scaled time, so a timeScale of 0.5 doubles this delay.
                    if(character2) Invoke(nameof(Character2Play),deathTime);
            }
        }

        void Character2Play()
        {
            character2.Play(animationName2, -1, 0);
        }
    }
}
