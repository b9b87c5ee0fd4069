/*
 * Creates Random instances, each seeded from one shared generator, so instances made at the same
 * moment still differ.
 */
using System;

namespace Galtarix.Eclipse.Toolkit
{
    internal static class RandomFactory
    {
        private static Random globalRandom = new Random();
        public static Random Create()
        {
            // The lock is needed because Random is not thread-safe, and concurrent Next calls
            // could corrupt the shared generator.
            lock (globalRandom)
            {
                Random createdRandom = new Random(globalRandom.Next());
                return createdRandom;
            }
        }
    }
}
