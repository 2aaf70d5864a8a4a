/*
 * Exception that carries only a message.
 */
using System;

namespace Renlavex.Actions
{
    class StatusException : Exception
    {
        public StatusException(string msg) : base(msg) { }
    }
}
