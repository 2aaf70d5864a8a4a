/*
 * Tints a character's skin from a numeric shade between 0 and 10, mapped onto a gradient through
 * four colour stops. The result is written to the Body_Skin materials of the character's Skin* and
 * Naked* renderers. OnStart also stores the raw argument text in the character's profile.
 */
using System;
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    public class SetSkinColor : Action
    {
        private string name;
        private Character character;
        private int skin;

        public override string Name
        {
            get { return "SetSkinColor"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }

        public static List<Color> colors = new List<Color>() { new Color(255f/255, 240f/255, 236f/255),
                                                       new Color(255f/255, 255f/255, 221f/255),
                                                       new Color(255f/255, 180f/255, 122f/255),
                                                       new Color(80f/255, 80f/255, 80f/255)};

        [Arguments(typeof(Character), typeof(Optional<string>))]
        public SetSkinColor(params string[] arguments) : base(arguments)
        {
            name = arguments[0];

            //Parse optional parameter
            if (arguments.Length > 1 )
            {
                // Text that is not an integer falls back to shade 0. Without the argument, skin
                // keeps its default of 0.
                if(!int.TryParse(arguments[1], out skin))
                {
                    skin = 0;
                }
            }
        }

        private void Set(Character character)
        {
            // Clamping keeps the Lerp fractions within 0 to 1. For example, 15 becomes 10 and -3
            // becomes 0.
            skin = Math.Min(Math.Max(skin, 0), 10);

            var color = Lerp();

            // Set bodyskin color
            GameObject skinObject = character.gameObject.FindRecursive("Skin*");
            // Only materials whose name contains Body_Skin change. Other materials on the same
            // renderer keep their colour.
            foreach (var material in skinObject.GetComponent<Renderer>().materials)
            {
                if (material.name.Contains("Body_Skin"))
                    material.color = color;
            }

            // Set naked skin color
            GameObject nakedObject = character.gameObject.FindRecursive("Naked*");
            foreach (var material in nakedObject.GetComponent<Renderer>().materials)
            {
                if (material.name.Contains("Body_Skin"))
                    material.color = color;
            }
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            character.profile.skinColor = Arguments[1];
            Set(character);
            Succeed();
        }

        private Color Lerp()
        {
            float firstStop = 2.6f;
            float secondStop = 6.3f;

            // The stops at 2.6 and 6.3 split 0 to 10 into three segments. For skin 4 the middle
            // segment applies, with t = (4 - 2.6) / 3.7 ≈ 0.38 between colors[1] and colors[2].
            // Skin 10 gives exactly colors[3].
            if (skin < firstStop)
                return Color.Lerp(colors[0], colors[1], skin / firstStop);
            else if (skin < secondStop)
                return Color.Lerp(colors[1], colors[2], (skin - firstStop) / (secondStop - firstStop));
            else
                return Color.Lerp(colors[2], colors[3], (skin - secondStop) / (10 - secondStop));
        }
    }
}
