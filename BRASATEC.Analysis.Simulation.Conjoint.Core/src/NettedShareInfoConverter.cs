/*
 * Converts a scenario's netted-share settings, which name options by label, into a
 * DefaultNettedShareInfo that holds each label's position in the scenario's option list.
 */
using System.Linq;
using BRASATEC.Analysis.Simulation.Conjoint.Abstractions;
using BRASATEC.Extensions.Core;

namespace BRASATEC.Analysis.Simulation.Conjoint.Core
{
    internal static class NettedShareInfoConverter
    {
        public static INettedShareInfo CreateInfo(IConjointScenario scenario)
        {
            // With no netted shares configured, the result is null rather than an empty info.
            if (!scenario.Settings.NettedShareVariables.Any())
                return null;

            string[] optionlabels = scenario.Options.Select(o => o.Label).ToArray();

            var info = new DefaultNettedShareInfo();
            foreach (string key in scenario.Settings.NettedShareVariables.Keys)
            {
                string[] labels = scenario.Settings.NettedShareVariables[key];
                // A key with an empty label list is skipped, so that key is absent from the
                // result.
                if (labels.Any())
                {
                    if (!labels.All(l => optionlabels.Contains(l)))
                    {
                        throw new System.Exception($"Scenario '{scenario.Label}' has a netted share '{key}' which contains a product label that does not exist.");
                    }
                    // Example: options labelled A, B and C with labels [C, A] give [2, 0].
                    info[key] = labels.Select(l => optionlabels.IndexOf(o => o == l)).ToArray();
                }
            }
            return info;
        }
    }
}
