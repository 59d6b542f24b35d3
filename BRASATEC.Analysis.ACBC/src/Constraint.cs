using System.Collections.Generic;
using System.Linq;

namespace BRASATEC.Analysis.ACBC
{
    /// <summary>
    /// One ordering rule on an attribute's utilities. For Level type, Level1 is preferred over
    /// Level2; for LinearZero only Attribute and Comparator are set and the levels stay zero.
    /// </summary>
    public class Constraint
    {
        public ConstraintComparator Comparator { get; set; }
        public ConstraintType Type { get; set; }
        public int Attribute { get; set; }
        public int Level1 { get; set; }
        public int Level2 { get; set; }

        /// <summary>
        /// A prior equal to this value marks a level with no stated prior; such levels never take
        /// part in a level constraint.
        /// </summary>
        public const double MissingPriorValue = double.Epsilon;

        // Automatically extracts the constraints from the given prior information
        public static IEnumerable<Constraint> Code(
            IEnumerable<double> priors,
            BRASATEC.Data.Conjoint.IAttributeModel modelinfo,
            BRASATEC.Data.VariableCodingMethod coding,
            int iSummedAttribute
            )
        {
            // Create the constraint list.
            List<Constraint> vConstraints = new List<Constraint>();

            // Priors are read by iOffsetP, which advances by the level count of each attribute
            // that has priors, so the sequence must hold one value per level for those attributes
            // in model order. Too few values throws an index exception.
            double[] vPriors = priors.ToArray();

            // Start at the beginning, and visit and begin to code each attribute
            int iOffsetA = 0;
            // iOffsetA is never used; only iOffsetP walks the priors.
            int iOffsetP = 0;

            // For each attribute:
            for (int a = 0; a < modelinfo.AttributeCount; a++)
            {
                int size = modelinfo.GetAttributeLevelCount(a);

                // Switch based on the type of attribute:
                BRASATEC.Data.Conjoint.AttributeCodingMethod codingMethod = modelinfo.GetAttributeCodingMethod(a);
                switch (codingMethod)
                {
                    case BRASATEC.Data.Conjoint.AttributeCodingMethod.Nominal:
                        {
                            // Check for a nominal attribute, and determine if the user specified
                            // that there was no zero prior (all the same number)
                            bool bDifferent = false;
                            for (int i = 0; i < size && !bDifferent; i++)
                            {
                                // Every prior equal to the first, including all missing, means no
                                // ranking was stated, so no constraint is coded.
                                if (vPriors[iOffsetP + i] != vPriors[iOffsetP])
                                {
                                    bDifferent = true;
                                }
                            }
                            if (bDifferent)
                            {
                                // Code pairwise constraints between all levels
                                // where the user specified a specific prior
                                for (int i = 0; i < size - 1; i++)
                                {
                                    if (vPriors[iOffsetP + i] != MissingPriorValue)
                                    {
                                        for (int y = i + 1; y < size; y++)
                                        {
                                            if (vPriors[iOffsetP + y] != MissingPriorValue)
                                            {
                                                // Equal priors give no constraint, so tied levels
                                                // stay free. For example priors 3, 1, 3 give level 0
                                                // over 1 and level 2 over 1, but nothing between 0
                                                // and 2.
                                                if (vPriors[iOffsetP + i] > vPriors[iOffsetP + y])
                                                {
                                                    vConstraints.Add(new Constraint()
                                                    {
                                                        Type = ConstraintType.Level,
                                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.GreaterThan,
                                                        Attribute = a,
                                                        Level1 = i,
                                                        Level2 = y
                                                    });
                                                }
                                                else if (vPriors[iOffsetP + i] < vPriors[iOffsetP + y])
                                                {
                                                    // The order is swapped so Level1 is always the level
                                                    // with the higher prior.
                                                    vConstraints.Add(new Constraint()
                                                    {
                                                        Type = ConstraintType.Level,
                                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.GreaterThan,
                                                        Attribute = a,
                                                        Level1 = y,
                                                        Level2 = i
                                                    });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // Increment the offset
                            iOffsetP += size;
                        }
                        break;

                    // Note: We code summed prior constraints for the ordinal attribute 
                    // because there's a user-specified prior, but not so with the linear.
                    case BRASATEC.Data.Conjoint.AttributeCodingMethod.Ordinal:
                    case BRASATEC.Data.Conjoint.AttributeCodingMethod.Continuous:
                    case BRASATEC.Data.Conjoint.AttributeCodingMethod.Quadratic:
                        {

                            // Check if this is the summed price attribute.
                            if (a == iSummedAttribute)
                            {
                                // Enforce only zero constraints on this attribute
                                // Check that if value is not missing, it is not negative 
                                // indicating pos.ve constraints:
                                if (vPriors[iOffsetP] < 0 && vPriors[iOffsetP] != MissingPriorValue)
                                {
                                    vConstraints.Add(new Constraint()
                                    {
                                        Type = ConstraintType.LinearZero,
                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.LessThan, // zero is greater then the lower level
                                        Attribute = a
                                    });
                                }

                                else if (vPriors[iOffsetP] > 0 && vPriors[iOffsetP] != MissingPriorValue)
                                {
                                    vConstraints.Add(new Constraint()
                                    {
                                        Type = ConstraintType.LinearZero,
                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.GreaterThan, // zero is lower then the lower level
                                        Attribute = a
                                    });
                                }
                                iOffsetP += size;
                                continue;
                            }
                            // Check for constraints on linear attribute & summed constraint on summed attribute
                            // 1. Constraints on Linear Attribute

                            // Determine if the attribute has any prior info at all
                            // Check if different:
                            bool bDifferent = false;
                            for (int i = 0; i < size && !bDifferent; i++)
                            {
                                if (vPriors[iOffsetP + i] != vPriors[iOffsetP])
                                {
                                    bDifferent = true;
                                }
                            }

                            if (bDifferent)
                            {
                                // Skip the attribute if an end level has no prior
                                if (vPriors[iOffsetP] == MissingPriorValue ||
                                    vPriors[iOffsetP + size - 1] == MissingPriorValue)
                                {
                                    iOffsetP += size;
                                    continue;
                                }

                                // Find whether the user's choice yielded positive or negative constraint
                                double d1 = vPriors[iOffsetP] - vPriors[iOffsetP + size - 1];
                                // d1 is the prior change from first to last level and d2 the
                                // change in level value. Their product gives the slope's sign:
                                // priors 5 to 1 over values 10 to 50 give d1 = 4 and d2 = -40, so
                                // the product is negative and LessThan is coded. A product of zero
                                // codes nothing.
                                double d2 = modelinfo.GetAttributeLevelValue(a, 0, false) - modelinfo.GetAttributeLevelValue(a, size - 1, false);

                                if (d1 * d2 < 0)
                                {
                                    // Zero is greater then the upper
                                    vConstraints.Add(new Constraint()
                                    {
                                        Type = ConstraintType.LinearZero,
                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.LessThan,
                                        Attribute = a
                                    });
                                }
                                else if (d1 * d2 > 0)
                                {
                                    // Zero is lower then the lower 
                                    vConstraints.Add(new Constraint()
                                    {
                                        Type = ConstraintType.LinearZero,
                                        Comparator = BRASATEC.Analysis.ACBC.ConstraintComparator.GreaterThan,
                                        Attribute = a
                                    });
                                }
                            }
                            iOffsetP += size;
                        }
                        break;

                    // Ignore any other types of attribute
                    default:
                        // Increment the model offset.
                        if (codingMethod == BRASATEC.Data.Conjoint.AttributeCodingMethod.Unit) iOffsetP += size;
                        break;
                }
            }

            return vConstraints;

        }

        /// <summary>
        /// A field-by-field copy; all five members are value types, so the copy shares nothing with
        /// the source.
        /// </summary>
        public Constraint Clone()
        {
            return new Constraint()
            {
                Type = this.Type,
                Comparator = this.Comparator,
                Attribute = this.Attribute,
                Level1 = this.Level1,
                Level2 = this.Level2
            };
        }
    }
}
