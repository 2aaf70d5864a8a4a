/*
 * Turns an action name and its argument list into a call-shaped format template, then fills that
 * template with values on each Get call. Integer arguments become numbered placeholders and any
 * other argument is copied into the template as literal text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Medium
{
    internal class ActionGetter : IGetter
    {
        private string value;
        public ActionGetter(string value, List<Argument> args)
        {
            int index = 0;
         
            string output = string.Format("{0}(", value);
            foreach (Argument argument in args)
            {
                // Any argument whose text parses as an integer becomes a placeholder, so Walk with
                // arguments 0 and Bob gives "Walk({0}, Bob)", and Get(["Alice"]) then returns
                // "Walk(Alice, Bob)".
                output += (int.TryParse(argument.ToString(), out index) ? "{" + argument.ToString() + "}" : argument.ToString());
                output += ", ";
            }

            // With no arguments there is no trailing ", " to trim, so the template ends up as
            // "Walk()".
            if (output.Contains(','))
            {
                output = output.Substring(0, output.Length - 2);
            }

            output += ")";
            this.value = output;
        }

        public List<string> Get(List<string> list, Database database = null)
        {
            return list == null ? new List<string>() : new List<string>
            {
                string.Format(value, list.ToArray())
            };
        }
    }
}
