/*
 * Generates 32-bit pseudo-random words from a 624-word state. Seed fills the state by a recurrence
 * and leaves the index at the end. NextUInt32 regenerates the whole state whenever the index runs
 * out, then tempers one word. NextDouble and NextInt32 scale that word into a range. The same seed
 * always yields the same sequence.
 */
using System;

namespace BRASATEC.Data
{
    /// <summary>
    /// The Mersenne twister MT19937 (Matsumoto and Nishimura, 1998): period 2^19937 - 1, 32-bit
    /// outputs. The same seed gives the same sequence; a new generator is seeded from the clock.
    /// </summary>
    public class MTRandomGenerator : IRandomNumberGenerator
    {
        private const int N = 624;
        private const int M = 397;
        private const uint MatrixA = 0x9908b0df;
        private const uint UpperMask = 0x80000000;
        private const uint LowerMask = 0x7fffffff;

        /// <summary>
        /// The generator state; mti is the next word to hand out, and mti = N means the state must
        /// be regenerated first.
        /// </summary>
        private readonly uint[] mt = new uint[N];
        private int mti;

        public MTRandomGenerator()
        {
            // Seeds from the millisecond tick count, so two generators created within the same
            // tick produce the same sequence.
            Seed(Environment.TickCount);
        }

        public MTRandomGenerator(int seed)
        {
            Seed(seed);
        }

        public void Seed(int seed)
        {
            mt[0] = unchecked((uint)seed);
            // The loop leaves mti at N, so the first NextUInt32 call regenerates the state before
            // any output.
            for (mti = 1; mti < N; mti++)
                mt[mti] = unchecked(1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + (uint)mti);
        }

        /// <summary>
        /// The next 32 random bits.
        /// </summary>
        public uint NextUInt32()
        {
            uint y;
            // Regeneration runs in three parts because k + M wraps around the state. The first
            // loop has k + M in range, the second uses k + M − N, and the last word pairs with
            // mt[0].
            if (mti >= N)
            {
                int k;
                for (k = 0; k < N - M; k++)
                {
                    y = (mt[k] & UpperMask) | (mt[k + 1] & LowerMask);
                    mt[k] = mt[k + M] ^ (y >> 1) ^ ((y & 1) * MatrixA);
                }

                for (; k < N - 1; k++)
                {
                    y = (mt[k] & UpperMask) | (mt[k + 1] & LowerMask);
                    mt[k] = mt[k + (M - N)] ^ (y >> 1) ^ ((y & 1) * MatrixA);
                }

                y = (mt[N - 1] & UpperMask) | (mt[0] & LowerMask);
                mt[N - 1] = mt[M - 1] ^ (y >> 1) ^ ((y & 1) * MatrixA);
                mti = 0;
            }

            // Tempering mixes the bits of the stored word before it is returned.
            y = mt[mti++];
            y ^= y >> 11;
            y ^= (y << 7) & 0x9d2c5680;
            y ^= (y << 15) & 0xefc60000;
            y ^= y >> 18;
            return y;
        }

        public double NextDouble(double max)
        {
            // The factor 2^-32 maps the word into [0, 1), so the result lies in [0, max) and never
            // equals max.
            return NextUInt32() * (1.0 / 4294967296.0) * max;
        }

        public int NextInt32(int max)
        {
            // Scales by max + 1 computed as a long, so max = int.MaxValue does not overflow.
            // Truncation then yields 0 to max; for example, max = 2 gives products in [0, 3),
            // which truncate to 0, 1 or 2.
            return (int)(NextUInt32() * (1.0 / 4294967296.0) * ((long)max + 1));
        }
    }
}
