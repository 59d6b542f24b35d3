/*
 * Holds every respondent's draws in storage preallocated as respondent × draw × variable, each
 * draw with one fit value. Set copies a vector in and Get copies it out, so callers never share an
 * array with the store. Indices outside the sizes given to Create throw.
 */
namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// Each respondent's draws, each with its fit.
    /// </summary>
    public interface ICumulativeDraws
    {
        void Set(int respondent, int draw, double fit, double[] values);

        /// <summary>
        /// Copies the draw into values when it has the draw's length, else hands out a copy.
        /// </summary>
        void Get(int respondent, int draw, ref double fit, ref double[] values);
    }

    public class CumulativeDraws : ICumulativeDraws
    {
        private double[][] aadFits;
        private double[][][] aaadValues;

        private CumulativeDraws() { }

        public static ICumulativeDraws Create(int respondents, int draws, int variables)
        {
            var store = new CumulativeDraws { aadFits = new double[respondents][], aaadValues = new double[respondents][][] };
            for (int i = 0; i < respondents; i++)
            {
                store.aadFits[i] = new double[draws];
                store.aaadValues[i] = new double[draws][];
                for (int d = 0; d < draws; d++)
                    store.aaadValues[i][d] = new double[variables];
            }

            return store;
        }

        public void Set(int respondent, int draw, double fit, double[] values)
        {
            aadFits[respondent][draw] = fit;
            // A values array longer than the variable count throws. A shorter one overwrites only
            // its leading entries and leaves the rest from earlier Sets.
            values.CopyTo(aaadValues[respondent][draw], 0);
        }

        public void Get(int respondent, int draw, ref double fit, ref double[] values)
        {
            fit = aadFits[respondent][draw];
            var stored = aaadValues[respondent][draw];
            // Reuses the caller's buffer when its length matches, so repeated reads into the same
            // array allocate nothing.
            if (values == null || values.Length != stored.Length)
                values = new double[stored.Length];
            stored.CopyTo(values, 0);
        }
    }
}
