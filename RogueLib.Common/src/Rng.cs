using System;

namespace RogueLib.Common
{
    /// <summary>
    /// The one random source that the library and its programs share.
    /// </summary>
    public static class Rng
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Returns a number from 0 up to, but not including, maxValue.
        /// </summary>
        public static int Next(int maxValue)
        {
            return random.Next(maxValue);
        }
    }
}
