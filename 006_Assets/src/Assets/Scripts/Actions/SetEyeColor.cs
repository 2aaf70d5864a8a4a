/*
 * Sets a character's eye colour from an optional colour name. The name is checked against the
 * nested EyeColors enum when the action is built, and the character itself is looked up only when
 * the action starts.
 */
using UnityEngine;
using Renlavex.Entities;
using System;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    /// <summary>
    /// Changes the eye colour of a character.
    /// BLACK используется по умолчанию
    /// Виды: RED, WHITE, BLACK, GREEN, BLUE, BROWN 
    /// </summary>
    /// <example>
    /// SetEyeColor(John, RED)
    /// </example>
    public class SetEyeColor : Action
    {
        public override string Name
        {
            get { return "SetEyeColor"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }

        private string eyeColor = EyeColors.BLACK.ToString();

        private Character character;

        [Arguments(typeof(Character), typeof(Optional<String>))]
        public SetEyeColor(params string[] args) : base(args)
        {
            if (args.Length > 1)
            {
                // Enum.IsDefined with a string is case-sensitive, hence the upper-casing. "green"
                // becomes "GREEN" and passes, while an unknown name throws with the given text as
                // detail.
                if (!Enum.IsDefined(typeof(EyeColors), args[1].ToUpper()))
                {
                    throw new ActionArgumentException(this, ErrorMessages.colorNotExisting, args[1]);
                }
                else
                    eyeColor = args[1].ToUpper();
            }
        }

        protected override void OnStart()
        {
            // The character is resolved from the stored arguments at start, so it must exist then
            // rather than when the action is built.
            character = Place.Find(Arguments[0]).Character();
            var customization = character.GetComponent<Customization>();
            var eye = (EyeColors)Enum.Parse(typeof(EyeColors), eyeColor);
            customization.SetColor(eye);
            Succeed();
        }

        public enum EyeColors
        {
            RED,
            WHITE,
            BLACK,
            GREEN,
            BLUE,
            BROWN
        }
    }
}
