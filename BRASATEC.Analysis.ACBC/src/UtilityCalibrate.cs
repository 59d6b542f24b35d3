/*
 * Turns one respondent's concept utilities and their responses into a "none" utility, the utility
 * at which a concept is judged to sit at the response threshold, and reports a fit value. The
 * public Calibrate checks the inputs and picks a path: when the responses vary it calls the
 * private least-squares version, and when they are all equal it puts the none utility just past
 * the range of utilities. dFit is set to 0 first and only the least-squares path with a positive
 * slope changes it.
 */
using System;

namespace BRASATEC.Analysis.ACBC {
    public static class UtilityCalibrate {
        /// <summary>
        /// Regresses responses on utilities by least squares and solves the fitted line for the
        /// utility where the response equals dNoneThreshold. Example: utilities {1,2,3}, responses
        /// {0,1,2}, threshold 0.5 give slope 1, intercept -1, none utility 1.5 and fit 1.
        /// </summary>
        private static void Calibrate(double[] adConceptUtilities, double[] adConceptResponses, double dNoneThreshold, ref double dFit, ref double dNoneUtility) {
            // Arrays must have the same dimension 
            int nm = adConceptUtilities.Length;
            dFit = 0;
            double sumx = 0, sumy = 0, sumx2 = 0, sumy2 = 0, sumxy = 0;
            for (int i = 0; i < nm; ++i) {
                double y = adConceptResponses[i];
                sumx += adConceptUtilities[i];
                sumy += y;
                sumx2 += adConceptUtilities[i] * adConceptUtilities[i];
                sumy2 += y * y;
                sumxy += adConceptUtilities[i] * y;
            }
            // Centers the sums, so sumxy, sumx2 and sumy2 become the sums of products and squares
            // of deviations from the means (2, 2 and 2 in the example), and sumx and sumy become
            // the means.
            sumxy -= sumx * sumy / (double)nm;
            sumx2 -= sumx * sumx / (double)nm;
            sumy2 -= sumy * sumy / (double)nm;
            sumx /= nm;
            sumy /= nm;

            // Least squares - C * x = y
            double C = 0;
            // With no spread in the utilities the slope stays 0 and is then raised to the 0.05
            // floor below.
            if (sumx2 > 0) {
                C = sumxy / sumx2;
            }
            // A negative slope is never used for the line; the fallback branch below handles it
            // instead.
            if (C >= 0) {  // Never reverse
                // The 0.05 floor keeps the division below from blowing up on a slope that is zero
                // or near zero.
                C = Math.Max(C, 0.05);
                double b = sumy - C * sumx;
                // y = C * x + b; x = (y - b) / C;
                dNoneUtility = (dNoneThreshold - b) / C;
                if (sumx2 * sumy2 > 0) {
                    // Pearson correlation between utilities and responses, left at 0 when either
                    // has no spread.
                    dFit = sumxy / Math.Sqrt(sumx2 * sumy2); // correlation
                }
            } else {
                // With a negative slope the none utility is 1 below the mean utility of the
                // concepts whose response is above the threshold. Example: utilities {1,2,3},
                // responses {2,1,0}, threshold 0.5 give mean 1.5 and none utility 0.5. If every
                // concept is above, it is 1 below the lowest utility; if none is, 1 above the
                // highest.
                double dNoneMin = 0, dMin = double.MaxValue, dMax = double.MinValue;
                int iNoneMin = 0;
                for (int i = 0; i < nm; ++i) {
                    if (adConceptResponses[i] > dNoneThreshold) {
                        dNoneMin += adConceptUtilities[i];
                        iNoneMin++;
                    }
                    dMin = Math.Min(dMin, adConceptUtilities[i]);
                    dMax = Math.Max(dMax, adConceptUtilities[i]);
                }
                if (iNoneMin == nm) {
                    dNoneUtility = dMin - 1;
                } else
                if (iNoneMin > 0) {
                    dNoneUtility = dNoneMin / iNoneMin - 1;
                } else {
                    dNoneUtility = dMax + 1;
                }
            }
        }

        /// <summary>
        /// Throws when the arrays differ in length and returns Int32.MinValue for empty input.
        /// Otherwise it returns the none utility, with dFit filled by the least-squares path.
        /// </summary>
        public static double Calibrate(double[] adConceptUtilities, double[] adConceptResponses, double dNoneThreshold, ref double dFit) {
            if (adConceptUtilities.Length != adConceptResponses.Length) {
                throw new Exception("The number of calibration utilities does not equal the number of calibration responses.");
            }
            int nm = adConceptUtilities.Length;
            dFit = 0;
            if (nm == 0) {
                return Int32.MinValue;
            }
            double dNoneUtility = Int32.MinValue;
            bool bAllResponsesEqual = false;
            // The flag turns true as soon as any response differs from the first, so the
            // least-squares path runs only when the responses vary. A single concept always takes
            // the equal-responses path.
            for (int i = 0; i < nm && !bAllResponsesEqual; ++i) {
                bAllResponsesEqual |= adConceptResponses[i] != adConceptResponses[0];
            }
            if (bAllResponsesEqual) { // Least Squares
                Calibrate(adConceptUtilities, adConceptResponses, dNoneThreshold, ref dFit, ref dNoneUtility);
            } else { // they are all the same
                double dMin = double.MaxValue, dMax = double.MinValue;
                for (int i = 0; i < nm; ++i) {
                    dMin = Math.Min(dMin, adConceptUtilities[i]);
                    dMax = Math.Max(dMax, adConceptUtilities[i]);
                }
                // When every response is below the threshold, the none utility sits 1 above the
                // highest utility. Otherwise, including responses exactly at the threshold, it
                // sits 1 below the lowest.
                if (adConceptResponses[0] < dNoneThreshold) {
                    dNoneUtility = dMax + 1;
                } else {
                    dNoneUtility = dMin - 1;
                }
            }
            return dNoneUtility;
        }
    }
}
