/*
 * Evaluates pricing for an exercise. Reset receives the exercise, and EvaluateMarketSize returns a
 * single value. EvaluateSingle reports cost and price through ref parameters, while EvaluatePrices
 * and EvaluatePriceCheck return dictionaries keyed by int and by string. Every evaluation takes a
 * CultureInfo, which governs how numbers are parsed or formatted.
 */
using System.Collections.Generic;
using System.Globalization;

namespace BRASATEC.Analysis.Simulation.Conjoint.Abstractions {
    public interface IPricingEvaluator: IPricingInfo {
        void Reset( IConjointExerciseSimulationInfo exercise);
        double EvaluateMarketSize( CultureInfo locale );
        /// <summary>
        /// Because cost and price are ref parameters, the caller supplies their starting values and
        /// the method may read or overwrite them. The addincrementalprices flag controls whether
        /// incremental prices are included.
        /// </summary>
        void EvaluateSingle( double[] variablevalues, IConjointExerciseSimulationInfo exercise, bool addincrementalprices, CultureInfo locale, ref double cost, ref double price );
        /// <summary>
        /// Same as the overload above, plus a name-to-value map of reference values.
        /// </summary>
        void EvaluateSingle( double[] variablevalues, Dictionary<string, double> referencevalues, IConjointExerciseSimulationInfo exercise, bool addincrementalprices, CultureInfo locale, ref double cost, ref double price );
        Dictionary<int,double> EvaluatePrices( double[] variablevalues, Dictionary<string, double> referencevalues, IConjointExerciseSimulationInfo exercise, CultureInfo locale );
        /// <summary>
        /// Only this method takes a market size, such as the value returned by EvaluateMarketSize.
        /// </summary>
        Dictionary<string,double[]> EvaluatePriceCheck( double[] variablevalues, Dictionary<string, double> referencevalues, double marketsize, IConjointExerciseSimulationInfo exercise, CultureInfo locale );
    }
}
