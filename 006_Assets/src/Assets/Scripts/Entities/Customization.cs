/*
 * Drives a character's look: outfits, a hair style with its facial hair, hair color, eye color and
 * facial-expression blendshapes. Outfits and hair styles are switched by turning on the
 * GameObjects listed in the serialized outfit and hair groups. Set(Outfits) always ends by
 * re-applying the current hair style, so the covered-head rules for the new outfit take effect.
 * Expression changes run as a coroutine that fades the new blendshape up while fading the old one
 * down, then snaps both to their final weights. The string overloads and the Exists checks match
 * enum names exactly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Renlavex.Actions;

namespace Renlavex.Entities
{
    [System.Serializable]
    public class Customization : MonoBehaviour
    {
        [SerializeField] private GameObject activeHairObject;
        [Header("Active Groups")]
        [SerializeField] private HairStyles activeHairStyle = HairStyles.BALD;
        [SerializeField] private List<GameObject> activeFacialHair = new List<GameObject>();
        [SerializeField] private Outfits activeOutfit = Outfits.NAKED;
        [SerializeField] private SetHairColor.HairColors activeColor = SetHairColor.HairColors.BLACK;
        [SerializeField] private Expressions activeEx = Expressions.NEUTRAL;
        [Space(10f)]
        [Header("Mappings")]
        [SerializeField] private EyeColor eyeColor;
        [SerializeField] private List<HairGroup> hairStyles = new List<HairGroup>();
        [SerializeField] private List<OutfitGroup> outfits = new List<OutfitGroup>();
        [SerializeField] private List<GameObject> blendshapeObjects = new List<GameObject>();

        /// <summary>
        /// The numeric value of each member is also used as a blendshape index on every renderer in
        /// blendshapeObjects, so reordering members changes which shapes are driven.
        /// </summary>
        public enum Expressions
        {
            ANGRY, DISGUSTED, SCARED, HAPPY, SAD, ASLEEP, SURPRISED, NEUTRAL
        }

        private void OnValidate()
        {
            eyeColor = GetComponent<EyeColor>();
        }

        /// <summary>
        /// Any fade already running is stopped before a new one starts, so only one coroutine ever
        /// writes the weights.
        /// </summary>
        internal void Set(string expression)
        {
            if (expression == activeEx.ToString()) return;
            StopAllCoroutines();
            StartCoroutine(UpdateBlendshapes(expression));
        }

        /// <summary>
        /// With max 100 and a step of 5, the loop runs 20 passes: value rises 0, 5 … 95 while
        /// oldValue falls 100, 95 … 5. After the 20th pass value is 100 and oldValue is 0, so the
        /// loop exits and FullReset writes the final 100 and 0.
        /// </summary>
        IEnumerator UpdateBlendshapes(string expression)
        {
            int max = 100;
            float value = 0;
            float oldValue = max;
            int sad = (int)Expressions.SAD;
            int index = (int)activeEx;
            // Enum.Parse throws for a name that is not an Expressions member.
            int newIndex = (int)System.Enum.Parse(typeof(Expressions), expression);
            while (value < max || oldValue > 0)
            {
                foreach (GameObject obj in blendshapeObjects)
                {
                    SkinnedMeshRenderer renderer = obj.GetComponent<SkinnedMeshRenderer>();
                    if (expression != Expressions.NEUTRAL.ToString())
                    {
                        renderer.SetBlendShapeWeight(newIndex, value);
                        // SCARED also drives the SAD shape at half strength, reaching 50 when the
                        // fade ends.
                        if (expression == Expressions.SCARED.ToString()) renderer.SetBlendShapeWeight(sad, value / 2);
                    }
                    if (newIndex == (int)Expressions.ASLEEP)
                    {
                        renderer.SetBlendShapeWeight((int)Expressions.ASLEEP, 100);
                    }
                    if (activeEx != Expressions.NEUTRAL) renderer.SetBlendShapeWeight(index, oldValue);
                    // Leaving SCARED takes the extra SAD weight down by 5 each pass, unless the
                    // new expression is SAD itself.
                    if(activeEx == Expressions.SCARED && expression != Expressions.SAD.ToString()) renderer.SetBlendShapeWeight(sad, Mathf.Max(0f, renderer.GetBlendShapeWeight(sad) - 5));
                }
                // Realtime wait, so the fade still advances when Time.timeScale is 0.
                yield return new WaitForSecondsRealtime(0.001f);
                value += 5;
                if (value > max) value = max;
                oldValue -= 5;
                if (oldValue < 0) oldValue = 0;
            }
            FullReset(newIndex, expression);
            // activeEx changes only after the fade completes. If Set interrupts a fade, the next
            // fade starts from the last completed expression.
            activeEx = (Expressions)System.Enum.Parse(typeof(Expressions), expression);
        }

        /// <summary>
        /// Writes the end state of a fade: the target shape at 100, SAD at 50 for SCARED, and the
        /// previous expression's shape at 0. Called before activeEx is updated, so index still
        /// refers to the old expression.
        /// </summary>
        private void FullReset(int expIndex, string expression)
        {
            int index = (int)activeEx;
            int sad = (int)Expressions.SAD;
            foreach (GameObject obj in blendshapeObjects)
            {
                SkinnedMeshRenderer renderer = obj.GetComponent<SkinnedMeshRenderer>();
                if (expression != Expressions.NEUTRAL.ToString())
                {
                    renderer.SetBlendShapeWeight(expIndex, 100);
                    if (expression == Expressions.SCARED.ToString()) renderer.SetBlendShapeWeight(sad, 50);
                }
                if (activeEx != Expressions.NEUTRAL) renderer.SetBlendShapeWeight(index, 0);
                if (activeEx == Expressions.SCARED && expression != Expressions.SAD.ToString()) renderer.SetBlendShapeWeight(sad, 0);
                if (expIndex == (int)Expressions.ASLEEP)
                {
                    renderer.SetBlendShapeWeight((int)Expressions.ASLEEP,100);
                }
            }
        }

        public void closeEyes()
        {
            foreach (GameObject obj in blendshapeObjects)
            {
                SkinnedMeshRenderer renderer = obj.GetComponent<SkinnedMeshRenderer>();
                renderer.SetBlendShapeWeight((int)Expressions.ASLEEP, 100);
            }
        }

        internal bool OutfitExists(string outfit)
        {
            // Compares against the enum name with case-sensitive string equality.
            return outfits.Any(z => z.outfit.ToString().Equals(outfit));
        }

        internal bool HairStyleExists(string hairStyle)
        {
            return hairStyles.Any(z => z.style.ToString().Equals(hairStyle));
        }

        /// <summary>
        /// First throws if no OutfitGroup maps this outfit. The previous outfit's objects are
        /// hidden first, and the hair style is then re-applied against the new outfit.
        /// </summary>
        public void Set(Outfits outfit)
        {
            Hide(activeOutfit);
            foreach (GameObject gameObject in outfits.First(z => z.outfit.Equals(outfit)).gameObjects)
            {
                gameObject.SetActive(true);
            }
            activeOutfit = outfit;
            Set(activeHairStyle);
        }

        /// <summary>
        /// Works out how the new style interacts with the worn outfit. First throws if the style
        /// has no HairGroup.
        /// </summary>
        public void Set(HairStyles hairStyle)
        {
            HairGroup style = hairStyles.First(z => z.style.Equals(hairStyle));
            List<string> priestCover = new List<string>();
            priestCover.Add("priest");
            priestCover.Add("warlock");
            List<string> noCoverHead = new List<string>();
            noCoverHead.Add("bandit");
            noCoverHead.Add("heavyarmour");
            // For outfits whose names lowercase to "bandit" or "heavyarmour", all hair and facial
            // hair is hidden. Only the style is recorded, so a later outfit change restores it.
            if (noCoverHead.Contains(activeOutfit.ToString().ToLower()))
            {
                Hide(activeHairStyle);
                HideFacialHair();
                activeHairStyle = hairStyle;
            }
            else
            {
                // Current hair is hidden only when the new style brings its own hair object or is
                // BALD. SHAVED never hides it, so switching to SHAVED keeps the hair and removes
                // only the facial hair.
                if (!style.style.Equals(HairStyles.SHAVED) && (style.hair || style.style.Equals(HairStyles.BALD))) Hide(activeHairStyle);
                // Facial hair is cleared when the new style has some or is SHAVED. BALD never
                // clears it.
                if (!style.style.Equals(HairStyles.BALD) && (style.hasFacialHair || style.style.Equals(HairStyles.SHAVED)))
                {
                    HideFacialHair();
                }
                // Under a "priest" or "warlock" outfit the hair object is not shown, but facial
                // hair still is.
                if (style.hair && !priestCover.Contains(activeOutfit.ToString().ToLower()))
                {
                    activeHairObject = style.hair;
                    HideFacialHair();
                    style.hair.SetActive(true);
                }
                foreach (GameObject hairPiece in style.facialHair)
                {
                    activeFacialHair.Add(hairPiece);
                    hairPiece.SetActive(true);
                }
                // Newly shown pieces get the current color, because SetColor recolors everything
                // active.
                SetColor(SetHairColor.GetColor(activeColor), activeColor);
                activeHairStyle = hairStyle;
            }
        }

        /// <summary>
        /// Hides whatever hair object is active. The argument is not read.
        /// </summary>
        private void Hide(HairStyles hairStyle)
        {
            if (activeHairObject) activeHairObject.SetActive(false);
        }

        private void Hide(Outfits outfit)
        {
            OutfitGroup outfitGroup = outfits.FirstOrDefault(z => z.outfit.Equals(outfit));
            if (outfitGroup != null)
            {
                foreach(GameObject gameObject in outfitGroup.gameObjects)
                {
                    gameObject.SetActive(false);
                }
            }
            
        }

        /// <summary>
        /// Clears the list after hiding, so activeFacialHair only ever tracks pieces shown since
        /// the last clear.
        /// </summary>
        public void HideFacialHair()
        {
            foreach (GameObject hairObject in activeFacialHair)
            {
                hairObject.SetActive(false);
            }
            activeFacialHair.Clear();
        }

        /// <summary>
        /// Recolors the active facial hair and the active hair object.
        /// </summary>
        public void SetColor(Color color, SetHairColor.HairColors colorName)
        {
            activeColor = colorName;
            List<GameObject> gameObjects = new List<GameObject>(activeFacialHair);
            if (activeHairObject) gameObjects.Add(activeHairObject);
            foreach(GameObject gameObject in gameObjects)
            {
                Renderer renderer = gameObject.GetComponent<Renderer>();
                // Each renderer gets a fresh copy of its first material with the new color. The
                // old instance is destroyed before the copy is assigned, so repeated recolors do
                // not pile up material instances.
                Material newMaterial = new Material(renderer.materials[0]);
                newMaterial.color = color;
                Destroy(renderer.material);
                renderer.material = newMaterial;
            }
        }

        public void SetColor(SetEyeColor.EyeColors colorName)
        {
            eyeColor.Set(colorName);
        }

        [System.Serializable]
        public class HairGroup
        {
            public string name;
            public HairStyles style;
            public GameObject hair;
            public List<GameObject> facialHair = new List<GameObject>();

            /// <summary>
            /// At construction, style still holds its default value, so name takes that value's
            /// text.
            /// </summary>
            public HairGroup()
            {
                name = style.ToString();
            }

            public bool hasFacialHair { 
                get
                {
                    return facialHair.Count > 0;
                } 
            }
        }

        [System.Serializable]
        public class OutfitGroup
        {
            public string name;
            public Outfits outfit;
            public List<GameObject> gameObjects;
        }
    }
}
