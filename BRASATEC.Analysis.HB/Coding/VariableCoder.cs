using System;

namespace BRASATEC.Data
{
    /// <summary>
    /// Codes a categorical level (0-based) as design variables. Effects and Binary: one variable
    /// per level but the last, which is coded -1 in all of them (the logit expands the utilities
    /// of Binary build files so). Indicator: dummy variables, the last level all zeros.
    /// FullProfile and RespondentInterceptEffects: one variable per level.
    /// </summary>
    public static class VariableCoder
    {
        public static int GetCodedVariableLength(VariableCodingMethod coding, int levelCount)
        {
            switch (coding)
            {
                case VariableCodingMethod.FullProfile:
                case VariableCodingMethod.RespondentInterceptEffects:
                    return levelCount;
                default:
                    return Math.Max(levelCount - 1, 0);
            }
        }

        public static int[] Code(VariableCodingMethod coding, int levelCount, int level)
        {
            var values = new int[GetCodedVariableLength(coding, levelCount)];
            if (level < values.Length)
                values[level] = 1;
            else if (coding == VariableCodingMethod.Effects || coding == VariableCodingMethod.Binary)
                for (int i = 0; i < values.Length; i++)
                    values[i] = -1;
            return values;
        }
    }
}
