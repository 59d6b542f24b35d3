using System.Collections.Generic;

namespace BRASATEC.Data.Demographics.Abstractions
{
    /// <summary>
    /// The respondents' demographic answers: the variables, and each respondent's values keyed by
    /// variable label.
    /// </summary>
    public interface IDemographicProvider
    {
        IEnumerable<DemographicVariable> DemographicVariables { get; }

        /// <summary>
        /// The respondent's values by variable label, or null for an unknown id.
        /// </summary>
        Dictionary<string, string> GetRespondent(string id);
    }
}
