using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data.Conjoint.Attributes.Abstractions;
using BRASATEC.Data.Conjoint.Attributes.Core.Extensions;
using BRASATEC.Data.VariableCoding.Abstractions;

namespace BRASATEC.Data.VariableCoding.Core
{
    /// <summary>
    /// Codes a concept (one level value per attribute) into the row of design variables that is
    /// multiplied with a utility vector (written from the simulator's callers). The row has the
    /// model's coded parameter count: attributes with one term per level get that level's weight
    /// (fractional between two levels, projected outside them), single-term attributes get their
    /// value centred on the mean level value, interactions the products of both attributes' terms,
    /// and the none parameter last.
    /// </summary>
    public class ConceptCoder
    {
        private readonly IAttributeModel _model;
        private readonly IDictionary<AttributeCodingMethod, VariableCodingMethod> _codingMethods;
        private readonly double _blank;

        /// <param name="blank">The value that marks an attribute left out of the concept; its
        /// terms stay 0.</param>
        public ConceptCoder(IAttributeModel model, IDictionary<AttributeCodingMethod, VariableCodingMethod> codingMethods, double blank)
        {
            _model = model;
            _codingMethods = codingMethods;
            _blank = blank;
        }

        public IEnumerable<double> CodeValues(double[] values, bool hasNoneParameter)
        {
            var terms = new double[_model.Count][];
            var result = new List<double>();
            for (int a = 0; a < _model.Count; a++)
            {
                terms[a] = CodeAttribute(a, values[a]);
                result.AddRange(terms[a]);
            }

            foreach (var interaction in _model.Interactions)
            {
                foreach (var t1 in terms[interaction.Attribute1])
                {
                    result.AddRange(terms[interaction.Attribute2].Select(t2 => t1 * t2));
                }
            }

            if (hasNoneParameter)
            {
                result.Add(0);
            }

            return result;
        }

        /// <summary>
        /// The none alternative: every design variable 0 except the none parameter.
        /// </summary>
        public IEnumerable<double> CodeNone()
        {
            var result = new double[_model.GetCodedParameterCount(VariableCodingMethod.Effects, true, true)];
            result[result.Length - 1] = 1;
            return result;
        }

        private double[] CodeAttribute(int attribute, double value)
        {
            int count = _model.GetTermCount(attribute);
            var terms = new double[count];
            if (value == _blank || count == 0)
            {
                return terms;
            }

            var levels = _model[attribute].GetLevelValues();
            _codingMethods.TryGetValue(_model.AttributeCodingMethods[attribute], out var coding);
            if (count == levels.Length || coding == VariableCodingMethod.Effects || coding == VariableCodingMethod.Dummy)
            {
                if (count == 1)
                {
                    terms[0] = 1;
                    return terms;
                }

                // The two levels around the code share the weight, e.g. code 2.25 gives 0.75 to
                // level 2 and 0.25 to level 3.
                double code = value.ToCode(levels);
                int k = System.Math.Max(1, System.Math.Min(count - 1, (int)System.Math.Floor(code)));
                terms[k - 1] = 1 - (code - k);
                terms[k] = code - k;
                return terms;
            }

            double centred = value - levels.Average();
            terms[0] = centred;
            if (count > 1)
            {
                terms[1] = centred * centred;
            }

            return terms;
        }
    }
}
