using System.Collections.Generic;

namespace BRASATEC.Data
{
    /// <summary>
    /// Respondents' estimated utilities, found by respondent ID.
    /// </summary>
    public interface IIndividualUtilities
    {
        IndividualUtilities GetRespondent(string id);
    }

    public class IndividualUtilities
    {
        public string ID { get; set; }

        public double Fit { get; set; }

        public IReadOnlyList<double> Utilities { get; set; }
    }
}
