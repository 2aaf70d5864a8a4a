/*
 * Declares a contract with one method, Get, that returns a System.Type.
 */
using System;

namespace Renlavex.Actions
{
    interface IOptional
    {
        Type Get();
    }
}
