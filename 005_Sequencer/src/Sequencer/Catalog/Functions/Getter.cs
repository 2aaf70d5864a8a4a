/*
 * Calls a stored action or function with arguments taken from a grounded argument list and returns
 * its output as a list of strings. The function is held as dynamic so one class can invoke
 * actions, string-returning and list-returning functions alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    /// <summary>
    /// Wraps a task function and calls it with its resolved arguments
    /// </summary>
    internal class Getter<TFunction> : IGetter where TFunction : class
    {
        private dynamic function;
        private List<Argument> args;

        internal Getter(TFunction function, List<Argument> args = null)
        {
            this.function = function;
            this.args = args;
        }

        public List<string> Get(List<string> list, Database database)
        {
            if (function is Action<List<string>, Database>)
            {
                function(Arguments(list).ToList(), database);
                // Actions produce no output, so null is returned.
                return null;
            }

            try
            {
                var result = function(Arguments(list).ToList(), database);
                if (result is string)
                {
                    var results = new List<string>();
                    // A single string result is wrapped so callers always receive a list.
                    results.Add(result);
                    return results;
                }
                return result;
            }
            catch (ArgumentOutOfRangeException e)
            {
                // Positions beyond the supplied list surface here; the rethrow adds the method
                // signature to the message.
                throw new Exception("It is possible that you have not specified enough arguments for this function: " + function.Method.ToString(), e);
            }
        }

        // Positional arguments are taken from the list, all others are passed as they are
        internal IEnumerable<string> Arguments(List<string> list)
        {
            foreach (var argument in args)
            {
                int position = 0;
                // Any argument whose text parses as an integer is a position: with list ["key",
                // "door"], "1" yields "door".
                if (int.TryParse(argument.ToString(), out position))
                {
                    yield return list[position];
                }
                else
                {
                    yield return argument.ToString();
                }
            }
        }
    }
}
