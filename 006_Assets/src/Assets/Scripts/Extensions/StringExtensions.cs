using System.Text.RegularExpressions;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Extensions for the string type.
    /// </summary>
    public static class StringExtensions
    {
        private const string NamingConvention = "Position";

        /// <summary>
        /// Adds "Position" to the suffix of the value / name.
        /// </summary>
        /// <param name="value">The string reference.</param>
        /// <returns>The string with the "Position" suffix.</returns>
        public static string ToPosition(this string value)
        {
            return value + NamingConvention;
        }
        
        /// <summary>
        /// Removes quotes and back slashes from a string.
        /// </summary>
        /// <param name="target">The string to unescape.</param>
        /// <returns>The string without quotes.</returns>
        public static string Unescape(this string target)
        {
            // Unescaping happens first, so an escaped quote becomes a real quote and is then
            // stripped. An invalid escape, such as a trailing backslash, makes Regex.Unescape
            // throw.
            target = Regex.Unescape(target);
            // Removes at most one quote from each end: "\"\"a\"\"" becomes "\"a\"".
            if (target.Length > 0 && target[0] == '"') target = target.Substring(1);
            if (target.Length > 0 && target[target.Length - 1] == '"') target = target.Substring(0, target.Length - 1);
            return target;
        }

        /// <summary>
        /// Removes "Position" from the suffix of the value / name.
        /// </summary>
        /// <param name="value">The string reference.</param>
        /// <returns>The string without the "Position" suffix.</returns>
        public static string ToAssociatedObject(this string value)
        {
            // Case-sensitive, and removes the suffix once only: "PositionPosition" becomes
            // "Position". A value without the suffix comes back unchanged.
            return value.EndsWith(NamingConvention) ? value.Substring(0, value.Length - NamingConvention.Length) : value;
        }

        /// <summary>
        /// Adds "Hair" to the suffix of the value / name.
        /// </summary>
        /// <param name="value">The string reference.</param>
        /// <returns>The string with the "Hair" suffix.</returns>
        public static string ToHair(this string value)
        {
            return $"{value}Hair";
        }
    }
}
