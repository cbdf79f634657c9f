using UnityEngine;

namespace Extensions
{
    public static class Extension
    {
        /// <summary>
        /// Fills Value into ever index of array
        /// </summary>
        public static T[] Populate<T>(this T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
            return arr;
        }
    }
}
