namespace BRASATEC.Analysis.Utilities.Conjoint.UtilityConversion
{
    /// <summary>
    /// This provides methods to convert between raw utilities and other types of utilities as well
    /// as calculating other important statistics on the person-level data.
    /// </summary>
    public interface IConjointUtilityRescaler
    {
        /// <summary>
        /// Number of person-level utilities that are currently stored in the rescaler.
        /// </summary>
        int RespondentCount { get; }

        /// <summary>
        /// The effective sample size currently stored in the rescaler.
        /// </summary>
        double EffectiveSampleSize { get; }

        /// <summary>
        /// Sum of the weights associated with the data currently 
        /// stored in the rescaler.
        /// </summary>
        double SumWeights { get; }

        /// <summary>
        /// Add a new set of person-level utilities and the weight that needs to be 
        /// applied to those utilities.
        /// </summary>
        /// <param name="utilities">The utilities that fit the attribute model that 
        /// was passed in during the class construction.</param>
        /// <param name="weight">The weight to apply to the utilities.</param>
        void AddRecord(double[] utilities, double weight = 1.0);

        /// <summary>
        /// This method returns the average importance values across 
        /// all the person-level utilities that have been supplied using <seealso cref="AddRecord(double[], double)"/>.
        /// </summary>
        /// <param name="importances">Out, an array containing the average 
        /// importances across all draws.</param>
        /// <param name="stdDeviations">Out, an array containing the standard deviations of the 
        /// importance values across all draws.</param>
        void GetAverageImportances(out double[] importances, out double[] stdDeviations);

        /// <summary>
        /// This method calculates the average utilities across all the person-level utilities
        /// that have been suppled using <seealso cref="AddRecord(double[], double)"/>.
        /// </summary>
        /// <param name="utilityScalingMethod">The type of rescaling to perform on the utilities.</param>
        /// <param name="avgUtilities">Out, the average utilities across all draws.</param>
        /// <param name="stdDeviations">Out, the standard deviations of the 
        /// utilities across all draws.</param>
        void GetAverageUtilities(ConjointUtilityScalingMethod utilityScalingMethod, out double[] avgUtilities, out double[] stdDeviations);
    }
}
