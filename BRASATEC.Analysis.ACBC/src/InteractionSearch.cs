/*
 * Searches for two-way attribute interactions in a logit choice model. It first fits a baseline
 * main-effects model, then fits one model per attribute pair with that pair's interaction added.
 * For each pair it reports the likelihood-ratio chi-square, its p-value and the change in percent
 * certainty through IInteractionSearchProgress, and for significant pairs it may also add a chart.
 * Without individual utilities, each fit re-codes every respondent against the shared attribute
 * model. With utilities, respondents are coded once, each task collapses to a single
 * predicted-utility column, and each pair fit appends product columns to it. Search fills the
 * static fields and the baseline results first, and every later method reads them, so the baseline
 * must be fitted before any pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRASATEC.Data;
using BRASATEC.Data.Conjoint;
using BRASATEC.Lib;
using BRASATEC;
namespace BRASATEC.Analysis.ACBC
{
    public static class InteractionSearch
    {
        /// <summary>
        /// Shared attribute model set by Search; the re-coding RunScenario adds a pair's
        /// interaction to it, and that interaction stays on the model until the next scenario calls
        /// RemoveInteraction(0).
        /// </summary>
        private static IAttributeModel AttributeModel = null;
        /// <summary>
        /// Omitted-level option per attribute, handed to respondent coding and to the provider,
        /// which indexes it by attribute position.
        /// </summary>
        private static OmittedLevelOption[] OmittedLevels = null;
        /// <summary>
        /// True when any respondent has a screener task; the coding then includes one extra
        /// screener parameter.
        /// </summary>
        private static bool IncludeScreenerParameter = false;
        /// <summary>
        /// Index of the summed attribute, or -1 when there is none; GenerateRespsWithMainEffects
        /// handles its utilities outside the matrix product.
        /// </summary>
        private static int SummedAttribute = -1;
        private static List<Respondent> lstResps = new List<Respondent>();
        /// <summary>
        /// P-value threshold: in the re-coding path a pair gets a chart only when its chi-square
        /// p-value is at or below this value.
        /// </summary>
        private static double dConfidence = 0.05;

        /// <summary>
        /// Stores the inputs in the static fields, then picks a path by whether individual
        /// utilities are supplied. Both paths visit each unordered pair once with att1 &lt; att2,
        /// so 5 attributes give 10 pair fits after the baseline.
        /// </summary>
        public static void Search(IEnumerable<Respondent> respondents, IAttributeModel model, IEnumerable<OmittedLevelOption> omittedlevels, int summedattribute, IIndividualUtilities utils, double confidence, IInteractionSearchProgress progress)
        {
            dConfidence = confidence;
            AttributeModel = model;
            OmittedLevels = omittedlevels.ToArray();
            SummedAttribute = summedattribute;
            lstResps = respondents.ToList();
            // Detects the screener from the data rather than from a setting, so one respondent
            // with a screener task turns the parameter on for all of them.
            IncludeScreenerParameter = lstResps.Any(r => r.Tasks.Any(t => t.Type == TaskType.Screener));
            if (utils == null)
            {
                // The baseline fit sets dBaselineLogLikelihood to NaN when estimation fails, so
                // the check below ends the search before any pair is compared against a missing
                // baseline.
                RunScenario(progress);
                if (double.IsNaN(dBaselineLogLikelihood))
                    return;
                for (int att1 = 0; att1 < model.AttributeCount - 1; att1++)
                {
                    for (int att2 = att1 + 1; att2 < model.AttributeCount; att2++)
                    {
                        // Cancellation is polled before each pair fit, never during one except
                        // through the logit progress adapter.
                        if (progress.CheckForCancel())
                            return;
                        RunScenario(progress, att1, att2);
                    }
                }
            }
            else
            {
                // Drops interaction 0, if any, so the main-effects coding below does not include a
                // pair from an earlier run.
                if (AttributeModel.InteractionCount > 0)
                    AttributeModel.RemoveInteraction(0);
                RespondentList<BuildRespondent> lstMainEffects = null;
                RespondentList<BuildRespondent> lstSingleEffect = null;
                // lstMainEffects keeps the full effects-coded designs, which CodeInteraction later
                // reads. lstSingleEffect holds clones of the same respondents, in the same order,
                // whose design is one column of predicted utility.
                GenerateRespsWithMainEffects(utils, out lstMainEffects, out lstSingleEffect);
                // The baseline model has only the single "Main Effects" attribute, which matches
                // the one-column designs in lstSingleEffect.
                var model_only = GenerateAttributeTable(AttributeModel);
                // Screener is off because the screener utility is already folded into the utility
                // column; the omitted-level array holds default values, one per attribute of the
                // small model.
                var provider = new LogitDataProvider(lstSingleEffect, false, model_only, new OmittedLevelOption[model_only.AttributeCount]);
                ReportGridData reportgrid = new ReportGridData();
                double[] dUtils = null;
                double[] dStdErrors = null;
                Dictionary<string, double> parameters = null;
                string strError = string.Empty;
                // Fits the baseline. Its log-likelihood and percent certainty become the reference
                // that every pair fit in the loop below compares against.
                if (Logit.Estimate(provider, LogitProgressAdapter.Create(progress), reportgrid, ref dUtils, ref dStdErrors, ref parameters, ref strError) == LogitResult.Success)
                {
                    var label = "Main Effects";
                    dBaselineLogLikelihood = parameters["LogLikelihood"];
                    dBaselinePctCert = parameters["PctCert"];
                    // The comparison columns are filled with double.Epsilon because the baseline
                    // row has nothing to be compared with.
                    progress.AddReport(label, provider.NumVariables, dBaselineLogLikelihood, double.Epsilon, double.Epsilon, double.Epsilon, reportgrid);
                }
                else
                {
                    var label = "Main Effects";
                    // NaN here is what the loop condition below tests, so a failed baseline fits
                    // no pair.
                    dBaselineLogLikelihood = double.NaN;
                    progress.AddReport(label, provider.NumVariables, double.Epsilon, double.Epsilon, double.Epsilon, double.Epsilon, reportgrid);
                }

                // Cancellation is checked in both loop conditions, so a cancel stops the search
                // before the next pair is fitted. A failed baseline fits no pair. The lists are
                // still disposed afterwards.
                for (int att1 = 0; att1 < model.AttributeCount - 1 && !double.IsNaN(dBaselineLogLikelihood) && !progress.CheckForCancel(); att1++)
                {
                    for (int att2 = att1 + 1; att2 < model.AttributeCount && !progress.CheckForCancel(); att2++)
                    {
                        RunScenario(lstMainEffects, lstSingleEffect, utils, progress, att1, att2);
                    }
                }
                lstMainEffects.Dispose();
                lstSingleEffect.Dispose();
            }
        }

        /// <summary>
        /// Variable count of the re-coded baseline; each pair's degrees of freedom are its own
        /// count minus this.
        /// </summary>
        private static int iNumBaselineVariables = 0;
        /// <summary>
        /// Baseline log-likelihood; NaN marks a failed baseline fit, and both paths stop before
        /// fitting pairs when they see it.
        /// </summary>
        private static double dBaselineLogLikelihood = 0;
        private static double dBaselinePctCert = 0;

        /// <summary>
        /// Fits one logit model on freshly coded respondents. With both attribute arguments at -1
        /// it is the baseline and stores its results. Otherwise it adds the pair's interaction,
        /// compares the fit with the baseline, and charts the pair when it is significant.
        /// </summary>
        private static void RunScenario(IInteractionSearchProgress progress, int iAtt1=-1, int iAtt2=-1)
        {
            var reportgrid = new ReportGridData();
            // Baseline mode is chosen only when both indices are -1; a pair always passes two real
            // indices.
            var isbaseline = iAtt1 == -1 && iAtt2 == -1;

            if (AttributeModel.InteractionCount > 0)
                AttributeModel.RemoveInteraction(0);

            if (!isbaseline)
            {
                // The interaction is added before the coding checks, so a skipped pair still
                // leaves it on the model; the RemoveInteraction(0) at the start of the next call
                // clears it.
                AttributeModel.AddInteraction(iAtt1, iAtt2);

                // Don't attempt to do an interaction with an omitted attribute or a summed price attribute.
                var codingmethod_att1 = AttributeModel.GetAttributeCodingMethod(iAtt1);
                var codingmethod_att2 = AttributeModel.GetAttributeCodingMethod(iAtt2);
                // A skipped pair returns without estimating and without reporting, so it gets no
                // row in the output.
                if (codingmethod_att1 == AttributeCodingMethod.Omitted || codingmethod_att2 == AttributeCodingMethod.Omitted)
                    return;
                if (codingmethod_att1 == AttributeCodingMethod.SummedPrice || codingmethod_att2 == AttributeCodingMethod.SummedPrice)
                    return;
            }
            using (var rl = new RespondentList<BuildRespondent>())
            {
                using (var rw = rl.GetWriter())
                {
                    for (int i = 0; i < lstResps.Count; i++)
                    {
                        string strError = string.Empty;
                        // Codes each respondent with effects coding under the current model,
                        // interaction included; respondents that end up with no tasks are left out
                        // of the fit.
                        var resp = lstResps[i].ToBuildResp(AttributeModel, OmittedLevels, VariableCodingMethod.Effects, SummedAttribute, null, 1.0, IncludeScreenerParameter, EstimationMethod.Logit, ref strError);
                        if (resp.Tasks == null || resp.Tasks.Length == 0)
                            continue;
                        rw.Add(resp);
                    }
                }
                // NumVariables is computed from the model and options here, before estimation, and
                // is what the degrees of freedom use.
                var provider = new LogitDataProvider(rl, IncludeScreenerParameter, AttributeModel, OmittedLevels);
                if (isbaseline)
                {
                    iNumBaselineVariables = provider.NumVariables;
                }

                double[] dUtils = null;
                double[] dStdErrors = null;
                Dictionary<string, double> parameters = null;
                string strError1 = string.Empty;
                if (Logit.Estimate(provider, LogitProgressAdapter.Create(progress), reportgrid, ref dUtils, ref dStdErrors, ref parameters, ref strError1) == LogitResult.Success)
                {
                    var label = "Main Effects";
                    if (isbaseline)
                    {
                        dBaselineLogLikelihood = parameters["LogLikelihood"];
                        dBaselinePctCert = parameters["PctCert"];
                    }
                    else
                    {
                        // Pair rows are labelled "+ A x B" with the attribute labels; the baseline
                        // keeps "Main Effects".
                        label = string.Format("+ {0} x {1}", AttributeModel.GetAttributeLabel(iAtt1), AttributeModel.GetAttributeLabel(iAtt2));
                    }
                    var loglik_diff = double.Epsilon;
                    var chi_sqr = double.Epsilon;
                    var pct_cert_diff = double.Epsilon;
                    if (!isbaseline)
                    {
                        // Likelihood-ratio statistic, twice the absolute log-likelihood gain: a
                        // baseline of -1200.0 and a pair fit of -1190.5 give 19.0.
                        chi_sqr = Math.Abs(parameters["LogLikelihood"] - dBaselineLogLikelihood) * 2;
                        // Degrees of freedom are the extra coded variables the interaction added,
                        // for example 20 against a baseline of 14 gives 6.
                        var df = provider.NumVariables - iNumBaselineVariables;
                        // The result is stored as PValue and tested against dConfidence, so the
                        // code treats it as the p-value of chi_sqr.
                        loglik_diff = Statistics.ChiSquaredC(chi_sqr, df);

                        pct_cert_diff = parameters["PctCert"] - dBaselinePctCert;

                        if (loglik_diff <= dConfidence)
                        {
                            var chartpoint = new InteractionSearchChart();
                            chartpoint.PValue = loglik_diff;
                            double[] att1utils = null, att2utils = null, interactions = null;
                            // Splits the fitted utilities into the two attributes' main-effect
                            // parameters and the trailing interaction terms.
                            ParseEffects(dUtils, iAtt1, iAtt2, out att1utils, out att2utils, out interactions);
                            chartpoint.Attribute1 = AttributeModel.GetAttributeLabel(iAtt1);
                            chartpoint.Levels1 = AttributeModel.GetAttributeLevelLabels(iAtt1).ToArray();
                            chartpoint.Attribute2 = AttributeModel.GetAttributeLabel(iAtt2);
                            chartpoint.Levels2 = AttributeModel.GetAttributeLevelLabels(iAtt2).ToArray();

                            var att1method = AttributeModel.GetAttributeCodingMethod(iAtt1);
                            var att2method = AttributeModel.GetAttributeCodingMethod(iAtt2);

                            // Both piecewise: the grid is one cell per pair of segment parameters,
                            // and interactions is read in row-major order. With 3 and 2
                            // parameters, cell (1,0) uses interactions[1*2+0] = interactions[2].
                            if (att1method == AttributeCodingMethod.Piecewise && att2method == AttributeCodingMethod.Piecewise)
                            {
                                chartpoint.Effects = new double[att1utils.Length, att2utils.Length];
                                int iIndex = 0;
                                for (int l1 = 0; l1 < att1utils.Length; l1++)
                                {
                                    for (int l2 = 0; l2 < att2utils.Length; l2++)
                                    {
                                        chartpoint.Effects[l1, l2] = att1utils[l1] + att2utils[l2] + interactions[iIndex++];
                                    }
                                }
                            }
                            else if (att1method == AttributeCodingMethod.Piecewise)
                            {
                                chartpoint.Effects = new double[att1utils.Length, chartpoint.Levels2.Length];
                                int iCounter = 0;
                                for (int l1 = 0; l1 < chartpoint.Effects.RowCount(); l1++)
                                {
                                    for (int l2 = 0; l2 < chartpoint.Effects.ColumnCount(); l2++)
                                    {
                                        chartpoint.Effects[l1, l2] =
                                            att1utils[l1] +
                                            (att2utils[0] + interactions[iCounter]) * AttributeModel.GetAttributeLevelValue(iAtt2, l2, att2method == AttributeCodingMethod.Linear);
                                    }
                                    iCounter++;
                                }
                            }
                            else if (att2method == AttributeCodingMethod.Piecewise)
                            {
                                chartpoint.Effects = new double[chartpoint.Levels1.Length, att2utils.Length];
                                for (int l1 = 0; l1 < chartpoint.Effects.RowCount(); l1++)
                                {
                                    int iCounter = 0;
                                    for (int l2 = 0; l2 < chartpoint.Effects.ColumnCount(); l2++)
                                    {
                                        chartpoint.Effects[l1, l2] =
                                            (att1utils[0] + interactions[iCounter++]) *
                                            AttributeModel.GetAttributeLevelValue(iAtt1, l1, att1method == AttributeCodingMethod.Linear) + att2utils[l2];
                                    }
                                }
                            }
                            else
                            {
                                chartpoint.Effects = new double[chartpoint.Levels1.Length, chartpoint.Levels2.Length];
                                for (int l1 = 0; l1 < chartpoint.Effects.RowCount(); l1++)
                                {
                                    for (int l2 = 0; l2 < chartpoint.Effects.ColumnCount(); l2++)
                                    {
                                        chartpoint.Effects[l1, l2] =
                                            att1utils[0] * AttributeModel.GetAttributeLevelValue(iAtt1, l1, att1method == AttributeCodingMethod.Linear) +
                                            att2utils[0] * AttributeModel.GetAttributeLevelValue(iAtt2, l2, att2method == AttributeCodingMethod.Linear) +
                                            interactions[0] * AttributeModel.GetAttributeLevelValue(iAtt1, l1, att1method == AttributeCodingMethod.Linear) * AttributeModel.GetAttributeLevelValue(iAtt2, l2, att2method == AttributeCodingMethod.Linear);
                                    }
                                }
                            }
                            progress.AddChart(chartpoint);
                        }
                    }
                    // Every successful fit is reported, whether or not it was significant enough
                    // to be charted.
                    progress.AddReport(label, provider.NumVariables, parameters["LogLikelihood"], chi_sqr, loglik_diff, pct_cert_diff, reportgrid);
                }
                else
                {
                    var label = "Main Effects";
                    if (isbaseline)
                    {
                        // Both baseline values become NaN, so Search stops before fitting any
                        // pair.
                        dBaselineLogLikelihood = double.NaN;
                        dBaselinePctCert = double.NaN;
                    }
                    else
                    {
                        label = string.Format("+ {0} x {1}", AttributeModel.GetAttributeLabel(iAtt1), AttributeModel.GetAttributeLabel(iAtt2));
                    }
                    // A failed fit still gets a report row, with double.Epsilon in every statistic
                    // column.
                    progress.AddReport(label, provider.NumVariables, double.Epsilon, double.Epsilon, double.Epsilon, double.Epsilon, reportgrid);
                }
            }
        }

        /// <summary>
        /// Fits one pair on the collapsed data. It clones each single-effect respondent and appends
        /// to every task the products of the pair's coded columns, taken from the matching
        /// main-effects task. Index i pairs the two lists, which holds because lstSingleEffect was
        /// built by cloning lstMainEffects in order.
        /// </summary>
        private static void RunScenario(RespondentList<BuildRespondent> lstMainEffects, RespondentList<BuildRespondent> lstSingleEffect, IIndividualUtilities utils, IInteractionSearchProgress progress, int iAtt1, int iAtt2)
        {
            var codingmethod_att1 = AttributeModel.GetAttributeCodingMethod(iAtt1);
            var codingmethod_att2 = AttributeModel.GetAttributeCodingMethod(iAtt2);
            // Omitted and summed-price attributes are skipped here as in the re-coding path; they
            // get no fit and no report row.
            if (codingmethod_att1 == AttributeCodingMethod.Omitted || codingmethod_att2 == AttributeCodingMethod.Omitted)
                return;
            if (codingmethod_att1 == AttributeCodingMethod.SummedPrice || codingmethod_att2 == AttributeCodingMethod.SummedPrice)
                return;

            // The pair model has the "Main Effects" attribute followed by one attribute per
            // appended product column, in the order CodeInteraction writes them.
            var model_only = GenerateAttributeTable(AttributeModel, iAtt1, iAtt2);
            
            var reportgrid = new ReportGridData();

            // The helper maps an attribute and a parameter number to a column of the full
            // main-effects design.
            var indexhelper = EffectsParameterIndexHelper.Create(AttributeModel);
            using (var rl = new RespondentList<BuildRespondent>())
            {
                using (var rw = rl.GetWriter())
                {
                    for (int i = 0; i < lstSingleEffect.Count; i++)
                    {
                        var resp = lstSingleEffect[i].Clone();
                        if (resp.Tasks == null || resp.Tasks.Length == 0)
                            continue;
                        for (int t = 0; t < resp.Tasks.Length; t++)
                        {
                            // Each task becomes [predicted utility | product columns], so only the
                            // column weight and the interaction weights are estimated.
                            resp.Tasks[t].X = resp.Tasks[t].X.ConcatColumns(CodeInteraction(indexhelper, lstMainEffects[i].Tasks[t], iAtt1, iAtt2));
                        }
                        rw.Add(resp);
                    }
                }
                var provider = new LogitDataProvider(rl, false, model_only, new OmittedLevelOption[model_only.AttributeCount]);
                double[] dUtils = null;
                double[] dStdErrors = null;
                Dictionary<string, double> parameters = null;
                string strError = string.Empty;
                if (Logit.Estimate(provider, LogitProgressAdapter.Create(progress), reportgrid, ref dUtils, ref dStdErrors, ref parameters, ref strError) == LogitResult.Success)
                {
                    var label = "Main Effects";
                    
                    label = string.Format("+ {0} x {1}", AttributeModel.GetAttributeLabel(iAtt1), AttributeModel.GetAttributeLabel(iAtt2));

                    var loglik_diff = double.Epsilon;
                    var chi_sqr = double.Epsilon;
                    var pct_cert_diff = double.Epsilon;

                    chi_sqr = Math.Abs(parameters["LogLikelihood"] - dBaselineLogLikelihood) * 2;
                    
                    // Degrees of freedom are the variable count less one for the baseline's
                    // utility column. A 4-level piecewise attribute crossed with a linear one
                    // appends 3 columns, which gives 3.
                    var degrees_of_freedom = provider.NumVariables - 1;

                    loglik_diff = Statistics.ChiSquaredC(chi_sqr, degrees_of_freedom);

                    pct_cert_diff = parameters["PctCert"] - dBaselinePctCert;

                    // Unlike the re-coding path, this path adds no chart, whatever the p-value.
                    progress.AddReport(label, provider.NumVariables, parameters["LogLikelihood"], chi_sqr, loglik_diff, pct_cert_diff, reportgrid);
                }
                else
                {
                    var label = "Main Effects";

                    label = string.Format("+ {0} x {1}", AttributeModel.GetAttributeLabel(iAtt1), AttributeModel.GetAttributeLabel(iAtt2));
                    
                    progress.AddReport(label, provider.NumVariables, double.Epsilon, double.Epsilon, double.Epsilon, double.Epsilon, reportgrid);
                }
            }
        }

        /// <summary>
        /// Walks the utility vector in attribute order, using each attribute's effects-coded
        /// parameter count. It copies the two chosen attributes' blocks and skips the rest, and
        /// whatever remains after the last attribute is returned as the interaction terms.
        /// </summary>
        private static void ParseEffects(double[] adUtilities, int iAtt1, int iAtt2, 
            out double[] adAtt1Utils, out double[] adAtt2Utils, out double[] adInteractions)
        {
            // Baseline indices make no sense here, since there is no pair to extract.
            if (iAtt1 == -1 && iAtt2 == -1)
                throw new Exception();

            int index = 0;

            adAtt1Utils = null;
            adAtt2Utils = null;

            for (int att = 0; att < AttributeModel.AttributeCount; att++)
            {
                if (att == iAtt1)
                {
                    adAtt1Utils = new double[AttributeModel.GetCodedParameterCount(att, VariableCodingMethod.Effects, attr_interaction_mains: true)];
                    for (int i = 0; i < adAtt1Utils.Length; i++)
                    {
                        adAtt1Utils[i] = adUtilities[index++];
                    }
                }
                else if (att == iAtt2)
                {
                    adAtt2Utils = new double[AttributeModel.GetCodedParameterCount(att, VariableCodingMethod.Effects, attr_interaction_mains: true)];
                    for (int i = 0; i < adAtt2Utils.Length; i++)
                    {
                        adAtt2Utils[i] = adUtilities[index++];
                    }
                }
                else
                {
                    // Blocks of the other attributes are only skipped, so index stays aligned with
                    // the coded layout.
                    index += AttributeModel.GetCodedParameterCount(att, VariableCodingMethod.Effects, attr_interaction_mains: true);
                }
            }

            var interactions = new List<double>();
            // Everything past the main-effect blocks is taken as interaction terms, in the order
            // the coding produced them.
            while (index < adUtilities.Length)
            {
                interactions.Add(adUtilities[index++]);
            }
            adInteractions = interactions.ToArray();
        }

        /// <summary>
        /// Builds the small model for the collapsed-data fits. A piecewise attribute contributes
        /// the labels of all but its last level, and any other attribute contributes its own label.
        /// The pair labels are their cross product, so a 4-level piecewise attribute crossed with a
        /// linear one adds 3 attributes after "Main Effects".
        /// </summary>
        private static IAttributeModel GenerateAttributeTable(IAttributeModel originalmodel, int iAtt1 = -1, int iAtt2 = -1)
        {
            var model_only = new AttributeModel();
            model_only.AddAttribute("Main Effects", VariableDataType.Categorical, AttributeCodingMethod.Categorical, AttributeRankOrder.None);

            if (iAtt1 != -1 && iAtt2 != -1)
            {
                string[] att1vals = null;
                if (originalmodel.GetAttributeCodingMethod(iAtt1) == AttributeCodingMethod.Piecewise)
                {
                    att1vals = originalmodel.GetAttributeLevelLabels(iAtt1).Take(originalmodel.GetAttributeLevelCount(iAtt1) - 1).ToArray();
                }
                else
                {
                    att1vals = new string[] { originalmodel.GetAttributeLabel(iAtt1) };
                }
                string[] att2vals = null;
                if (originalmodel.GetAttributeCodingMethod(iAtt2) == AttributeCodingMethod.Piecewise)
                {
                    att2vals = originalmodel.GetAttributeLevelLabels(iAtt2).Take(originalmodel.GetAttributeLevelCount(iAtt2) - 1).ToArray();
                }
                else
                {
                    att2vals = new string[] { originalmodel.GetAttributeLabel(iAtt2) };
                }

                foreach (var att1 in att1vals)
                {
                    foreach (var att2 in att2vals)
                    {
                        model_only.AddAttribute(string.Format("{0} x {1}", att1, att2), VariableDataType.Categorical, AttributeCodingMethod.Categorical, AttributeRankOrder.None);
                    }
                }
            }

            return model_only;
        }

        /// <summary>
        /// First codes every respondent in full. It then clones each one and maps its individual
        /// utilities onto the design columns. Each task's design is multiplied by that vector, the
        /// summed attribute's level utility is added, and the design is replaced by that single
        /// utility column.
        /// </summary>
        private static void GenerateRespsWithMainEffects(IIndividualUtilities utils, out RespondentList<BuildRespondent> lstMainEffects, out RespondentList<BuildRespondent> lstSingleEffect)
        {
            lstMainEffects = new RespondentList<BuildRespondent>();
            using (var rw = lstMainEffects.GetWriter())
            {
                for (int i = 0; i < lstResps.Count; i++)
                {
                    string strError = string.Empty;
                    var resp = lstResps[i].ToBuildResp(AttributeModel, OmittedLevels, VariableCodingMethod.Effects, SummedAttribute, null, 1.0, IncludeScreenerParameter, EstimationMethod.Logit, ref strError);
                    if (resp.Tasks == null || resp.Tasks.Length == 0)
                        continue;
                    rw.Add(resp);
                }
            }
            lstSingleEffect = new RespondentList<BuildRespondent>();
            using (var rw = lstSingleEffect.GetWriter())
            {
                for (int i = 0; i < lstMainEffects.Count; i++)
                {
                    var resp = lstMainEffects[i].Clone();
                    // Individual utilities are looked up by respondent ID, so the utility source
                    // must hold every coded respondent.
                    var rec = utils.GetRespondent(resp.ID);
                    // One weight per design column; columns that are never filled, such as the
                    // summed attribute's, stay 0 and drop out of the product.
                    var newutils = new double[resp.Tasks.First().X.ColumnCount()];
                    IReadOnlyList<double> subAttrUtilities = null;
                    int iSubStartCount = 0;
                    int iParameterIndex = 0;
                    int iNewUtilityCounter = 0;
                    int iOriginalUtilityCounter = 0;

                    // The utility source holds one value per level for piecewise and summed
                    // attributes and one value for the others. originalCounter walks that layout
                    // while newCounter walks the design columns.
                    for (int iAtt = 0; iAtt < AttributeModel.AttributeCount; iAtt++)
                    {
                        // The summed attribute puts no weights into newutils. Its start column and
                        // level utilities are saved for the separate lookup below, and only the
                        // column counter is advanced, by levels-1 for piecewise or summed price
                        // and by 1 for linear or log-linear.
                        if (SummedAttribute == iAtt)
                        {
                            iSubStartCount = iOriginalUtilityCounter;
                            iParameterIndex = iNewUtilityCounter;
                            subAttrUtilities = rec.Utilities.Subset(iSubStartCount, AttributeModel.GetAttributeLevelCount(iAtt));

                            iOriginalUtilityCounter += AttributeModel.GetAttributeLevelCount(iAtt);
                            if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Piecewise
                                || AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.SummedPrice)
                            {
                                iNewUtilityCounter += AttributeModel.GetAttributeLevelCount(iAtt) - 1;
                            }
                            else if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Linear 
                                || AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.LogLinear)
                            {
                                iNewUtilityCounter += 1;
                            }
                            else if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Categorical)
                            {
                                // Categorical coding gives no per-row value that can be matched
                                // back to a level, so it is rejected.
                                throw new Exception("Summed price cannot use this attribute coding in interaction search.");
                            }
                        }
                        else
                        {
                            if (AttributeModel.GetAttributeCodingMethod(iAtt) == AttributeCodingMethod.Piecewise)
                            {
                                for (int i2 = 0; i2 < AttributeModel.GetAttributeLevelCount(iAtt) - 1; i2++)
                                {
                                    newutils[iNewUtilityCounter++] = rec.Utilities[iOriginalUtilityCounter++];
                                }
                                //need to discard reference level when extracting main effects
                                iOriginalUtilityCounter++;
                            }
                            else if (AttributeModel.GetAttributeCodingMethod(iAtt) != AttributeCodingMethod.Omitted)
                            {
                                newutils[iNewUtilityCounter++] = rec.Utilities[iOriginalUtilityCounter++];
                            }
                        }
                    }
                    if (IncludeScreenerParameter)
                    {
                        // The screener utility is taken as the source's last value and put in the
                        // design's last column.
                        newutils[newutils.Length - 1] = rec.Utilities.Last();
                    }
                    for (int t = 0; t < resp.Tasks.Length; t++)
                    {
                        var task = resp.Tasks[t];
                        // Each alternative's utility is its design row times the weight vector.
                        var fullutils = MatrixMath.Multiply(task.X, newutils);
                        if (SummedAttribute != -1)
                        {
                            if (AttributeModel.GetAttributeCodingMethod(SummedAttribute) == AttributeCodingMethod.SummedPrice)
                            {
                                // For summed price, the row's segment columns are added and passed
                                // to ToLevelCode with the level values rescaled as piecewise
                                // terms. The result goes to ToLevelValue with the attribute's
                                // level utilities, and the value returned is added to the row.
                                var doubles2 = AttributeModel.GetAttributeLevelValues(SummedAttribute).Select(v => RescalePiecewiseTerm(SummedAttribute, v)).ToArray();
                                for (int l = 0; l < task.X.RowCount(); l++)
                                {
                                    var level_value = (task.X[l].Subset(iParameterIndex, AttributeModel.GetAttributeLevelCount(SummedAttribute) - 1)).Sum().ToLevelCode(doubles2);
                                    fullutils[l] += level_value.ToLevelValue(subAttrUtilities);
                                }
                            }
                            else if (AttributeModel.GetAttributeCodingMethod(SummedAttribute) == AttributeCodingMethod.Linear)
                            {
                                // Same lookup for a linear summed attribute, using its single
                                // coded column and the linear level codes.
                                var doubles2 = AttributeModel.GetAttributeLevelValues(SummedAttribute).Select(v => CodeLinearLevel(SummedAttribute, v)).ToArray();
                                for (int l = 0; l < task.X.RowCount(); l++)
                                {
                                    var level_value = task.X[l][iParameterIndex].ToLevelCode(doubles2);
                                    fullutils[l] += level_value.ToLevelValue(subAttrUtilities);
                                }
                            }
                            else if (AttributeModel.GetAttributeCodingMethod(SummedAttribute) == AttributeCodingMethod.LogLinear)
                            {
                                // Same lookup for a log-linear summed attribute, using the
                                // log-linear level codes.
                                var doubles2 = AttributeModel.GetAttributeLevelValues(SummedAttribute).Select(v => CodeLogLinearLevel(SummedAttribute, v)).ToArray();
                                for (int l = 0; l < task.X.RowCount(); l++)
                                {
                                    var level_value = task.X[l][iParameterIndex].ToLevelCode(doubles2);
                                    fullutils[l] += level_value.ToLevelValue(subAttrUtilities);
                                }
                            }
                        }
                        // The task's design is replaced by an n-by-1 matrix, so later steps see
                        // one predictor per alternative.
                        task.X = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.X.RowCount(), 1);
                        for (int l = 0; l < task.X.RowCount(); l++)
                        {
                            task.X[l][0] = fullutils[l];
                        }
                    }
                    rw.Add(resp);
                }
            }
        }

        /// <summary>
        /// Builds the interaction columns for one task as products of the two attributes' coded
        /// columns. A piecewise attribute has levels-1 columns and any other has one, with i outer
        /// and j inner. A 3-level piecewise attribute and a linear one give c1*p and c2*p.
        /// </summary>
        private static double[][] CodeInteraction(EffectsParameterIndexHelper indexhelper, BuildRespondent.Task task, int iAtt1, int iAtt2)
        {
            var len1 = 1;
            if (AttributeModel.GetAttributeCodingMethod(iAtt1) == AttributeCodingMethod.Piecewise)
                len1 = AttributeModel.GetAttributeLevelCount(iAtt1) - 1;
            var len2 = 1;
            if (AttributeModel.GetAttributeCodingMethod(iAtt2) == AttributeCodingMethod.Piecewise)
                len2 = AttributeModel.GetAttributeLevelCount(iAtt2) - 1;

            var newX = BRASATEC.CollectionExtensions.AllocateMatrix<double>(task.X.RowCount(), len1 * len2);

            // Only the first column of each attribute is looked up; the attribute's other columns
            // are taken to follow it directly.
            var indexatt1 = indexhelper.GetIndex(iAtt1, 0);
            var indexatt2 = indexhelper.GetIndex(iAtt2, 0);

            for (int r = 0; r < newX.RowCount(); r++)
            {
                var idx = 0;
                for (int i = 0; i < len1; i++)
                {
                    for (int j = 0; j < len2; j++)
                    {
                        newX[r][idx] = task.X[r][indexatt1 + i] * task.X[r][indexatt2 + j];
                        idx++;
                    }
                }
            }
            return newX;
        }

        /// <summary>
        /// Maps a level value linearly onto -1..1 over the attribute's range. With min 10 and max
        /// 30, 20 gives 0 and 30 gives 1. A level of 0 returns 0 before the range check, and values
        /// outside the range throw.
        /// </summary>
        private static double CodeLinearLevel(int att, double level)
        {
            if (level == 0)
                return 0;

            var min = double.MaxValue;
            var max = double.MinValue;
            double d = level;
            int nLevels = AttributeModel.GetAttributeLevelCount(att);

            min = AttributeModel.GetAttributeLevelValues(att).Min();
            max = AttributeModel.GetAttributeLevelValues(att).Max();

            if ((d < min) || (d > max))
            {
                throw new Exception(string.Format("There is an extrapolated value of {0:F2} for attribute {1}.", d, att + 1));
            }

            d = (2 * (d - min) / (max - min)) - 1;
            return d;
        }

        /// <summary>
        /// Centres the natural log of the value on the mean of log(min) and log(max). With min 1
        /// and max 100, 10 gives ln 10 - ln 100 / 2 = 0. A level of 0 returns 0 before the
        /// positivity check.
        /// </summary>
        private static double CodeLogLinearLevel(int att, double level)
        {
            if (level == 0)
                return 0;

            var min = double.MaxValue;
            var max = double.MinValue;
            double d = level;
            int nLevels = AttributeModel.GetAttributeLevelCount(att);

            min = AttributeModel.GetAttributeLevelValues(att).Min();
            max = AttributeModel.GetAttributeLevelValues(att).Max();

            if ((d <= 0) || (min <= 0) || (max <= 0))
            {
                throw new Exception(string.Format("A value specified for a log-linear attribute is less than or equal to zero, which cannot be evaluated."));
            }
            if ((d < min) || (d > max))
            {
                throw new Exception(string.Format("There is an extrapolated value of {0:F2} for attribute {1}.", d, att + 1));
            }

            d = Math.Log(d) - ((Math.Log(max) + Math.Log(min)) / 2);
            return d;
        }

        /// <summary>
        /// Maps a value onto -count..count, where count is levels-1. For 4 levels valued 0..30,
        /// count is 3, so 0 gives -3, 10 gives -1 and 30 gives 3.
        /// </summary>
        private static double RescalePiecewiseTerm(int att, double value)
        {
            var count = AttributeModel.GetAttributeLevelCount(att) - 1.0;

            var min = AttributeModel.GetAttributeLevelValues(att).Min();
            var max = AttributeModel.GetAttributeLevelValues(att).Max();

            return (2 * (value - min) * count / (max - min)) - (count);
        }

        /// <summary>
        /// Rescales the value and splits it into levels-1 segment terms over the rescaled level
        /// points. The first term is not offset and later ones are measured from their segment
        /// start. For points -3,-1,1,3, a value of 15 rescales to 0 and gives [-1, 1, 0].
        /// </summary>
        private static IEnumerable<double> CodePiecewiseTerms(int att, double value)
        {
            var levelcount = AttributeModel.GetAttributeLevelCount(att);
            var levelvalues = AttributeModel.GetAttributeLevelValues(att).Select(v => RescalePiecewiseTerm(att, v)).ToArray();
            var d = RescalePiecewiseTerm(att, value);

            if (d < levelvalues.Min())
            {
                throw new Exception(string.Format("A value of {0:F2} was specified for a piecewise attribute.  The minimum value is {1:F2}.", value, AttributeModel.GetAttributeLevelValues(att).Min()));
            }
            if (d > levelvalues.Max())
            {
                throw new Exception(string.Format("There is an extrapolated value of {0:F2} for attribute {1}.", d, att + 1));
            }

            var ret_val = new double[levelcount - 1];
            for (int i = 0; i < ret_val.Length; ++i)
            {
                // Segments above the value stay 0, since the loop stops at the first point past d.
                if (d < levelvalues[i])
                    break;

                ret_val[i] = Math.Min(d, levelvalues[i + 1]);

                if (i > 0)
                    ret_val[i] -= levelvalues[i];
            }
            return ret_val;
        }

        /// <summary>
        /// Feeds a respondent list and model to the logit engine. NumVariables is the model's
        /// effects-coded parameter count, plus one for each non-omitted, unranked attribute whose
        /// option is WorstLevelsOmitted, plus one for the screener. The options list therefore
        /// needs at least one entry per attribute.
        /// </summary>
        class LogitDataProvider : ILogitDataProvider, ILogitSettings
        {
            IAttributeModel model;
            RespondentList<BuildRespondent> lstResps;
            public LogitDataProvider(RespondentList<BuildRespondent> resps, bool bIncludeScreener, IAttributeModel model, IEnumerable<OmittedLevelOption> omittedlevels)
            {
                lstResps = resps;
                IncludeScreenerParameter = bIncludeScreener;
                this.model = model;
                this.OmittedLevels = omittedlevels.ToArray();
                var iNumVars = this.model.GetCodedParameterCount(VariableCodingMethod.Effects);
                for (int i = 0; i < this.model.AttributeCount; i++)
                {
                    if (this.model.GetAttributeCodingMethod(i) != AttributeCodingMethod.Omitted
                        && this.model.GetAttributeRankOrder(i) == AttributeRankOrder.None
                        && OmittedLevels.ToArray()[i] == OmittedLevelOption.WorstLevelsOmitted)
                    {
                        iNumVars++;
                    }
                }
                if (bIncludeScreener)
                    iNumVars++;
                this.NumVariables = iNumVars;
            }
            public IAttributeModel AttributeModel
            {
                get { return model; }
            }
            public IEnumerable<OmittedLevelOption> OmittedLevels { get; private set; }
            public int NumVariables { get; private set; }
            public bool IncludeScreenerParameter { get; private set; }
            public int SummedAttribute { get; private set; }
            public int NumRespondents { get { return lstResps.Count; } }
            public BuildRespondent GetRespondent(int idx)
            {
                return lstResps[idx];
            }
            public LogitReportDetail ReportDetail
            {
                get { return LogitReportDetail.Standard; }
            }
            /// <summary>
            /// Fixed estimation settings: step 1.0, at most 100 iterations, convergence limit
            /// 1e-05, and no constraints.
            /// </summary>
            public double StepValue { get { return 1.0; } }
            public int MaxIterations { get { return 100; } }
            public double ConvergenceLimit { get { return 1e-05; } }
            public IEnumerable<Constraint> Constraints { get { return null; } }
        }
        /// <summary>
        /// Passes logit progress, messages and cancellation through to the search's progress
        /// object. HideProgress does nothing, so a single fit cannot hide the search's display.
        /// </summary>
        class LogitProgressAdapter : ILogitProgress
        {
            IInteractionSearchProgress progress;
            /// <summary>
            /// The constructor is private, so instances are made only through Create, which sets
            /// the wrapped progress object.
            /// </summary>
            LogitProgressAdapter() { }
            public static LogitProgressAdapter Create(IInteractionSearchProgress progress)
            {
                return new LogitProgressAdapter() { progress = progress };
            }
            public void ShowProgress()
            {
                progress.ShowProgress();
            }
            public void AddMessage(string strText, double dProgress)
            {
                progress.AddMessage(strText, dProgress);
            }
            public bool CheckForCancel()
            {
                return progress.CheckForCancel();
            }
            public void HideProgress() { }
        }
    }
}
