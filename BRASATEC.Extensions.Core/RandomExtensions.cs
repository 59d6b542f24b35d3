/*
 * Produces a uniformly shuffled permutation of 0 to count-1 by filling the indexes in order and
 * then swapping from the end.
 */
using System;

namespace BRASATEC.Extensions.Core
{
    public static class RandomExtensions
    {
        /// <summary>
        /// A random order of 0 .. count-1 by the Fisher-Yates shuffle.
        /// </summary>
        public static int[] GenerateFisherYatesRandomSequence(this Random random, int count)
        {
            var sequence = new int[count];
            for (int i = 0; i < count; i++)
                sequence[i] = i;

            for (int i = count - 1; i > 0; i--)
            {
                // j ranges over 0..i inclusive, so an element may stay in place; a count of 0 or 1
                // skips the loop.
                int j = random.Next(i + 1);
                int swap = sequence[i];
                sequence[i] = sequence[j];
                sequence[j] = swap;
            }

            return sequence;
        }
    }
}
