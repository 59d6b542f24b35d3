using System;

namespace BRASATEC.Analysis.HB
{
    /// <summary>
    /// Stops an estimation with the result it should report.
    /// </summary>
    public class EstimationException : Exception
    {
        public EstimationException(string message, EstimationResult result = EstimationResult.Error)
            : base(message)
        {
            Result = result;
        }

        public EstimationResult Result { get; private set; }
    }
}
