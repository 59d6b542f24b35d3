/*
 * Builds a 16:9 Spire.Presentation deck from a conjoint exercise, one named utility run and a set
 * of scenario simulation results. Create adds slide groups in a fixed order, each switched on by a
 * flag in the settings view model: attribute and level lists, per-attribute utility charts, an
 * importance chart, reminder text, scenario tables, base-case comparison tables and scenario share
 * charts. Create gathers and reshapes the numbers, and private slide extension methods lay out
 * text, numbered lists, bar charts and tables inside rectangles built from the shared padding and
 * title constants. AddNewSlide reads a static flag that Create must reset before it adds any
 * slide.
 */
namespace BRASATEC.Windows.Simulation.Conjoint
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
using System.Threading;
    using BRASATEC.Analysis;
    using BRASATEC.Analysis.Simulation;
    using BRASATEC.Analysis.Simulation.Conjoint;
    using BRASATEC.Data;
    using BRASATEC.Data.Conjoint;
    using Spire.Presentation;
    using Spire.Presentation.Charts;
    using Spire.Presentation.Drawing;
    using ShapeType = Spire.Presentation.ShapeType;
    using TableStylePreset = Spire.Presentation.TableStylePreset;
    using TextAlignmentType = Spire.Presentation.TextAlignmentType;
    using TextAnchorType = Spire.Presentation.TextAnchorType;
    using TextAutofitType = Spire.Presentation.TextAutofitType;
    using TextCharacterProperties = Spire.Presentation.TextCharacterProperties;
    using TextParagraph = Spire.Presentation.TextParagraph;

    /// <summary>
    /// Handles the calculation and export of Conjoint data to PowerPoint.
    /// </summary>
    internal static class PowerPointReportGenerator
    {
        /// <summary>
        /// Every content rectangle comes from these values. A title box sits at (20, 20) with width
        /// W - 40 and height 80. A body box starts at y = 100 with height H - 140, which leaves 40
        /// below it, where W and H are the slide size.
        /// </summary>
        private const int SLIDEPADDING = 20;
        private const int TITLEHEIGHT = 80;
        /// <summary>
        /// Font heights: titles from AddTextArea use the larger one, and numbered list items use
        /// the smaller one.
        /// </summary>
        private const float TITLEFONTHEIGHT = 48.0f;
        private const float TEXTFONTHEIGHT = 36.0f;

        /// <summary>
        /// Series fill colours, picked by series index modulo the array length, so a sixteenth
        /// series takes the first colour again.
        /// </summary>
        private static readonly string[] GRAPHCOLORS = new[] { "#6699cc", "#ff6633", "#999999", "#ffcc00", "#3366cc", "#669933", "#336699", "#993300", "#666666", "#996600", "#333366", "#336633", "#6699cc", "#ff9966", "#cccccc" };

        /// <summary>
        /// Shared between Create and AddNewSlide: while true, the next slide request returns the
        /// presentation's existing first slide instead of appending one. Create sets it back to
        /// true at the start of each report.
        /// </summary>
        private static bool firsttime = true;

        /// <summary>
        /// Creates a report from a utility run and simulation scenarios.
        /// </summary>
        /// <param name="exercise">The conjoint exercise.</param>
        /// <param name="demographics">The demographic provider.</param>
        /// <param name="utilityrun">The label of an existing utility run.</param>
        /// <param name="scenarioresults">The dictionary of scenario simulation results.</param>
        /// <param name="settingsvm">The report settings.</param>
        /// <returns>A formatted PowerPoint presentation.</returns>
        public static Presentation Create(
            IConjointExerciseInfo exercise,
            IDemographicProvider demographics,
            string utilityrun,
            Dictionary<string, PowerPointReportItem> scenarioresults,
            PowerPointReportSettingsViewModel settingsvm)
        {
            // Reset before any slide is requested, so the first section that runs in this report
            // writes onto Slides[0] rather than leaving it blank.
            firsttime = true;

            Presentation presentation = new Presentation();
            // Every rectangle below is computed from this size, so the layout follows the 16:9
            // dimensions set here.
            presentation.SlideSize.Type = SlideSizeType.Screen16x9;
            var size = presentation.SlideSize.Size;

            // Attribute labels in exercise index order. They serve as the summary list, the row
            // labels of the importance chart, and the leading columns of the scenario definition
            // tables.
            var attribontology = new List<string>();
            for (var a = 0; a < exercise.AttributeInfo.AttributeCount; a++)
            {
                attribontology.Add(exercise.AttributeInfo.GetAttributeLabel(a));
            }

            if (settingsvm.IncludeAttributeSummary)
            {
                var s = presentation.AddNewSlide();
                s.AddTextArea("Attributes", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                s.AddNumberedList(attribontology, new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING));
            }

            // One slide per attribute, titled with the attribute label. The level list is only
            // added when the attribute has at least one level label, so a level-less attribute
            // gets a title-only slide.
            if (settingsvm.IncludeLevelSummaries)
            {
                for (var a = 0; a < exercise.AttributeInfo.AttributeCount; a++)
                {
                    var s = presentation.AddNewSlide();
                    s.AddTextArea(exercise.AttributeInfo.GetAttributeLabel(a), new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                    var levelLabels = exercise.AttributeInfo.GetAttributeLevelLabels(a);
                    if (levelLabels.Count() > 0)
                    {
                        s.AddNumberedList(exercise.AttributeInfo.GetAttributeLevelLabels(a), new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING));
                    }
                }
            }

            // Importances per segment label, each scaled to percent. The utilities section fills
            // this when it runs, and the importances section only recomputes it when it is still
            // empty.
            var resultimportances = new Dictionary<string, double[]>();

            if (settingsvm.IncludeUtilities)
            {
                // The run is disposed when the block ends, so every use of it, including the
                // synchronous report build, happens inside this using.
                using (var run = exercise.UtilityManager.GetRun(utilityrun))
                {
                    // Individual runs are split into segments and averaged. Aggregate runs give
                    // one "Total" series. A run of any other type adds no utility slides and
                    // leaves the importances empty here.
                    if (run is IIndividualUtilities)
                    {
                        var ii = run as IIndividualUtilities;

                        // Get segmentation
                        ISegmentationProvider segmentation = null;
                        // With no segment options, or none checked, the default segment provider
                        // is used. Otherwise segments come from the demographics for the checked
                        // options.
                        if (settingsvm.SegmentOptions.Count == 0 || settingsvm.SegmentOptions.All(v => v.IsChecked == false))
                        {
                            segmentation = new DefaultSegmentProvider();
                        }
                        else
                        {
                            segmentation = new SegmentationProvider(demographics, settingsvm.SegmentOptions);
                        }

                        // Get weighting
                        IRespondentWeightingProvider weighting = null;
                        // Weighting falls back to the default provider when there are no weight
                        // options or the checked one is named "None". Single requires exactly one
                        // checked option and throws InvalidOperationException if none or several
                        // are checked.
                        if (settingsvm.WeightOptions == null ||
                            settingsvm.WeightOptions.Count == 0 ||
                            settingsvm.WeightOptions.Single(v => v.IsChecked == true).Name == "None")
                        {
                            weighting = new DefaultRespondentWeightingProvider();
                        }
                        else
                        {
                            weighting = new RespondentWeightingProvider(
                                demographics,
                                settingsvm.WeightOptions.Single(v => v.IsChecked == true).Name);
                        }

                        // Create individual report
                        IAttributeModel attributemodel = exercise.AttributeInfo.MergeModels(ii.GetAttributeModel());
                        var none = ii.ContainsNoneParameter;
                        // The asynchronous report build is blocked on synchronously.
                        // GetAwaiter().GetResult() rethrows the task's own exception rather than
                        // an AggregateException.
                        var indreport = AverageUtilityReportInfo.CreateAsync(
                            ii,
                            CancellationToken.None,
                            exercise.AttributeInfo.ToAttributeTable(),
                            segmentation,
                            weighting).GetAwaiter().GetResult();

                        var segmentlabels = indreport.SegmentLabels;
                        // An "Other" segment with zero respondents is dropped from the labels, so
                        // it gets no chart column or importance entry. The report's dictionary
                        // itself is left unchanged.
                        if (segmentlabels.Contains("Other") && indreport.SegmentedUtilityReports["Other"].RespondentCount == 0)
                        {
                            segmentlabels = segmentlabels.Where(l => l != "Other").ToArray();
                        }

                        // Gather utilities
                        var resultutilities = new Dictionary<string, double[][]>();
                        // The average utilities for each segment come back as one flat vector,
                        // which is cut into one slice per attribute. Categorical and BTL
                        // attributes take one value per level, and any other coding takes a single
                        // value. For example, with 3 categorical levels, then one linear
                        // attribute, then 2 BTL levels, the slices are [0..2], [3] and [4..5], and
                        // u ends at 6. Entries past u are not used here.
                        foreach (var segment in segmentlabels)
                        {
                            double[] utilities;
                            double[] accuracy;
                            // The scaling method from the settings is applied by the segment
                            // report before slicing.
                            indreport.SegmentedUtilityReports[segment].GetAverageUtilities(settingsvm.ScalingMethod, out utilities, out accuracy);
                            var att2utilities = new double[attributemodel.AttributeCount][];
                            var u = 0;
                            for (var aa = 0; aa < attributemodel.AttributeCount; aa++)
                            {
                                switch (attributemodel.GetAttributeCodingMethod(aa))
                                {
                                    case AttributeCodingMethod.Categorical:
                                    case AttributeCodingMethod.BTL:
                                        att2utilities[aa] = utilities.Skip(u).Take(attributemodel.GetAttributeLevelCount(aa)).ToArray();
                                        u += attributemodel.GetAttributeLevelCount(aa);
                                        break;
                                    default:
                                        att2utilities[aa] = utilities.Skip(u).Take(1).ToArray();
                                        u += 1;
                                        break;
                                }
                            }
                            // Result shape: resultutilities[segment][attribute][level], with a
                            // single element for attributes that are not Categorical or BTL.
                            resultutilities[segment] = att2utilities;
                        }

                        // Gather importances
                        foreach (var segment in segmentlabels)
                        {
                            double[] importances;
                            double[] accuracy;
                            // The accuracy output is fetched but not used. Only the importances go
                            // into the chart data.
                            indreport.SegmentedUtilityReports[segment].GetAverageImportances(out importances, out accuracy);
                            // Scaled by 100 for display, so 0.25 becomes 25.
                            importances = importances.Select(x => x * 100).ToArray();
                            resultimportances[segment] = importances;
                        }

                        // Process utility slides
                        for (var a = 0; a < attributemodel.AttributeCount; a++)
                        {
                            // One utility slide per attribute of the merged model. The title is
                            // read from the exercise's attribute info at the same index, so both
                            // are assumed to list the attributes in the same order.
                            var s = presentation.AddNewSlide();
                            s.AddTextArea(exercise.AttributeInfo.GetAttributeLabel(a), new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                            switch (attributemodel.GetAttributeCodingMethod(a))
                            {
                                case AttributeCodingMethod.Categorical:
                                case AttributeCodingMethod.BTL:
                                    var columnlabels = segmentlabels.ToArray();
                                    var rowlabels = attributemodel.GetAttributeLevelLabels(a);
                                    // Rows are levels and columns are segments. For 3 levels and 2
                                    // segments this is a 3 x 2 matrix, where values[r, c] =
                                    // resultutilities[segment c][a][r].
                                    var values = new double[rowlabels.Count(), segmentlabels.Count()];
                                    for (var r = 0; r < rowlabels.Count(); r++)
                                    {
                                        for (var c = 0; c < segmentlabels.Count(); c++)
                                        {
                                            values[r, c] = resultutilities[columnlabels[c]][a][r];
                                        }
                                    }
                                    var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                                    // AddUtilityChart throws unless the label counts match the
                                    // matrix dimensions, which holds here because the matrix is
                                    // sized from the same label sets.
                                    s.AddUtilityChart(
                                        segmentlabels,
                                        rowlabels,
                                        values,
                                        settingsvm.Precision,
                                        chartrect);
                                    break;
                                default:
                                    var columnlabels2 = segmentlabels.ToArray();
                                    // An attribute that is not Categorical or BTL has one
                                    // coefficient, so it is charted as a single bar row labelled
                                    // with the attribute name.
                                    var rowlabels2 = new[] { attributemodel.GetAttributeLabel(a) };
                                    var values2 = new double[rowlabels2.Count(), segmentlabels.Count()];
                                    for (var r = 0; r < rowlabels2.Count(); r++)
                                    {
                                        for (var c = 0; c < segmentlabels.Count(); c++)
                                        {
                                            values2[r, c] = resultutilities[columnlabels2[c]][a][r];
                                        }
                                    }
                                    var chartrect2 = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                                    s.AddUtilityChart(
                                        segmentlabels,
                                        rowlabels2,
                                        values2,
                                        settingsvm.Precision,
                                        chartrect2);
                                    break;
                            }

                        }
                    }
                    else if (run is IAggregateUtilities)
                    {
                        // Aggregate run: one utility vector for all respondents, shown as a single
                        // "Total" series.
                        var ai = run as IAggregateUtilities;
                        IAttributeModel attributemodel = exercise.AttributeInfo.MergeModels(ai.GetAttributeModel());
                        var none = ai.ContainsNoneParameter;
                        // Charts use the rescaled utilities, while the importances on the next
                        // line are computed from the unscaled ai.Utilities.
                        var utilities = UtilityConvert.Rescale(settingsvm.ScalingMethod, attributemodel, none, ai.Utilities);
                        double[] importances = UtilityConvert.GetImportances(attributemodel, ai.Utilities);
                        // Stored under "Total", so the importances chart has one column when it
                        // reuses this dictionary.
                        resultimportances["Total"] = importances.Select(x => x * 100).ToArray();
                        double[][] att2utilities = new double[attributemodel.AttributeCount][];
                        {
                            // Same slicing as in the individual branch: u walks the flat vector,
                            // taking one value per level for Categorical or BTL attributes and one
                            // value otherwise.
                            var a = 0;
                            var u = 0;
                            for (; a < attributemodel.AttributeCount; a++)
                            {
                                switch (attributemodel.GetAttributeCodingMethod(a))
                                {
                                    case AttributeCodingMethod.Categorical:
                                    case AttributeCodingMethod.BTL:
                                        att2utilities[a] = utilities.Skip(u).Take(attributemodel.GetAttributeLevelCount(a)).ToArray();
                                        u += attributemodel.GetAttributeLevelCount(a);
                                        break;
                                    default:
                                        att2utilities[a] = utilities.Skip(u).Take(1).ToArray();
                                        u += 1;
                                    break;
                                }
                            }
                        }

                        for (var a = 0; a < attributemodel.AttributeCount; a++)
                        {
                            var slide = presentation.AddNewSlide();
                            slide.AddTextArea(exercise.AttributeInfo.GetAttributeLabel(a), new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                            switch (attributemodel.GetAttributeCodingMethod(a))
                            {
                                case AttributeCodingMethod.Categorical:
                                case AttributeCodingMethod.BTL:
                                    var rowlabels = attributemodel.GetAttributeLevelLabels(a);
                                    // A single-column matrix fits the one "Total" label passed as
                                    // the column labels below.
                                    var values = new double[rowlabels.Count(), 1];
                                    for (var r = 0; r < rowlabels.Count(); r++)
                                    {
                                        values[r, 0] = att2utilities[a][r];
                                    }
                                    var chartrect = new System.Drawing.RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                                    slide.AddUtilityChart(
                                        new[]{"Total"},
                                        rowlabels,
                                        values,
                                        settingsvm.Precision,
                                        chartrect);
                                    break;
                                default:
                                    var rowlabels2 = new[] { attributemodel.GetAttributeLabel(a) };
                                    // Non-Categorical, non-BTL attribute: a single row labelled
                                    // with the attribute name, holding its one coefficient.
                                    var values2 = new double[rowlabels2.Count(), 1];
                                    for (var r = 0; r < rowlabels2.Count(); r++)
                                    {
                                        values2[r, 0] = att2utilities[a][r];
                                    }
                                    var chartrect2 = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                                    slide.AddUtilityChart(
                                        new[]{"Total"},
                                        rowlabels2,
                                        values2,
                                        settingsvm.Precision,
                                        chartrect2);
                                    break;
                            }
                        }
                    }
                }
            }

            // The importance chart always comes from resultimportances. This may hold values from
            // the utilities section or be rebuilt below.
            if (settingsvm.IncludeImportances)
            {
                // Only reached empty when utilities were not included or the run was of neither
                // known type. The code below repeats the segmentation, weighting and report steps
                // purely to get importances.
                if (resultimportances.Count == 0)
                {
                    using (var run = exercise.UtilityManager.GetRun(utilityrun))
                    {
                        if (run is IIndividualUtilities)
                        {
                            var ii = run as IIndividualUtilities;

                            // Get segmentation
                            ISegmentationProvider segmentation = null;
                            // Same segment selection as in the utilities section, so both sections
                            // produce the same segment labels for the same settings.
                            if (settingsvm.SegmentOptions.Count == 0 || settingsvm.SegmentOptions.All(v => v.IsChecked == false))
                            {
                                segmentation = new DefaultSegmentProvider();
                            }
                            else
                            {
                                segmentation = new SegmentationProvider(demographics, settingsvm.SegmentOptions);
                            }

                            // Get weighting
                            IRespondentWeightingProvider weighting = null;
                            // Same weighting rule: Single throws unless exactly one weight option
                            // is checked.
                            if (settingsvm.WeightOptions == null ||
                                settingsvm.WeightOptions.Count == 0 ||
                                settingsvm.WeightOptions.Single(v => v.IsChecked == true).Name == "None")
                            {
                                weighting = new DefaultRespondentWeightingProvider();
                            }
                            else
                            {
                                weighting = new RespondentWeightingProvider(
                                    demographics,
                                    settingsvm.WeightOptions.Single(v => v.IsChecked == true).Name);
                            }

                            // Create individual report
                            IAttributeModel attributemodel = exercise.AttributeInfo.MergeModels(ii.GetAttributeModel());
                            var none = ii.ContainsNoneParameter;
                            var indreport = AverageUtilityReportInfo.CreateAsync(
                                ii,
                                CancellationToken.None,
                                exercise.AttributeInfo.ToAttributeTable(),
                                segmentation,
                                weighting).GetAwaiter().GetResult();

                            var segmentlabels = indreport.SegmentLabels;
                            // An empty "Other" segment is again dropped, so it gets no column in
                            // the importance chart.
                            if (segmentlabels.Contains("Other") && indreport.SegmentedUtilityReports["Other"].RespondentCount == 0)
                            {
                                segmentlabels = segmentlabels.Where(l => l != "Other").ToArray();
                            }

                            // Gather importances
                            foreach (var segment in segmentlabels)
                            {
                                double[] importances;
                                double[] accuracy;
                                indreport.SegmentedUtilityReports[segment].GetAverageImportances(out importances, out accuracy);
                                importances = importances.Select(x => x * 100).ToArray();
                                resultimportances[segment] = importances;
                            }
                        }
                        else if (run is IAggregateUtilities)
                        {
                            var ai = run as IAggregateUtilities;
                            IAttributeModel attributemodel = exercise.AttributeInfo.MergeModels(ai.GetAttributeModel());
                            var none = ai.ContainsNoneParameter;
                            double[] importances = UtilityConvert.GetImportances(attributemodel, ai.Utilities);
                            // Aggregate importances are computed from the unscaled utilities and
                            // converted to percent.
                            resultimportances["Total"] = importances.Select(x => x * 100).ToArray();
                        }
                    }
                }

                var s = presentation.AddNewSlide();
                s.AddTextArea("Importances", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));

                var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                // Columns are the segment keys in dictionary insertion order, and rows are the
                // exercise attribute labels. values[y, x] is the importance of attribute y in
                // segment x. For example, with segments Total and Men and 4 attributes, the matrix
                // is 4 x 2.
                var xlabels = resultimportances.Keys.ToArray();
                var ylabels = attribontology;
                var values = new double[ylabels.Count(), xlabels.Count()];
                for (var x = 0; x < xlabels.Count(); x++)
                {
                    var x2y = resultimportances[xlabels[x]];
                    for (var y = 0; y < ylabels.Count(); y++)
                    {
                        // Each importance vector must have at least as many entries as the
                        // exercise has attributes, or this read throws IndexOutOfRangeException.
                        values[y, x] = x2y[y];
                    }
                }
                s.AddBarChart(xlabels, ylabels, values, settingsvm.Precision, chartrect);
            }

            // A reminder slide is added only for each section that is also included, so utility
            // and importance reminders can appear independently.
            if (settingsvm.IncludeUtilityExplanations)
            {
                if (settingsvm.IncludeUtilities)
                {
                    var u = presentation.AddNewSlide();
                    u.AddTextArea("Utility Reminders", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                    var explanationtext = new List<string>();
                    explanationtext.Add("Interval scaled (no ratio operations)");
                    explanationtext.Add("Utilities are relative (negatives aren't inherently bad, positives aren't inherently good)");
                    explanationtext.Add("You cannot compare across attributes");
                    u.AddNumberedList(explanationtext, new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING));
                }

                if (settingsvm.IncludeImportances)
                {
                    var u = presentation.AddNewSlide();
                    u.AddTextArea("Importances Reminders", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                    var explanationtext = new List<string>();
                    explanationtext.Add("Importances are directly related to the levels included in the exercise");
                    u.AddNumberedList(explanationtext, new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING));
                }
            }

            // One table slide per scenario. Its columns are the attribute labels followed by the
            // result's segment labels, and its rows are the result's main report labels. Attribute
            // cells hold level text and segment cells hold shares in percent.
            if (settingsvm.IncludeScenarioDescriptionShares)
            {
                foreach (var scenariolabel in scenarioresults.Keys)
                {
                    var conjointscenario = scenarioresults[scenariolabel].ScenarioVM.ToScenario(exercise.AttributeInfo, false);
                    var result = scenarioresults[scenariolabel].Result;
                    // Shares for the "Total" segment, which are converted to percent below.
                    double[] values = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share, null);

                    var columnlabels = attribontology.ToList();
                    columnlabels.AddRange(result.SegmentLabels);
                    var rowlabels = result.MainReportLabels.ToArray();
                    var tablevalues = new object[rowlabels.Count(), columnlabels.Count()];

                    // Add overall shares first
                    var overallindex = columnlabels.IndexOf(c => c == "Total");
                    for (var r = 0; r < rowlabels.Count(); r++)
                    {
                        tablevalues[r, overallindex] = values[r] * 100.0;
                    }

                    // Add level definitions
                    for (var c = 0; c < columnlabels.Count(); c++)
                    {
                        if (c != overallindex)
                        {
                            // Columns below the attribute count hold level definitions. Higher
                            // columns, apart from Total, hold segment shares.
                            if (c < attribontology.Count())
                            {
                                for(var r = 0; r < rowlabels.Count(); r++)
                                {
                                    var v = string.Empty;
                                    // A row whose label matches no scenario option, such as a none
                                    // row, keeps an empty string. A matching row takes the
                                    // option's value at attribute index c.
                                    if (conjointscenario.Options.Select(o => o.Label).Contains(rowlabels[r]))
                                    {
                                        v = conjointscenario.Options.First(o => o.Label == rowlabels[r])[c];
                                    }

                                    tablevalues[r, c] = v;
                                }
                            }
                            else
                            {
                                var label = columnlabels[c];
                                // Reuses the values variable for this segment's shares. The Total
                                // column was already filled, so nothing is lost by overwriting.
                                values = result.GetSimulationObjectivesBySegment(label, ObjectiveFunction.Share, null);
                                for(var r = 0; r < rowlabels.Count(); r++)
                                {
                                    tablevalues[r, c] = values[r] * 100.0;
                                }
                            }
                        }
                    }

                    var s = presentation.AddNewSlide();
                    s.AddTextArea(scenariolabel, new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));

                    var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                    // The header for the row-label column is inserted only after the cells are
                    // filled, so data column indexes line up with the labels. AddTable then
                    // requires exactly one more column label than data columns.
                    columnlabels.Insert(0, "Label");
                    s.AddTable(columnlabels, rowlabels, tablevalues, settingsvm.Precision, chartrect);
                }
            }

            // Two slides per scenario: first a definitions table of attribute levels per option,
            // then a shares table with one column per segment.
            if (settingsvm.IncludeScenarioShares)
            {
                foreach (var scenariolabel in scenarioresults.Keys)
                {
                    var conjointscenario = scenarioresults[scenariolabel].ScenarioVM.ToScenario(exercise.AttributeInfo, false);
                    var result = scenarioresults[scenariolabel].Result;
                    double[] values = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share, null);
                    var rowlabels = result.MainReportLabels.ToArray();
                    // Definitions grid: one row per result label and one column per exercise
                    // attribute. Rows that match no scenario option stay as empty strings.
                    var tablevalues = new object[rowlabels.Count(), attribontology.Count()];

                    for (var c = 0; c < attribontology.Count(); c++)
                    {
                        for(var r = 0; r < rowlabels.Count(); r++)
                        {
                            var v = string.Empty;
                            if (conjointscenario.Options.Select(o => o.Label).Contains(rowlabels[r]))
                            {
                                v = conjointscenario.Options.First(o => o.Label == rowlabels[r])[c];
                            }

                            tablevalues[r, c] = v;
                        }
                    }

                    var s = presentation.AddNewSlide();
                    s.AddTextArea(scenariolabel, new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));

                    var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                    var columnlabels = new List<string>();
                    columnlabels.Add("Label");
                    columnlabels.AddRange(attribontology);
                    s.AddTable(columnlabels, rowlabels, tablevalues, settingsvm.Precision, chartrect);

                    // Segment labels for the second table. "Total" is filled first from the shares
                    // already fetched, then each other segment is fetched in turn.
                    var segments = result.SegmentLabels.ToList();
                    tablevalues = new object[rowlabels.Count(), segments.Count()];

                    // Add overall shares first
                    var overallindex = segments.IndexOf(c => c == "Total");
                    for (var r = 0; r < rowlabels.Count(); r++)
                    {
                        tablevalues[r, overallindex] = values[r] * 100.0;
                    }

                    // Add segment shares
                    for (var c = 0; c < segments.Count(); c++)
                    {
                        if (c != overallindex)
                        {
                            var label = segments[c];
                            values = result.GetSimulationObjectivesBySegment(label, ObjectiveFunction.Share, null);
                            for(var r = 0; r < rowlabels.Count(); r++)
                            {
                                tablevalues[r, c] = values[r] * 100.0;
                            }
                        }
                    }

                    var s2 = presentation.AddNewSlide();
                    s2.AddTextArea(scenariolabel, new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                    // "Label" is prepended after filling so the counts satisfy AddTable's
                    // one-extra-label rule, and the second table reuses the same body rectangle.
                    segments.Insert(0, "Label");
                    s2.AddTable(segments, rowlabels, tablevalues, settingsvm.Precision, chartrect);
                }
            }

            if (settingsvm.IncludeScenarioBaseCaseComparison)
            {
                // Runs only when some selected scenario is flagged as the base case. Otherwise
                // this section adds nothing.
                if (settingsvm.SelectedScenarios.Any(x => x.IsBaseCase))
                {
                    var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                    // Only results whose ResultType is "Simulation" are compared. With fewer than
                    // two, a warning slide is shown instead of the tables.
                    if (scenarioresults.Where(x => x.Value.Result.ResultType == "Simulation").Count() < 2)
                    {
                        var textrect = new RectangleF(0, 0, size.Width, 50);
                        var s = presentation.AddNewSlide();
                        s.AddTextArea("Share Comparison", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                        s.AddTextArea("Warning: A base case comparison report could not be created, as at least two standard simulations are required.", chartrect);
                    }
                    else
                    {
                        // Shares keyed by [scenario label, option label], stored as fractions
                        // without the ×100 used in the other sections.
                        MultikeyDictionary<string, double> results = new MultikeyDictionary<string, double>(2);
                        // The first flagged base case is used. Its label must be a key of
                        // scenarioresults, or the indexer on the next line throws
                        // KeyNotFoundException.
                        var basecaselabel = settingsvm.SelectedScenarios.Where(x => x.IsBaseCase).Select(x => x.Label).First();
                        var baseresult = scenarioresults[basecaselabel].Result;
                        var conjointscenario = scenarioresults[basecaselabel].ScenarioVM.ToScenario(exercise.AttributeInfo, false);

                        // Option labels in scenario order, plus "None" when both the exercise and
                        // the scenario include a none option. Each share is matched to a label by
                        // position.
                        var columnlabels = conjointscenario.Options.Select(o => o.Label).ToList();
                        if (exercise.NoneParameter && conjointscenario.IncludeNoneOption)
                        {
                            columnlabels.Add("None");
                        }

                        var n = columnlabels.Count();
                        var m = conjointscenario.Options.Length;
                        var values = baseresult.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share, null);
                        // The share vector is paired with labels by index, so it must not be
                        // longer than the label list.
                        for (var r = 0; r < values.Length; r++)
                        {
                            results[basecaselabel, columnlabels[r]] = values[r];
                        }

                        var predictionmethod = conjointscenario.Settings.SimulationMethod;
                        // Every other standard simulation is added under its own label. A scenario
                        // lacking an option simply has no key for that option.
                        foreach (var kvp in scenarioresults.Where(x => x.Value.Result.ResultType == "Simulation" && x.Key != basecaselabel))
                        {
                            var scenariolabel = kvp.Key;
                            var reportitem = kvp.Value;
                            var scenario2 = reportitem.Result;
                            var sim2scenario = reportitem.ScenarioVM.ToScenario(exercise.AttributeInfo, false);

                            var columnlabels2 = sim2scenario.Options.Select(o => o.Label).ToList();
                            if (exercise.NoneParameter && sim2scenario.IncludeNoneOption)
                            {
                                columnlabels2.Add("None");
                            }

                            var n2 = columnlabels2.Count();
                            var m2 = sim2scenario.Options.Length;
                            var values2 = scenario2.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share, null);
                            for (var r = 0; r < values2.Length; r++)
                            {
                                results[scenariolabel, columnlabels2[r]] = values2[r];
                            }
                        }

                        // Shares
                        var shareslides = results.Keys.Select(k => k[0]).Distinct().ToArray();
                        var shareslides2 = results.Keys.Select(k => k[1]).Distinct().ToArray();
                        // The MatrixWriter is filled one row per option label. In each row it
                        // writes one cell per scenario, in the same order as the header labels.
                        using (var matrix = new MatrixWriter())
                        {
                            var labels = new List<string>();
                            labels.Add("Label");
                            foreach (var slide in shareslides)
                            {
                                labels.Add(slide);
                            }
                            foreach (var level in shareslides2)
                            {
                                foreach (var slide in shareslides)
                                {
                                    if (results.ContainsKey(slide, level))
                                    {
                                        // A scenario that has this option writes its share.
                                        matrix.Write(results[slide, level]);
                                    }
                                    else
                                    {
                                        // A scenario without this option advances the column with
                                        // no stored value, so the cell shows empty. For example,
                                        // an option present only in a second scenario has a blank
                                        // base-case cell.
                                        matrix.Write();
                                    }
                                }
                                matrix.LineFeed();
                            }

                            var s = presentation.AddNewSlide();
                            s.AddTextArea("Share Comparison to Base Case", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));
                            // Row labels are the option labels. The header is "Label" followed by
                            // the scenarios, which is one more than the data columns.
                            s.AddTable(labels, shareslides2, matrix.GetMatrix(), settingsvm.Precision, chartrect);
                        }

                        // Deltas
                        using (var matrix = new MatrixWriter())
                        {
                            var labels = new List<string>();
                            labels.Add("Label");
                            foreach (var slide in shareslides)
                            {
                                labels.Add(slide);
                            }
                            foreach (var level in shareslides2)
                            {
                                foreach (var slide in shareslides)
                                {
                                    if (results.ContainsKey(slide, level))
                                    {
                                        // The base-case share counts as 0 when the base lacks the
                                        // option, so the delta equals the scenario's own share.
                                        // For example, base 0.30 and scenario 0.25 give -0.05, and
                                        // the base column itself is always 0 where it has the
                                        // option.
                                        var basecasevalue = 0.0;
                                        if (results.ContainsKey(basecaselabel, level))
                                        {
                                            basecasevalue = results[basecaselabel, level];
                                        }
                                        var deltavalue = results[slide, level] - basecasevalue;
                                        matrix.Write(deltavalue);
                                    }
                                    else
                                    {
                                        matrix.Write();
                                    }
                                }
                                matrix.LineFeed();
                            }

                            var s = presentation.AddNewSlide();
                            s.AddTextArea("Change vs. Base Case", new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));

                            s.AddTable(labels, shareslides2, matrix.GetMatrix(), settingsvm.Precision, chartrect);
                        }
                    }
                }
            }

            // One bar chart per scenario: one series per segment, with one bar group per result
            // label.
            if (settingsvm.IncludeScenarioGraphs)
            {
                foreach (var scenariolabel in scenarioresults.Keys)
                {
                    var conjointscenario = scenarioresults[scenariolabel].ScenarioVM.ToScenario(exercise.AttributeInfo, false);
                    var result = scenarioresults[scenariolabel].Result;
                    double[] values = result.GetSimulationObjectivesBySegment("Total", ObjectiveFunction.Share, null);

                    var columnlabels = result.SegmentLabels.ToArray();
                    // Row labels are reversed, and each value is written to the mirrored row index
                    // n - r - 1. This keeps every share next to its own label. For example, with
                    // labels [A, B, C] the rows read [C, B, A], and A's share (r = 0) lands in row
                    // 2, which is labelled A.
                    var rowlabels = result.MainReportLabels.Reverse().ToArray();
                    var tablevalues = new double[rowlabels.Count(), columnlabels.Count()];

                    // Add overall shares first
                    var overallindex = columnlabels.IndexOf(c => c == "Total");
                    for (var r = 0; r < rowlabels.Count(); r++)
                    {
                        tablevalues[rowlabels.Count() - r - 1, overallindex] = values[r] * 100.0;
                    }

                    // Add segment shares
                    for (var c = 0; c < columnlabels.Count(); c++)
                    {
                        if (c != overallindex)
                        {
                            var label = columnlabels[c];
                            // Each remaining segment is fetched and written with the same mirrored
                            // row index.
                            values = result.GetSimulationObjectivesBySegment(label, ObjectiveFunction.Share, null);
                            for(var r = 0; r < rowlabels.Count(); r++)
                            {
                                tablevalues[rowlabels.Count() - r - 1, c] = values[r] * 100.0;
                            }
                        }
                    }

                    var s = presentation.AddNewSlide();
                    s.AddTextArea(scenariolabel, new RectangleF(SLIDEPADDING, SLIDEPADDING, size.Width - 2 * SLIDEPADDING, TITLEHEIGHT));

                    var chartrect = new RectangleF(SLIDEPADDING, TITLEHEIGHT + SLIDEPADDING, size.Width - 2 * SLIDEPADDING, size.Height - TITLEHEIGHT - 3 * SLIDEPADDING);
                    s.AddBarChart(columnlabels, rowlabels, tablevalues, settingsvm.Precision, chartrect);
                }
            }

            return presentation;
        }

        /// <summary>
        /// Adds a new slide to a presentation.
        /// </summary>
        /// <param name="presentation">The presentation to add the slide to.</param>
        /// <returns>A new slide.</returns>
        private static ISlide AddNewSlide(this Presentation presentation)
        {
            // The first call after Create resets the flag returns the existing first slide. Every
            // later call appends a new slide at the end.
            if (firsttime)
            {
                firsttime = false;
                return presentation.Slides[0];
            }
            else
            {
                return presentation.Slides.Append();
            }
        }

        /// <summary>
        /// Adds a text area to a slide.
        /// </summary>
        /// <param name="slide">The slide to add the text area to.</param>
        /// <param name="text">The text to write.</param>
        /// <param name="rect">The rectangle the text should occupy.</param>
        private static void AddTextArea(this ISlide slide, string text, RectangleF rect)
        {
            // Draws a rectangle with a transparent outline and no fill, so only the black title
            // text shows. Normal autofit lets the text shrink when it overflows the box.
            var shape = slide.Shapes.AppendShape(ShapeType.Rectangle, rect);
            shape.ShapeStyle.LineColor.Color = Color.Transparent;
            shape.Fill.FillType = FillFormatType.None;
            shape.AppendTextFrame(text);
            var ft = shape.TextFrame.TextRange;
            ft.Fill.FillType = FillFormatType.Solid;
            ft.Fill.SolidColor.Color = Color.Black;
            ft.FontHeight = TITLEFONTHEIGHT;
            shape.TextFrame.AutofitType = TextAutofitType.Normal;
        }

        /// <summary>
        /// Adds a numbered list to a slide.
        /// </summary>
        /// <param name="slide">The slide to add the list to.</param>
        /// <param name="items">The strings to form a list.</param>
        /// <param name="rect">The rectangle the text should occupy.</param>
        private static void AddNumberedList(this ISlide slide, IEnumerable<string> items, RectangleF rect)
        {
            // Writes the first item into the frame's existing paragraph and appends a paragraph
            // for each later item. Each paragraph then gets left alignment, "1)" style arabic
            // numbering, black fill and the list font height. Every item is prefixed with a space.
            // An empty sequence leaves a blank rectangle.
            var shape = slide.Shapes.AppendShape(ShapeType.Rectangle, rect);
            shape.ShapeStyle.LineColor.Color = Color.Transparent;
            shape.Fill.FillType = FillFormatType.None;
            var lines = items.ToList();
            for (var i = 0; i < lines.Count(); i++)
            {
                if (i == 0)
                {
                    // Setting Text fills paragraph 0, which the formatting at the end of the loop
                    // body then reaches by index. Autofit and top anchoring apply to the whole
                    // frame, so they are set only once.
                    shape.TextFrame.Text = " " + lines[i];
                    shape.TextFrame.AutofitType = TextAutofitType.Normal;
                    shape.TextFrame.AnchoringType = TextAnchorType.Top;
                }
                else
                {
                    var tp = new TextParagraph();
                    tp.Text = " " + lines[i];
                    shape.TextFrame.Paragraphs.Append(tp);
                }
                shape.TextFrame.Paragraphs[i].Alignment = TextAlignmentType.Left;
                shape.TextFrame.Paragraphs[i].BulletType = TextBulletType.Numbered;
                shape.TextFrame.Paragraphs[i].BulletStyle = NumberedBulletStyle.BulletArabicParenRight;
                shape.TextFrame.Paragraphs[i].FirstTextRange.Fill.FillType = FillFormatType.Solid;
                shape.TextFrame.Paragraphs[i].FirstTextRange.Fill.SolidColor.Color = Color.Black;
                shape.TextFrame.Paragraphs[i].FirstTextRange.FontHeight = TEXTFONTHEIGHT;
            }
        }

        /// <summary>
        /// Draws a bar chart with one series per column label and one category per row label. It
        /// throws when the label counts differ from the matrix dimensions.
        /// </summary>
        private static void AddBarChart(
            this ISlide slide,
            IEnumerable<string> columnlabels,
            IEnumerable<string> rowlabels,
            double[,] values,
            int precision,
            RectangleF rect)
        {
            if (columnlabels.Count() != values.ColumnCount() ||
                rowlabels.Count() != values.RowCount())
            {
                throw new Exception("The dimensions do not match the labels.");
            }

            var chart = slide.Shapes.AppendChart(Spire.Presentation.Charts.ChartType.Bar, rect);

            var collabels = columnlabels.ToArray();
            for (var c = 0; c < collabels.Count(); c++)
            {
                // Chart data grid layout: row 0 holds series names from column 1 on, column 0
                // holds category names from row 1 on, and values sit at [r + 1, c + 1].
                chart.ChartData[0, c + 1].Text = collabels[c];
            }

            var rowlabs = rowlabels.ToArray();
            for (var r = 0; r < rowlabs.Count(); r++)
            {
                chart.ChartData[r + 1, 0].Text = rowlabs[r];
            }

            for (var r = 0; r < rowlabs.Count(); r++)
            {
                for (var c = 0; c < collabels.Count(); c++)
                {
                    // Values are rounded with Math.Round's default to-even rule, so 0.125 at
                    // precision 2 becomes 0.12.
                    chart.ChartData[r + 1, c + 1].Value = System.Math.Round(values[r, c], precision);
                }
            }

            // Series names cover row 0, columns 1 through the column count, and categories cover
            // column 0, rows 1 through the row count. Both ranges must match the cells written
            // above.
            chart.Series.SeriesLabel = chart.ChartData[0, 1, 0, columnlabels.Count()];
            chart.Categories.CategoryLabels = chart.ChartData[1, 0, rowlabels.Count(), 0];

            // Hide legend for a single series chart
            if (columnlabels.Count() == 1)
            {
                chart.HasLegend = false;
            }

            // Series c reads column c + 1 of the grid and takes colour c modulo the palette
            // length.
            for (var c = 0; c < collabels.Count(); c++)
            {
                chart.Series[c].Values = chart.ChartData[1, c + 1, rowlabs.Count(), c + 1];
                chart.Series[c].Fill.FillType = FillFormatType.Solid;
                chart.Series[c].Fill.SolidColor.Color = System.Drawing.ColorTranslator.FromHtml(GRAPHCOLORS[c % GRAPHCOLORS.Count()]);

                // Adds one data label per row to this series, each showing its value outside the
                // bar end.
                for (var r = 0; r < rowlabs.Count(); r++)
                {
                    var datalabel = chart.Series[c].DataLabels.Add();
                    datalabel.LabelValueVisible = true;
                    datalabel.Position = ChartDataLabelPosition.OutEnd;
                }
            }
        }

        /// <summary>
        /// Same grid layout and checks as AddBarChart. It also places category labels at the low
        /// end of the axis and keeps negative bars in the series colour, so negative utilities stay
        /// readable.
        /// </summary>
        private static void AddUtilityChart(
            this ISlide slide,
            IEnumerable<string> columnlabels,
            IEnumerable<string> rowlabels,
            double[,] values,
            int precision,
            RectangleF rect)
        {
            if (columnlabels.Count() != values.ColumnCount() ||
                rowlabels.Count() != values.RowCount())
            {
                throw new Exception("The dimensions do not match the labels.");
            }

            var chart = slide.Shapes.AppendChart(Spire.Presentation.Charts.ChartType.Bar, rect);

            var collabels = columnlabels.ToArray();
            for (var c = 0; c < collabels.Count(); c++)
            {
                chart.ChartData[0, c + 1].Text = collabels[c];
            }

            var rowlabs = rowlabels.ToArray();
            for (var r = 0; r < rowlabs.Count(); r++)
            {
                chart.ChartData[r + 1, 0].Text = rowlabs[r];
            }

            // Tracks the smallest raw value, starting from 0, while the rounded values are
            // written. It is not read later in this method.
            double minvalue = 0;
            for (var r = 0; r < rowlabs.Count(); r++)
            {
                for (var c = 0; c < collabels.Count(); c++)
                {
                    chart.ChartData[r + 1, c + 1].Value = System.Math.Round(values[r, c], precision);
                    minvalue = System.Math.Min(minvalue, values[r, c]);
                }
            }

            chart.Series.SeriesLabel = chart.ChartData[0, 1, 0, columnlabels.Count()];
            chart.Categories.CategoryLabels = chart.ChartData[1, 0, rowlabels.Count(), 0];
            // Category tick labels are placed at the low end of the axis, so level names do not
            // overlap bars that extend below zero.
            chart.PrimaryCategoryAxis.Position = AxisPositionType.Left;
            chart.PrimaryCategoryAxis.TickLabelPosition = TickLabelPositionType.Low;

            // Hide legend for a single series chart
            if (columnlabels.Count() == 1)
            {
                chart.HasLegend = false;
            }

            for (var c = 0; c < collabels.Count(); c++)
            {
                chart.Series[c].Values = chart.ChartData[1, c + 1, rowlabs.Count(), c + 1];
                chart.Series[c].Fill.FillType = FillFormatType.Solid;
                chart.Series[c].Fill.SolidColor.Color = System.Drawing.ColorTranslator.FromHtml(GRAPHCOLORS[c % GRAPHCOLORS.Count()]);
                // Without this, negative bars could be drawn with an inverted fill instead of the
                // series colour.
                chart.Series[c].InvertIfNegative = false;

                for (var r = 0; r < rowlabs.Count(); r++)
                {
                    var datalabel = chart.Series[c].DataLabels.Add();
                    datalabel.LabelValueVisible = true;
                    datalabel.Position = ChartDataLabelPosition.OutEnd;
                }
            }
        }

        /// <summary>
        /// The first column label heads the row-label column, so there must be exactly one more
        /// column label than value columns, and one row label per value row. Double cells are
        /// rounded and right-aligned, other objects use ToString and are centred, and null cells
        /// show empty.
        /// </summary>
        private static void AddTable(
            this ISlide slide,
            IEnumerable<string> columnlabels,
            IEnumerable<string> rowlabels,
            object[,] values,
            int precision,
            RectangleF rect)
        {
            if (columnlabels.Count() != values.ColumnCount() + 1 ||
                rowlabels.Count() != values.RowCount())
            {
                throw new Exception("The dimensions do not match the labels.");
            }

            // All rows share the height equally, with the header counted as one row. For example,
            // a height of 400 with 4 row labels gives 5 rows of 80.
            var rowheights = Enumerable.Repeat(rect.Height / ((double)rowlabels.Count() + 1), rowlabels.Count() + 1).ToArray();
            var columnwidths = new double[columnlabels.Count()];
            // The label column takes 20% of the width. Each data column takes 80% split evenly but
            // at most 20%, and the table is centred using the unused width. For example, width 900
            // with 3 labels gives 180 + 180 + 180 = 540 and an offset of 180. With a single label
            // the loop never runs.
            columnwidths[0] = rect.Width * 0.2;
            for (var c = 1; c < columnwidths.Count(); c++)
            {
                columnwidths[c] = System.Math.Min(((rect.Width * 0.8) / (columnlabels.Count() - 1)), rect.Width * 0.2);
            }
            var xoffset = System.Convert.ToSingle(rect.Width - columnwidths.Sum()) / 2;
            var table = slide.Shapes.AppendTable(rect.X + xoffset, rect.Y, columnwidths, rowheights);
            table.StylePreset = TableStylePreset.MediumStyle2Accent1;

            var collabels = columnlabels.ToArray();
            for (var c = 0; c < collabels.Count(); c++)
            {
                // The table indexer takes the column first, then the row. Row 0 is the centred
                // header.
                table[c, 0].TextFrame.Text = collabels[c];
                table[c, 0].TextFrame.Paragraphs[0].Alignment = TextAlignmentType.Center;
                table[c, 0].TextFrame.AnchoringType = TextAnchorType.Center;
                table[c, 0].TextFrame.AutofitType = TextAutofitType.Normal;
            }

            var rowlabs = rowlabels.ToArray();
            for (var r = 0; r < rowlabs.Count(); r++)
            {
                // Column 0 holds the left-aligned row labels, from row 1 on.
                table[0, r + 1].TextFrame.Text = rowlabs[r];
                table[0, r + 1].TextFrame.Paragraphs[0].Alignment = TextAlignmentType.Left;
                table[0, r + 1].TextFrame.AnchoringType = TextAnchorType.Center;
                table[0, r + 1].TextFrame.AutofitType = TextAutofitType.Normal;
            }

            for (var r = 0; r < rowlabs.Count(); r++)
            {
                for (var c = 0; c < collabels.Count() - 1; c++)
                {
                    var value = values[r, c];
                    if (value is double)
                    {
                        // Doubles go through the same to-even rounding as the charts before being
                        // turned into text.
                        table[c + 1, r + 1].TextFrame.Text = System.Math.Round((double)value, precision).ToString();
                        table[c + 1, r + 1].TextFrame.Paragraphs[0].Alignment = TextAlignmentType.Right;
                    }
                    else
                    {
                        table[c + 1, r + 1].TextFrame.Text =
                            value != null ?
                            value.ToString() :
                            string.Empty;
                        table[c + 1, r + 1].TextFrame.Paragraphs[0].Alignment = TextAlignmentType.Center;
                    }
                    table[c + 1, r + 1].TextFrame.AnchoringType = TextAnchorType.Center;
                    table[c + 1, r + 1].TextFrame.AutofitType = TextAutofitType.Normal;
                }
            }
        }

        /// <summary>
        /// This class is used to collect cell values row by row into a matrix.
        /// </summary>
        private class MatrixWriter : IDisposable
        {
            private int row = 0;
            private int col = 0;
            private MultikeyDictionary<int, object> dicValues = new MultikeyDictionary<int, object>(2);

            /// <summary>
            /// Writes a value to a cell.
            /// </summary>
            /// <param name="obj">The value to write.</param>
            public void Write(object obj = null)
            {
                // A null write is not stored, but the column still advances, so the cell stays
                // empty in the matrix.
                if (obj != null)
                {
                    this.dicValues[this.row, this.col] = obj;
                }
                this.col++;
            }

            /// <summary>
            /// Moves the cursor down by count rows and back to column 0. A count above 1 leaves
            /// whole rows empty.
            /// </summary>
            public void LineFeed(int count = 1)
            {
                this.row += count;
                this.col = 0;
            }

            /// <summary>
            /// The matrix is sized from the largest stored row and column indexes, and unstored
            /// cells stay null. With nothing stored, the result is a 1 x 1 matrix holding null.
            /// </summary>
            public object[,] GetMatrix()
            {
                var maxrow = 0;
                var maxcol = 0;
                foreach (var k in this.dicValues.Keys)
                {
                    maxrow = System.Math.Max(maxrow, k[0]);
                    maxcol = System.Math.Max(maxcol, k[1]);
                }

                var matrix = new object[maxrow + 1, maxcol + 1];
                foreach (var k in this.dicValues.Keys)
                {
                    matrix[k[0], k[1]] = this.dicValues[k];
                }

                return matrix;
            }

            /// <summary>
            /// Does nothing. The using blocks only limit each writer's scope.
            /// </summary>
            public void Dispose()
            {
            }
        }
    }
}
