/*
 * Gives a logit estimation its settings plus the attribute model, level-omission options, variable
 * count, screener and summed-attribute options, respondent count and indexed respondent access.
 */
using System.Collections.Generic;
using BRASATEC.Data.Conjoint;

namespace BRASATEC.Analysis.ACBC {
    public interface ILogitDataProvider : ILogitSettings {
        IAttributeModel AttributeModel { get; }
        IEnumerable<OmittedLevelOption> OmittedLevels { get; }
        int NumVariables { get; }
        bool IncludeScreenerParameter { get; }
        int SummedAttribute { get; }
        int NumRespondents { get; }
        BuildRespondent GetRespondent(int idx);
    }
}
