/*
 * Holds the user-facing error texts for actions. Action constructors pass them to
 * ActionArgumentException, and run-time checks use them as failure text. Most are fixed strings,
 * and a few helpers build messages around a supplied name.
 */
namespace Renlavex.Actions
{
    public static class ErrorMessages
    {
        /// <summary>
        /// Builds a not-found message for an argument type name. The name "IPosition", compared
        /// case-insensitively, is replaced by a readable phrase, so ArgumentNull("IPosition") gives
        /// "Specified Place, position, or entity does not exist". ArgumentNull("Character") gives
        /// "Specified Character does not exist". A null name throws on ToLower.
        /// </summary>
        internal static string ArgumentNull(string name)
        {
            if (name.ToLower().Equals("iposition"))
                name = "Place, position, or entity";

            return string.Format("Specified {0} does not exist", name);
        }

        /// <summary>
        /// The first four texts report an argument of the wrong entity kind. The constants mix
        /// public and internal access, so only the public ones are visible outside this assembly.
        /// </summary>
        public const string targetNotEntity = "Specified argument must be an entity";
        public const string targetNotCharacter = "Specified argument must be a character";
        public const string targetNotFurniture = "Specified argument must be of type furniture";
        public const string targetNotItem = "Specified argument must be an item";
        internal const string targetNotDoor = "Specified target must be an exit";
        internal const string doorNotExisting = "Specified exit does not exist";
        public const string effectNotExisting = "Specified effect does not exist";
        public const string effectNotEnabled = "Specified effect is not enabled on the target";
        internal const string expressionNotExisting = "Specified expression does not exist";
        internal const string itemNotExisting = "Specified item does not exist";
        internal const string characterNotExisting = "Specified character does not exist";
        internal const string outfitNotExisting = "Specified outfit does not exist";
        internal const string itemTypeNotExisting = "Specified item type does not exist";
        internal const string placeTypeNotExisting = "Specified place type does not exist";
        internal const string colorNotExisting = "Specified color does not exist";
        internal const string hairstyleNotExisting = "Specified hairstyle does not exist";
        internal const string cameraModeNotExisting = "Specified camera mode does not exist";
        internal const string furnitureNotExisting = "Specified furniture does not exist";
        /// <summary>
        /// The texts below include run-time conditions such as locks, blocked paths, interruptions
        /// and occupied targets, alongside further argument checks.
        /// </summary>
        internal const string characterLocked = "Character is being used by another action";
        internal const string pathBlocked = "The path to the target is blocked";
        internal const string keyboardInterrupt = "Action was interrupted by keyboard input";
        internal const string placeChanged = "Specified target is no longer in the place";
        internal const string stringIsNull = "Specified string must not be null";
        internal const string argumentIsSelf = "Target must not be the same entity";
        internal const string targetNotInPlace = "Target must be in the same place as the character";
        /// <summary>
        /// CreateCharacter, CreateItem and CreatePlace use this text when Place.Find already finds
        /// the requested name.
        /// </summary>
        internal const string entityAlreadyExists = "An entity with the same name already exists";
        internal const string itemNotOnSurface = "Item must be already placed on a surface";
        internal const string chairOccupied = "The chair is already occupied by another entity";
        internal const string surfaceOccupied = "The surface is already occupied by another entity";
        internal const string positionNotValid = "The specified target is not a valid position";
        internal const string alreadyInList = "The specified argument already exists in the list";
        internal const string soundNotExisting = "The specified sound effect does not exist";
        internal const string targetNotExisting = "The specified target does not exist";
        internal const string characterNotInPlace = "The camera focus must be within a place when camera mode is set to Track.";
        /// <summary>
        /// The two literals are joined at compile time, so this is still a single constant.
        /// </summary>
        internal const string animationTimeOut = "Action timed out! Possible reasons maybe that the character is sitting, sleeping, or kneeling"
             + " that prevent them from performing other actions";
        internal const string requiresRealValue = "Action requires a real number";
        internal const string iconAlreadyEnabled = "An icon with the same name has already been enabled for this object";
        internal const string versionCheckFailed = "The current version of the Renlavex is not compatible with your code";
        internal const string bodyTypeNotExisting = "The specified body type does not exist";
        internal const string failedToDisable = "Failed to disable the specified icon for this object";

        /// <summary>
        /// Example: soundNotPlaying("Rain") returns "Failed to stop Rain. The specified sound is
        /// not playing."
        /// </summary>
        internal static string soundNotPlaying(string sound)
        {
            return string.Format("Failed to stop {0}. The specified sound is not playing.", sound);
        }

        /// <summary>
        /// Appends the raw action text after a fixed prefix. A null argument yields just the
        /// prefix.
        /// </summary>
        internal static string FailedToParse(string actionString)
        {
            return "Failed to parse action: " + actionString;
        }

        /// <summary>
        /// Unlike the constants above, these two are static fields, so they are read at run time
        /// and can be reassigned.
        /// </summary>
        internal static string furnitureAnimationFailed = "The furniture failed to open or close for an unkown reason";
        internal static string RequiresFloats = "This action requires arguments of type float";
    }
}
