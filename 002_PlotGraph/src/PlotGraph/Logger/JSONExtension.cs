/*
 * Extension methods that walk a SimpleJSON array lazily: two map each element through a caller's
 * function, one by casting to the chosen JSONObject type and one via AsObject, and the third
 * yields each element's Value string.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
namespace PlotGraph
{
    public static class JSONExtention
    {
        public static IEnumerable<T> Select<T, X>(this JSONNode array, Func<X, T> func) where X : JSONObject
        {
            foreach (var item in array.AsArray)
            {
                // The loop is deferred by yield, so a failing cast only throws once the result is
                // enumerated.
                yield return func((X)item);
            }
            yield break;
        }
        public static IEnumerable<T> Select<T>(this JSONNode array, Func<JSONObject, T> func)
        {
            foreach (var item in array.AsArray)
            {
                yield return func(((JSONNode)item).AsObject);
            }
            yield break;
        }
        public static IEnumerable<string> AsEnumerable(this JSONArray array)
        {
            foreach (var v in array)
            {
                yield return ((JSONNode)v).Value;
            }
            yield break;
        }
    }
}
