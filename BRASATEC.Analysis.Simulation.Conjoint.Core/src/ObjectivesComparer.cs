/*
 * Orders arrays of scores position by position, one position per configured objective, and the
 * first position where they differ decides. Duration ranks smaller values higher, and every other
 * objective ranks larger values higher.
 */
using System;
using System.Collections.Generic;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal class ObjectivesComparer : IComparer<double[]>
    {
        private readonly ObjectiveFunction[] _objectives;

        private ObjectivesComparer()
        {
        }

        public ObjectivesComparer(IList<ObjectiveFunction> objectives)
        {
            _objectives = objectives.AsArray();
        }

        public int Compare(double[] x, double[] y)
        {
            if (_objectives == null)
            {
                throw new ArgumentNullException("objectives is null!");
            }

            // Both arrays must hold exactly one score per objective.
            if (_objectives.Length != x.Length || _objectives.Length != y.Length)
            {
                throw new Exception("objectives/value length mismatch");
            }
            for (int i = 0; i < _objectives.Length; i++)
            {
                // Example: with [Likelihood, Duration], comparing [0.5, 3] with [0.5, 2] returns
                // -1, because the tie on Likelihood moves the decision to Duration, where 3 ranks
                // lower.
                if (_objectives[i] == ObjectiveFunction.Duration)
                {
                    if (x[i] > y[i])
                        return -1;
                    if (x[i] < y[i])
                        return 1;
                }
                else
                {
                    if (x[i] > y[i])
                        return 1;
                    if (x[i] < y[i])
                        return -1;
                }
            }
            return 0;
        }
    }
}
