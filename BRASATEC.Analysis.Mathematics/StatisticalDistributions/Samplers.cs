using System;

namespace BRASATEC.Analysis.Mathematics.StatisticalDistributions
{
    public interface IUniformDistributionSampler
    {
        void Seed(int seed);

        /// <summary>
        /// A uniform draw strictly between 0 and max.
        /// </summary>
        double NextDouble(double max);
    }

    public interface INormalDistributionSampler
    {
        /// <summary>
        /// A standard normal draw.
        /// </summary>
        double DrawNormal();
    }

    /// <summary>
    /// Marsaglia's xorshift128 generator.
    /// </summary>
    public class XorShiftUniformGenerator : IUniformDistributionSampler
    {
        private uint _x, _y, _z, _w;

        public XorShiftUniformGenerator() : this(Environment.TickCount) { }

        public XorShiftUniformGenerator(int seed)
        {
            Seed(seed);
        }

        public void Seed(int seed)
        {
            // SplitMix64 spreads the seed over the four state words, which must not all be zero.
            ulong s = (ulong)(uint)seed;
            _x = Mix(ref s);
            _y = Mix(ref s);
            _z = Mix(ref s);
            _w = Mix(ref s) | 1;
        }

        public uint NextUInt32()
        {
            uint t = _x ^ (_x << 11);
            _x = _y;
            _y = _z;
            _z = _w;
            _w = _w ^ (_w >> 19) ^ t ^ (t >> 8);
            return _w;
        }

        public double NextDouble(double max)
        {
            return (NextUInt32() + 0.5) / 4294967296.0 * max;
        }

        private static uint Mix(ref ulong state)
        {
            ulong z = state += 0x9E3779B97F4A7C15UL;
            z = (z ^ (z >> 30)) * 0xBF58476D1CE4E5B9UL;
            z = (z ^ (z >> 27)) * 0x94D049BB133111EBUL;
            return (uint)((z ^ (z >> 31)) >> 32);
        }
    }

    /// <summary>
    /// Standard normal draws by Marsaglia and Tsang's ziggurat method over 128 layers of equal
    /// area, taking its uniforms from the given sampler.
    /// </summary>
    public class ZigguratGaussianSampler : INormalDistributionSampler
    {
        private const int Layers = 128;
        private const double R = 3.442619855899;
        private const double V = 9.91256303526217e-3;

        private static readonly double[] X = CreateLayers();
        private readonly IUniformDistributionSampler _uniform;

        public ZigguratGaussianSampler(IUniformDistributionSampler uniform)
        {
            _uniform = uniform;
        }

        private static double F(double x)
        {
            return Math.Exp(-0.5 * x * x);
        }

        /// <summary>
        /// X[i] is the right edge of layer i; layer 0 is the base strip with the tail, X[128] = 0.
        /// </summary>
        private static double[] CreateLayers()
        {
            var x = new double[Layers + 1];
            x[0] = V / F(R);
            x[1] = R;
            for (int i = 2; i < Layers; i++)
                x[i] = Math.Sqrt(-2 * Math.Log(V / x[i - 1] + F(x[i - 1])));
            x[Layers] = 0;
            return x;
        }

        public double DrawNormal()
        {
            while (true)
            {
                int i = Math.Min(Layers - 1, (int)_uniform.NextDouble(Layers));
                double u = 2 * _uniform.NextDouble(1) - 1;
                double z = u * X[i];

                if (Math.Abs(z) < X[i + 1])
                    return z;

                if (i == 0)
                {
                    // The tail beyond R, by Marsaglia's exponential rejection.
                    double a, b;
                    do
                    {
                        a = -Math.Log(_uniform.NextDouble(1)) / R;
                        b = -Math.Log(_uniform.NextDouble(1));
                    }
                    while (2 * b < a * a);

                    return u < 0 ? -(R + a) : R + a;
                }

                double y = F(X[i]) + _uniform.NextDouble(1) * (F(X[i + 1]) - F(X[i]));
                if (y < F(z))
                    return z;
            }
        }
    }
}
