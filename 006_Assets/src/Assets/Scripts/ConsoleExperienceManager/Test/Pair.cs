/*
 * A factory that builds a Pair<T1, T2> from two values, letting the compiler infer both type
 * arguments.
 */
using UnityEngine;
using UnityEngine.UI;
using ConsoleExperienceManager;

namespace ConsoleExperienceManager
{
    namespace Test
    {
        static class Pair
        {
            public static Pair<T1, T2> New<T1, T2>(T1 first, T2 second)
            {
                return new Pair<T1, T2>(first, second);
            }
        }
    }
}
