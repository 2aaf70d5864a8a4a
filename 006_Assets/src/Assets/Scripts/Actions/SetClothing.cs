/*
 * Sets a character's outfit. The constructor resolves the character and, when a second argument is
 * given, checks the upper-cased outfit name with the character's Customization. OnStart converts
 * the stored name to the Outfits enum and applies it.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    /// <summary>
    /// Changes the clothing of a character
    /// </summary>
    /// <example>
    /// SetClothing(John)
    /// </example>
    public class SetClothing : Action
    {
        public string name;

        public override string Name
        {
            get { return "SetClothing"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Without a second argument the outfit stays NAKED.
        /// </summary>
        public string outfit = Outfits.NAKED.ToString();

        private Character character;

        [Arguments(typeof(Character), typeof(Optional<String>))]
        public SetClothing(params string[] args) : base(args)
        {
            character = Place.Find(args[0]).Character();
            if (args.Length > 1)
            {
                var customization = character.GetComponent<Customization>();
                if (!customization.OutfitExists(args[1].ToUpper()))
                {
                    throw new ActionArgumentException(this, ErrorMessages.outfitNotExisting, args[1]);
                }
                else
                    outfit = args[1].ToUpper();
            }
        }

        protected override void OnStart()
        {
            var customization = character.GetComponent<Customization>();
            // Enum.Parse is case-sensitive here, so the upper-cased stored name must match an
            // Outfits member exactly.
            customization.Set((Outfits)Enum.Parse(typeof(Outfits), outfit));
            Succeed();
        }
    }
}
