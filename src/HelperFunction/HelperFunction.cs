/*
 * Splits a response string on a backtick (SplitResult) or a hyphen (SplitResult2); in either
 * method, null input gives a one-element array holding an empty string.
 */
using UnityEngine;

namespace HelperFunction
{
    public static class HelperFunction
    {
        public static string[] SplitResult(string resString)
        {
            if (resString != null)
            {
                return resString.Split('`');
            }
            else
            {
                return "".Split('`');
            }
        }
        public static string[] SplitResult2(string resString)
        {
            if (resString != null)
            {
                return resString.Split('-');
            }
            else
            {
                return ("").Split('`');
            }
        }
    }
}
