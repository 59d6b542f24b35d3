namespace Synetors.Controls.Barcodes
{
    using System.Linq;

    /// <summary>
    /// This class contains the Reed Soloman error corrector.
    /// </summary>
    internal class Pdf417ReedSolomon
    {
        #region Constants

        /// <summary>
        /// Primitive constant.
        /// </summary>
        private const int Prim = 1;

        /// <summary>
        /// Used as a limit.
        /// </summary>
        private const int A0 = 928;

        /// <summary>
        /// Used as the number of fud loops.
        /// </summary>
        private const int Ldec = 1;

        /// <summary>
        /// Used to signal errors.
        /// </summary>
        private const int Error = -1;
        #endregion //Constants

        #region Fields

        /// <summary>
        /// The global alpha to integer dictionary
        /// </summary>
        private static readonly int[] AlphaTo;

        /// <summary>
        /// The global integer to alpha dictionary.
        /// </summary>
        private static readonly int[] IndexOf;
        #endregion //Fields

        #region Constructor
        /// <summary>
        /// Initializes static members of the <see cref="Pdf417ReedSolomon"/> class.
        /// </summary>
        static Pdf417ReedSolomon()
        {
            // pre-compute the alpha to int lookup table.
            AlphaTo = new int[1024];
            // AlphaTo maps an exponent to a field element of the prime field 929, and IndexOf maps
            // an element back to its exponent. IndexOf uses A0 (928) as the log of zero, which has
            // no real exponent.
            IndexOf = new int[1024];

            int i = 1;
            IndexOf[1] = A0;
            // 3 generates all 928 nonzero elements, so AlphaTo[0..3] is 1, 3, 9, 27 and every
            // exponent from 0 to 927 gets a distinct value.
            for (int j = 0; j < A0; j++)
            {
                AlphaTo[j] = i;
                if ((i < 929) && (j != A0))
                {
                    IndexOf[i] = j;
                }

                i = (i * 3) % 929;
            }

            // Zero gets the A0 marker, and AlphaTo[A0] wraps to 1 because 3^928 is 1 in this
            // field.
            IndexOf[0] = A0;
            AlphaTo[A0] = 1;
            // Slot 929 is filled because the input check below still lets a codeword of 929
            // through, and its log then reads as the zero marker.
            IndexOf[929] = A0;
        }
        #endregion //Constructor

        #region Methods
        #region Internal Methods

        /// <summary>
        /// Correct errors and erasures.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="erasuresPositions">The erasures positions.</param>
        /// <param name="dataCodewordsNumber">The data codewords number.</param>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <returns>The number of errors corrected.</returns>
        internal static int CorrectErasuresAndErrors(int[] data, int[] erasuresPositions, int dataCodewordsNumber, int errorCodewordsNumber)
        {
            // validate the incomming data
            int lv;
            // Codewords are looked up in the 1024-entry tables, so anything above 929 is rejected
            // before any arithmetic and the method returns -1.
            for (lv = 0; lv < dataCodewordsNumber; lv++)
            {
                if (data[lv] > 929)
                {
                    return Error;
                }
            }

            // Compute the syndromes.
            int[] s = CalculateSyndromes(data, dataCodewordsNumber, errorCodewordsNumber);

            // If all the syndromes are 0, there were no errors.
            if (s == null)
            {
                // With all-zero syndromes nothing is repaired and 0 is returned.
                return Finish(erasuresPositions, 0, null);
            }

            // A null erasure list is treated as no erasures.
            int erasures = erasuresPositions == null ? 0 : erasuresPositions.Length;

            // Find the locator
            int[] lambda = CalculateLambda(s, erasuresPositions, erasures, errorCodewordsNumber, dataCodewordsNumber);

            // Compute the degree of the lambda polynomial
            int degreeLamda = ComputeDegreeLamda(errorCodewordsNumber, lambda);

            // Set up to track the number of errors found
            int count = 0;

            // errors that were found are pushed into these.
            int[] roots = new int[2 * 1024];

            // Find the roots of the locater poly (greater than 0)
            int[] locations = FindRootsOfLocatorPolynomial(dataCodewordsNumber, errorCodewordsNumber, lambda, degreeLamda, ref roots, ref count);

            // If we don't have enough errors to make us happy, push the receiver
            // back up and get out of here
            if ((degreeLamda != count) || (locations == null))
            {
                // A root count that differs from the locator degree means the errors can't be
                // located, so -1 is returned.
                count = Error;
                return Finish(erasuresPositions, count, locations);
            }

            // Setup the evaluator poly.
            int degOmega = 0;
            // Lambda must already be in log form here, because ComputeEvaluatorPoly adds its
            // entries to syndrome logs as exponents.
            int[] omega = ComputeEvaluatorPoly(errorCodewordsNumber, s, lambda, degreeLamda, ref degOmega);

            // Correct the errors.
            if (!CorrectErrorValues(data, dataCodewordsNumber, omega, degOmega, roots, count, locations))
            {
                count = Error;
                return Finish(erasuresPositions, count, locations);
            }

            // On success the return value is the number of located errors, and their positions are
            // copied into the erasure array as far as it has room.
            return Finish(erasuresPositions, count, locations);
        }
        #endregion //Internal Methods

        #region Private Methods

        /// <summary>
        /// Computes the degree lamda.
        /// </summary>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <param name="lambda">The lambda.</param>
        /// <returns>Computed DegreeLamda value.</returns>
        private static int ComputeDegreeLamda(int errorCodewordsNumber, int[] lambda)
        {
            // This converts lambda to log form in place. The degree is the highest index whose log
            // isn't A0; an all-zero polynomial gives 0.
            int result = 0;
            for (int i = 0; i < errorCodewordsNumber + 1; i++)
            {
                lambda[i] = IndexOf[lambda[i]];
                if (lambda[i] != A0)
                {
                    result = i;
                }
            }

            return result;
        }

        /// <summary>
        /// Corrects the error values.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataCodewordsNumber">The data codewords number.</param>
        /// <param name="omega">The omega.</param>
        /// <param name="degOmega">The omega.</param>
        /// <param name="root">The root.</param>
        /// <param name="count">The count.</param>
        /// <param name="loc">The log.</param>
        /// <returns>
        /// True if corrected errors; otherwise, false.
        /// </returns>
        private static bool CorrectErrorValues(int[] data, int dataCodewordsNumber, int[] omega, int degOmega, int[] root, int count, int[] loc)
        {
            // This applies Forney's formula once for each located error.
            for (int j = count - 1; j >= 0; j--)
            {
                int numerator = 0;
                int i;
                for (i = degOmega; i >= 0; i--)
                {
                    if (omega[i] != A0)
                    {
                        // numerator evaluates omega at this error's root. Only nonzero coefficients
                        // contribute, and all sums are taken mod 929.
                        numerator = (numerator + AlphaTo[ModBase(omega[i] + (i + 1) * root[j])]) % 929;
                    }
                }

                int denom = 1;
                int denom1 = 1;
                for (i = 0; i < count; i++)
                {
                    if (i != j)
                    {
                        // (930 - v) % 929 is 1 - v mod 929. For example, v = 3 gives 927.
                        int factor = (930 - AlphaTo[ModBase(A0 - root[i] + root[j])]) % 929;
                        // This multiplies in the log domain by adding exponents. An accumulated 0
                        // would have the log A0.
                        denom1 = AlphaTo[ModBase(IndexOf[denom1] + IndexOf[factor])];
                    }
                }

                // Bail out here - this means we can't compute a valid value.
                if (denom1 == 0)
                {
                    // A zero denominator has no inverse, so the whole correction is reported as
                    // failed.
                    return false;
                }

                // And here's the real calculation.
                int errorValue = AlphaTo[ModBase(IndexOf[numerator] + IndexOf[denom] + 929 - 1 - IndexOf[denom1])] % 929;

                // Only a nonzero error value at a position inside the data range changes a
                // codeword.
                if ((numerator != 0) && (loc[j] < dataCodewordsNumber + 1))
                {
                    int fixerPos = (dataCodewordsNumber - loc[j]);

                    if (fixerPos < dataCodewordsNumber + 1)
                    {
                        // Apply the error to the data.
                        data[fixerPos] = (data[fixerPos] + 929 - errorValue) % 929;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Computes the evaluator poly.
        /// </summary>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <param name="s">The s.</param>
        /// <param name="lambda">The lambda.</param>
        /// <param name="degLambda">The degree lambda.</param>
        /// <param name="degOmega">The omega.</param>
        /// <returns>Computed EvaluatorPoly.</returns>
        private static int[] ComputeEvaluatorPoly(int errorCodewordsNumber, int[] s, int[] lambda, int degLambda, ref int degOmega)
        {
            // Set up the buffer big enough to fit the data.
            int[] omega = new int[2 * 1024 + 1];

            // Omega is the syndrome polynomial times lambda, truncated to errorCodewordsNumber
            // terms. Odd lambda terms are subtracted, even ones added.
            for (int i = 0; i < errorCodewordsNumber; i++)
            {
                int coefficient = 0;
                // j is bounded by the smaller of the locator degree and i, so s[i + 1 - j] stays
                // between 1 and errorCodewordsNumber.
                for (int j = degLambda < i ? degLambda : i; j >= 0; j--)
                {
                    if ((s[i + 1 - j] != A0) && (lambda[j] != A0))
                    {
                        if (j % 2 == 1)
                        {
                            coefficient = (coefficient + 929 - AlphaTo[ModBase(s[i + 1 - j] + lambda[j])]) % 929;
                        }
                        else
                        {
                            coefficient = (coefficient + AlphaTo[ModBase(s[i + 1 - j] + lambda[j])]) % 929;
                        }
                    }
                }

                if (coefficient != 0)
                {
                    // degOmega ends as the highest index with a nonzero coefficient and stays 0 if
                    // every coefficient is zero.
                    degOmega = i;
                }

                // Coefficients are stored as logs. The top slot is forced to the zero marker
                // below.
                omega[i] = IndexOf[coefficient];
            }

            omega[errorCodewordsNumber] = A0;
            return omega;
        }

        /// <summary>
        /// Finds the roots of locator polynomial.
        /// </summary>
        /// <param name="dataCodewordsNumber">The data codewords number.</param>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <param name="lambda">The lambda.</param>
        /// <param name="degLambda">The degree lambda.</param>
        /// <param name="root">The root.</param>
        /// <param name="count">The count.</param>
        /// <returns>Computed RootOfLocatorPolynomial.</returns>
        private static int[] FindRootsOfLocatorPolynomial(int dataCodewordsNumber, int errorCodewordsNumber, int[] lambda, int degLambda, ref int[] root, ref int count)
        {
            // Chien search: find the roots of the error location polynomial =>
            // this tells us where the errors are - we push 'em through backwards
            // so we get them in the right order.
            int[] locations = new int[2 * 1024];

            // The extra element makes sure that the calculation
            // loop below can have variables assigned and not go off the end
            // of the array.
            int[] elp = new int[2 * 1024 + 1];

            // This works on a copy of lambda's logs, so that stepping the search doesn't alter
            // lambda itself.
            for (int i = errorCodewordsNumber - 1; i >= 0; i--)
            {
                elp[i + 1] = lambda[i + 1];
            }

            int j = 1;
            int k = dataCodewordsNumber - 1;

            while (j <= 929)
            {
                // Start by assuming there was an error and seeing if
                // that pans out:
                int no_err = 1;

                // Each step adds r to the log of term r, so after j steps term r holds
                // log(lambda_r) + r*j. The constant term is the starting no_err of 1.
                for (int r = degLambda; r > 0; r--)
                {
                    // If they're not 'a0', we gotta compute a log the hard way.
                    if (elp[r] != A0)
                    {
                        elp[r] = ModBase(elp[r] + r);

                        // Not enough errors to have a 0
                        if (degLambda != 1)
                        {
                            // snag this shift and do the test right away.
                            if ((r % 2) == 0)
                            {
                                // The sign alternates with r, which matches the alternating signs
                                // used when lambda was built.
                                no_err = (no_err + AlphaTo[elp[r]]) % 929;
                            }
                            else
                            {
                                no_err = (no_err + 929 - AlphaTo[elp[r]]) % 929;
                            }
                        }
                        else
                        {
                            // For a degree-1 locator, 1 + c*x is zero only when the shifted term
                            // equals 1, here tested as -1 mod 929. The value 1 is mapped to 0 to
                            // mark a root.
                            no_err = AlphaTo[elp[r]] % 929;
                            if (no_err == 1)
                            {
                                no_err--;
                            }
                        }
                    }
                }

                if (0 == no_err)
                {
                    // We got a zero, so the prediction checks out - save
                    // the location and also the alpha value (used momentarily
                    // to figure out what the error is).
                    root[count] = j;
                    // The stored location is A0 - j, the inverse exponent of the root.
                    locations[count] = A0 - j;
                    // Finding more roots than there are check codewords can't be corrected, so
                    // null is returned and the caller reports failure.
                    if (count < errorCodewordsNumber)
                    {
                        count++;
                    }
                    else
                    {
                        return null;
                    }
                }

                // Mov to the next element in the data array.
                k = k == 0 ? dataCodewordsNumber - 1 : k - 1;

                // The search stops as soon as the number of roots equals the locator degree.
                // Otherwise it runs through j = 929 and may end with fewer roots.
                if (count == degLambda)
                {
                    break;
                }

                j++;
            }

            return locations;
        }

        /// <summary>
        /// Calculates the lambda.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="erasuresPositions">The erasures positions.</param>
        /// <param name="erasuresNumber">The erasures number.</param>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <param name="dataCodewordsNumber">The data codewords number.</param>
        /// <returns>Computed Lambda.</returns>
        private static int[] CalculateLambda(int[] s, int[] erasuresPositions, int erasuresNumber, int errorCodewordsNumber, int dataCodewordsNumber)
        {
            // This is the variable the returns the result.  we set it to 1
            // right up front to make the alg below easier.
            int[] lambda = new int[2 * 1024 + 1];

            // Lambda is kept as plain field values here, not logs, starting from the constant 1.
            lambda[0] = 1;
            if (erasuresNumber > 0)
            {
                // Lambda[1] is x - x0. so solve for x0 and set it to Lambda[1].
                // also, we add the first element of the array of erasures.
                lambda[1] = AlphaTo[ModBase(erasuresPositions[0])];

                // Each erasure multiplies the running product by one more factor. Coefficients are
                // updated from the top down, so a lower coefficient is read before it is
                // overwritten.
                for (int i = 1; i < erasuresNumber; i++)
                {
                    // Find the location of the xi within erasures and
                    // use that to compute the lambda.  Use it in a poly
                    // to eval (x - xi) and get that into the lambda value.
                    int erasureLog = ModBase(erasuresPositions[i]);
                    for (int j = i + 1; j > 0; j--)
                    {
                        int tmp = IndexOf[lambda[j - 1]];
                        if (tmp != A0)
                        {
                            // Term j gains lambda[j-1] times alpha^position. Zero coefficients are
                            // skipped because their log is A0.
                            lambda[j] = (lambda[j] + AlphaTo[ModBase(erasureLog + tmp)]) % 929;
                        }
                    }
                }
            }

            // This calculates the error locator polynomial from the info we have
            // already, returns a polynomial that can be evaluated for it's roots.
            return DetermineErrorErasureLocatorPolynomial(s, lambda, erasuresNumber, errorCodewordsNumber);
        }

        /// <summary>
        /// Determines the error erasure locator polynomial.
        /// </summary>
        /// <param name="s">The s.</param>
        /// <param name="lambda">The lambda.</param>
        /// <param name="erasuresNumber">The erasures number.</param>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <returns>Computed ErasureLocatorPolynomial.</returns>
        private static int[] DetermineErrorErasureLocatorPolynomial(int[] s, int[] lambda, int erasuresNumber, int errorCodewordsNumber)
        {
            // Need a few extra zeros -- not going to fill 'em all in before use.
            // here we actually set up a new set of log values - the original
            // was just alpha values.
            int[] t = new int[2 * 1024 + 1];
            int[] bb = new int[2 * 1024 + 1];

            // Set up the log poly - will be used to do the error location calcs.
            for (int i = 0; i < errorCodewordsNumber + 1; i++)
            {
                // bb holds the correction polynomial in log form, and lambda stays in plain
                // values.
                bb[i] = IndexOf[lambda[i]];
            }

            // Counters used to spin through the data.
            int L = erasuresNumber;
            int r = erasuresNumber;

            // Using our counters, go into the data set and find the lambda values.
            while ((++r) <= errorCodewordsNumber)
            {
                int lambda_r = 0;

                // Add the r'th lambda value into our poly
                for (int i = 0; i < r; i++)
                {
                    // lambda_r is the discrepancy: the next syndrome as predicted by the current
                    // lambda, with signs alternating by term parity.
                    if ((lambda[i] != 0) && (s[r - i] != A0))
                    {
                        if (i % 2 == 1)
                        {
                            lambda_r = (lambda_r + AlphaTo[ModBase(IndexOf[lambda[i]] + s[r - i])]) % 929;
                        }
                        else
                        {
                            lambda_r = (lambda_r + 929 - AlphaTo[ModBase(IndexOf[lambda[i]] + s[r - i])]) % 929;
                        }
                    }
                }

                // Get the real value.
                lambda_r = IndexOf[lambda_r];

                // And do the assignment below.  If log(lambda == a0), we just
                // shift elements down.  Else, we construct a new lambda and
                // assign it.
                if (lambda_r == A0)
                {
                    // Count it up so we get the right erasureslot.
                    for (int i = errorCodewordsNumber - 1; i >= 0; i--)
                    {
                        // A zero discrepancy leaves lambda unchanged and multiplies bb by x,
                        // shifting it up one place with A0 as its new constant term.
                        bb[i + 1] = bb[i];
                    }

                    bb[0] = A0;
                }
                else
                {
                    // Just drop the r'th value into the first slot.
                    t[0] = lambda[0];

                    for (int i = 0; i < errorCodewordsNumber; i++)
                    {
                        if (bb[i] != A0)
                        {
                            // This is the candidate lambda + discrepancy * x * bb. Shifting the
                            // index by one is the multiplication by x.
                            t[i + 1] = (lambda[i + 1] + AlphaTo[ModBase(lambda_r + bb[i])]) % 929;
                        }
                        else
                        {
                            t[i + 1] = lambda[i + 1];
                        }
                    }

                    L = 0;
                    // When the length grows, bb becomes the old lambda divided by the discrepancy;
                    // subtracting lambda_r and adding 928 negates its log.
                    if ((2 * L) <= (r + erasuresNumber - 1))
                    {
                        L = r + erasuresNumber - L;
                        // bb is rebuilt from lambda before lambda is replaced by t, so it captures
                        // the previous polynomial.
                        for (int i = 0; i <= errorCodewordsNumber; i++)
                        {
                            if (lambda[i] == 0)
                            {
                                bb[i] = A0;
                            }
                            else
                            {
                                bb[i] = ModBase(IndexOf[lambda[i]] - lambda_r + 929 - 1);
                            }
                        }
                    }
                    else
                    {
                        for (int i = errorCodewordsNumber - 1; i >= 0; i--)
                        {
                            bb[i + 1] = bb[i];
                        }

                        bb[0] = A0;
                    }

                    // lastly, assign the value we calc'd into our 'return value'
                    for (int i = errorCodewordsNumber + 1 - 1; i >= 0; i--)
                    {
                        // t is copied back only after bb has been updated.
                        lambda[i] = t[i];
                    }
                }
            }

            return lambda;
        }

        /// <summary>
        /// Calculates the syndromes.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="dataCodewordsNumber">The data codewords number.</param>
        /// <param name="errorCodewordsNumber">The error codewords number.</param>
        /// <returns>Computed Syndrome.</returns>
        private static int[] CalculateSyndromes(int[] data, int dataCodewordsNumber, int errorCodewordsNumber)
        {
            // This is the return value - it stores the syndrome values.
            int[] s = new int[2 * 1024 + 1];
            // s[i] sums each codeword times alpha^(i*j), where j counts positions from the end of
            // the data. Zero codewords are skipped because their log is A0.
            for (int j = 1; j <= dataCodewordsNumber; j++)
            {
                if (data[dataCodewordsNumber - j] != 0)
                {
                    int logrcvd = IndexOf[data[dataCodewordsNumber - j]];
                    for (int i = 1; i <= errorCodewordsNumber; i++)
                    {
                        s[i] = (s[i] + AlphaTo[ModBase(logrcvd + i * j)]) % 929;
                    }
                }
            }

            // Turn the vars into log's.
            int syn_error = 0;
            for (int i = 1; i <= errorCodewordsNumber; i++)
            {
                // The OR is nonzero if any syndrome is nonzero, and it is taken before the values
                // are turned into logs.
                syn_error |= s[i];
                s[i] = IndexOf[s[i]];
            }

            if (syn_error != 0)
            {
                // Syndromes are returned as logs in s[1..errorCodewordsNumber], and s[0] is
                // unused.
                return s;
            }

            // if syndrome == 0, nothing to correct...
            return null;
        }

        /// <summary>
        /// Finishes the specified erasures pos.
        /// </summary>
        /// <param name="erasuresPos">The erasures pos.</param>
        /// <param name="count">The count.</param>
        /// <param name="loc">The locations.</param>
        /// <returns>The finished count.</returns>
        private static int Finish(int[] erasuresPos, int count, int[] loc)
        {
            // Nothing is copied when the erasure array or the location list is null. Copying stops
            // at the shorter of count and the array length.
            if (erasuresPos != null && loc != null)
            {
                for (int r = 0; r < count; r++)
                {
                    if (erasuresPos.Length > r)
                    {
                        erasuresPos[r] = loc[r];
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Mods the base.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <returns>x%Pdf417ReedSolomon.A0</returns>
        private static int ModBase(int x)
        {
            // Exponents repeat every 928 steps, so a log is reduced mod A0 before it is looked up
            // in AlphaTo.
            return x % A0;
        }
        #endregion //Private Methods
        #endregion //Methods
    }
}
