/*
 * Exception whose message names the action that received too few arguments.
 */
using System;

namespace Renlavex.Actions
{
    public class NotEnoughArgumentException : Exception
    {
        public NotEnoughArgumentException(string action) : base (String.Format(
            "Not enough action arguments for {0}", action))
        {
        }
    }
}
