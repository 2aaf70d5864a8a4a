/*
 * Sets a character's hair style. The constructor finds the character and, if a style name is
 * given, checks the upper-cased name with the character's Customization before storing it. OnStart
 * parses the name into HairStyles and applies it through Set.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    /// <summary>
    /// Changes the hair style of a character
    /// </summary>
    /// <example>
    /// SetHairStyle(John, Ponytail)
    /// </example>
    public class SetHairStyle : Action
    {
        public override string Name
        {
            get { return "SetHairStyle"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }

        /// <summary>
        /// BALD is applied when no style argument is given.
        /// </summary>
        private string hairStyleName = HairStyles.BALD.ToString();
        private Character character;
        private string characterName;

        [Arguments(typeof(Character), typeof(Optional<string>))]
        public SetHairStyle(params string[] args) :
            base(args)
        {
            characterName = args[0];
            // The lookup uses the argument list kept by the base class, so the character must
            // exist when the action is built. The style check below needs its Customization.
            character = Place.Find(Arguments[0]).Character();
            if (args.Length > 1)
            {
                var customization = character.GetComponent<Customization>();
                if (!customization.HairStyleExists(args[1].ToUpper()))
                {
                    throw new ActionArgumentException(this, ErrorMessages.hairstyleNotExisting, args[1]);
                }
                else
                    hairStyleName = args[1].ToUpper();
            }
        }

        protected override void OnStart()
        {
            Set(character, (HairStyles)Enum.Parse(typeof(HairStyles), hairStyleName));
            Succeed();
        }

        private void Set(Character character, HairStyles hairStyle)
        {
            var customization = character.GetComponent<Customization>();
            customization.Set(hairStyle);
        }
    }
}
