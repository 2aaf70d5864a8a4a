/*
 * Sets a character's hair colour. The optional name is checked against HairColors when the action
 * is built. OnStart passes both the enum value and its RGB colour to the character's
 * Customization.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using System.Collections.Generic;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    /// <summary>
    /// Changes the hair colour of a character
    /// Виды: RED, BLONDE, BLACK, BROWN, GRAY
    /// </summary>
    /// <example>
    /// SetHairColor(John, BROWN)
    /// </example>
    public class SetHairColor : Action
    {
        public override string Name
        {
            get { return "SetHairColor"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Used when no colour argument is given.
        /// </summary>
        private string hairColor = HairColors.BLACK.ToString();

        /// <summary>
        /// Indexed by HairColors ordinal, so its order must follow the enum: RED, BLONDE, BLACK,
        /// BROWN, GRAY. A new enum member needs an entry at the same position, or GetColor goes out
        /// of range.
        /// </summary>
        internal static List<Color> colors = new List<Color>() {   
                                                    new Color(200f/255, 60f/255, 60f/255),
                                                    new Color(255f/255, 190f/255, 60f/255),
                                                    Color.black, 
                                                    new Color(95f/255, 50f/255, 0),
                                                    Color.gray
                                                };

        private Character character;

        [Arguments(typeof(Character), typeof(Optional<string>))]
        public SetHairColor(params string[] args) : base(args)
        {
            if (args.Length > 1)
            {
                if (!Enum.IsDefined(typeof(HairColors), args[1].ToUpper()))
                {
                    throw new ActionArgumentException(this, ErrorMessages.colorNotExisting, args[1]);
                }
                else
                    hairColor = args[1].ToUpper();
            }
        }

        protected override void OnStart()
        {
            // The character is looked up only when the action starts.
            character = Place.Find(Arguments[0]).Character();
            var customization = character.GetComponent<Customization>();
            var hair = (HairColors)Enum.Parse(typeof(HairColors), hairColor);
            customization.SetColor(GetColor(hair), hair);
            Succeed();
        }

        /// <summary>
        /// Casts the enum to its ordinal to index colors. For example, BROWN is 3 and yields
        /// (95/255, 50/255, 0).
        /// </summary>
        internal static Color GetColor(HairColors hairColor)
        {
            return colors[(int)hairColor];
        }

        public enum HairColors
        {
            RED,
            BLONDE,
            BLACK,
            BROWN,
            GRAY
        }
    }
}
