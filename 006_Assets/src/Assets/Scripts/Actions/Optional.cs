/*
 * Used inside Arguments attributes to tag a trailing argument; Get returns the wrapped type.
 */
using System;

namespace Renlavex.Actions
{
    class Optional<T> : IOptional
    {
        public Type Get()
        {
            return typeof(T);
        }
    }
}
