/*
 * Turns a standing character toward a target object over successive frames. OnStart finds both
 * objects and succeeds at once if the character is not standing. Each OnUpdate blends the rotation
 * toward the target and keeps only yaw. It plays a turn animation at most once. It succeeds when
 * the yaw stops changing, comes within one degree of the target, or the frame cap is reached. Each
 * of these exits resets both turn animations before succeeding.
 */
namespace Renlavex.Actions
{
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using UnityEngine;

    /// <summary>
    /// This subsequence makes the first argument face a certain position
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class FacePosition : Subaction
    {
        /// <summary>
        /// The character
        /// </summary>
        private Character character;

        /// <summary>
        /// The target
        /// </summary>
        private Transform target;
        /// <summary>
        /// Set when a turn animation starts, so that even a later change in turn direction does not
        /// trigger a second one.
        /// </summary>
        private bool animateOnce;
        /// <summary>
        /// Counts running updates. When it reaches maxUpdates (50), the turn is cut short and the
        /// action succeeds.
        /// </summary>
        private int stopCounter;
        private int maxUpdates = 50;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "FacePosition";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 2;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="FacePosition"/> class.
        /// </summary>
        /// <param name="args">The arguments.</param>
        [Arguments(typeof(Character), typeof(IPosition))]
        public FacePosition(params string[] args) : base(args)
        {

        }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            this.character = Place.Find(this.Arguments[0]).Character();
            this.target = Place.Find(this.Arguments[1]).transform;

            if (!this.character.Standing)
            {
                Succeed();
            }
        }

        /// <summary>
        /// Called on update of every frame
        /// </summary>
        protected override void OnUpdate()
        {
            if (Status == Status.Running && this.character && this.character.Standing)
            {
                stopCounter++;
                if (stopCounter >= maxUpdates)
                {
                    character.animation.Turn(true, false);
                    character.animation.Turn(false, false);
                    Succeed();
                    return;
                }
                    
                var lookAt = Quaternion.LookRotation(target.position - character.transform.position);
                var currentEuler = character.transform.eulerAngles.y;
                // At 60 fps deltaTime is about 0.0167, which gives a ratio of about 0.1, so each
                // frame closes roughly a tenth of the remaining angle. A frame longer than about
                // 0.167 s is clamped to 1 and snaps straight to the target.
                float interpolationRatio = 6f * Time.deltaTime;
                if (interpolationRatio > 1)
                    interpolationRatio = 1;

                character.transform.rotation = Quaternion.Lerp(character.transform.rotation, lookAt, interpolationRatio);
                // Zeroes the x and z components of the quaternion so that only rotation about the
                // vertical axis is kept.
                character.transform.rotation = new Quaternion(0, character.transform.rotation.y, 0, character.transform.rotation.w);

                // An unchanged yaw also ends the turn, so the action cannot hang when
                // interpolation makes no more progress.
                if (character.transform.eulerAngles.y == currentEuler || Mathf.Abs(lookAt.eulerAngles.y - character.transform.eulerAngles.y) < 1f)
                {
                    character.animation.Turn(true, false);
                    character.animation.Turn(false, false);
                    Succeed();
                }
                else
                {
                    // The first two frames and gaps of 3 degrees or less play no animation.
                    // Falling yaw calls Turn(true, true) and rising yaw calls Turn(false, true).
                    if (stopCounter > 2 && Mathf.Abs(lookAt.eulerAngles.y - character.transform.eulerAngles.y) > 3f)
                    {
                        if (character.transform.eulerAngles.y < currentEuler)
                        {
                            if (!animateOnce)
                            {
                                animateOnce = true;
                                character.animation.Turn(true, true);
                            }
                                    
                        }
                        else if (character.transform.eulerAngles.y > currentEuler)
                        {
                            if (!animateOnce)
                            {
                                animateOnce = true;
                                character.animation.Turn(false, true);
                            }
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Nothing to do here, because OnUpdate resets the turn animations before each Succeed
        /// call.
        /// </summary>
        protected override void OnSucceed()
        {
        }
    }
}
