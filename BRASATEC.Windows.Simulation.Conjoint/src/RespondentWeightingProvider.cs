/*
 * Supplies a weight for each respondent, read from one demographic variable and parsed with the
 * application's current culture. GetWeight reports whether a weight was found, and GetWeightAsync
 * wraps it for the engine.
 */
using BRASATEC.Data;
using System;

namespace BRASATEC.Windows.Simulation.Conjoint
{
    internal class RespondentWeightingProvider : IRespondentWeightingProvider
    {
        string weightvariable = string.Empty;
        readonly BRASATEC.Data.IDemographicProvider demographics;
        public RespondentWeightingProvider(BRASATEC.Data.IDemographicProvider demographics, string weightvariable)
        {
            this.demographics = demographics;
            this.weightvariable = weightvariable;
        }

        public bool GetWeight(string id, ref double weight)
        {
            // The weight defaults to 1 and stays 1 when the respondent, the variable or its value
            // is missing, and those cases return false.
            weight = 1;
            var respdemo = demographics.GetRespondent(id);

            if (respdemo != null && respdemo.ContainsKey(weightvariable))
            {
                var value = respdemo[weightvariable];

                if (string.IsNullOrEmpty(value))
                    return false;

                // A value that fails the numeric check throws instead, so one bad entry stops the
                // weighting.
                if (!value.IsNumber(SimulatorApp.AppSettings.CurrentCulture))
                    throw new Exception(string.Format("Respondent '{0}' has a value for the respondent weight that cannot be converted to a number ({1}). \n\nOnly numeric values and blanks are allowed for respondent weights. \n\nDemographic data can be viewed by clicking File|Project Data, and clicking on the Demographics tab.", id, value));

                weight = Convert.ToDouble(value, SimulatorApp.AppSettings.CurrentCulture);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The engine's form of GetWeight: a respondent without a weight counts 1.
        /// </summary>
        public System.Threading.Tasks.Task<double?> GetWeightAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            double weight = 1;
            // The bool result is not needed because missing or blank weights already leave 1, and
            // an exception from GetWeight is thrown directly from this call.
            GetWeight(id, ref weight);
            return System.Threading.Tasks.Task.FromResult<double?>(weight);
        }
    }

}
