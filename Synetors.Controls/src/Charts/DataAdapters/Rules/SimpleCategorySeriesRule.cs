using Synetors.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using Synetors.Controls.Charts.DataAdapters.Implementation;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents a simple rule that applies usually on classical chart-friendly data and can generate multiple Category-based series
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SimpleCategorySeriesRule : IDataSeriesAdapterRule
    {
        #region Fields

        /// <summary>
        /// Set as a side effect of GetPrimaryAxisLabelsString and read by Evaluate. If Evaluate
        /// runs without that call first, it sees the last stored value, which starts at 1.
        /// </summary>
        private double _categoryStringFitness = 1;

        #endregion //Fields

        #region Properties

        #region Public
        /// <summary>
        /// Gets or sets the priority of the data series produced by this rule.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the threshold which indicates when column series are preferred against line series (30 by default)
        /// </summary>
        public int UseColumnThreshold { get; set; }

        /// <summary>
        /// Gets or sets the threshold for the number of elements that would be considered for distinctness checking
        /// </summary>
        public int DistinctCheckThreshold { get; set; }
        #endregion //Public

        #endregion //Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleCategorySeriesRule"/> class.
        /// </summary>
        public SimpleCategorySeriesRule()
        {
            // Priority 10 with fitness 1 gives a series priority of 10. The lower fitness values
            // lower the priority.
            this.Priority = 10;
            this.DistinctCheckThreshold = 50000;
            // More items than this suggest a line. This many or fewer suggest columns.
            this.UseColumnThreshold = 30;
        }

        #endregion //Constructors

        #region Methods

        #region Public
        /// <summary>
        /// Gets a single string denoting the property path to use for the PrimaryAxisLabels collection of a data series
        /// </summary>
        /// <param name="context">The adapter context</param>
        /// <returns></returns>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            double fitness = 1;
            var result = GetPrimaryAxisLabelsStringHelper(context.Analyzer, this.DistinctCheckThreshold, ref fitness);
            _categoryStringFitness = fitness;
            return result;
        }

        /// <summary>
        /// Gets a single string denoting the property path to use for the additional values of any generated data series
        /// </summary>
        /// <param name="context">The adapter run context</param>
        /// <returns></returns>
        public virtual string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Gets a set of strings denoting the property paths to use for the PrimaryAxisLabels collection of a data series
        /// </summary>
        /// <param name="context">A data series adapter rule context that includes the entire learning state accumulated by invoking this rule on a given source collection.</param>
        /// <returns>
        /// An array of strings denoting the property paths that would be used as the primary label for the data series, or <c>null</c> if there is
        /// no primary label to generate.
        /// </returns>
        public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context)
        {
            var analyzer = context.Analyzer;

            // If the user specifically annotated the AxisLabelValue, just use that
            string[] primaryLabels = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisLabelValue.ToString());
            if (primaryLabels.Length != 0)
            {
                for (int i = 0; i < primaryLabels.Length; i++)
                    context.AddProperty(context.GetCurrentPath(), primaryLabels[i], DataSeriesPropertyType.String);

                return primaryLabels;
            }

            // First use all string properties, then all DateTime properties, then all monotonic numeric properties
            string[] stringProps = analyzer.GetAllStringProperties();
            string[] timeProps = analyzer.GetAllDateTimeProperties();
            string[] monotonicNumericProps = analyzer.GetAllDistinctMonotonicNumericProperties(this.DistinctCheckThreshold);

            // The HashSet removes a property that appears in more than one group, so each property
            // is returned once. It does not keep the order of the groups. Every occurrence is
            // still passed to AddProperty.
            var remainingResult = new HashSet<string>();
            string currentPath = context.GetCurrentPath();
            for (int i = 0; i < stringProps.Length; i++)
            {
                string prop = stringProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.String);
            }

            for (int i = 0; i < timeProps.Length; i++)
            {
                string prop = timeProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.DateTime);
            }

            for (int i = 0; i < monotonicNumericProps.Length; i++)
            {
                string prop = monotonicNumericProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.Numeric);
            }

            // Properties the analyzer marks as excluded are still offered as label candidates,
            // after the regular ones.
            stringProps = analyzer.GetAllExcludedStringProperties();
            timeProps = analyzer.GetAllExcludedDateTimeProperties();
            monotonicNumericProps = analyzer.GetAllExcludedDistinctMonotonicNumericProperties(this.DistinctCheckThreshold);

            for (int i = 0; i < stringProps.Length; i++)
            {
                string prop = stringProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.String);
            }

            for (int i = 0; i < timeProps.Length; i++)
            {
                string prop = timeProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.DateTime);
            }

            for (int i = 0; i < monotonicNumericProps.Length; i++)
            {
                string prop = monotonicNumericProps[i];
                remainingResult.Add(prop);

                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.Numeric);
            }

            var result = new string[remainingResult.Count];
            int index = 0;
            foreach (var prop in remainingResult)
            {
                result[index] = prop;
                ++index;
            }

            return result;
        }

        /// <summary>
        /// A reusable helper function for returning the best property candidate for the Category string
        /// </summary>
        /// <param name="analyzer">The analyzer to use for extracting the properties</param>
        /// <param name="distinctCheckThreshold">The number of items in the collection to be checked for uniqueness.</param>
        /// <param name="fitness">The fitness factor of the prop by which the priority of the series produced will be adjusted</param>
        /// <returns></returns>
        internal static string GetPrimaryAxisLabelsStringHelper(DataSeriesDataProviderAnalyzer analyzer, int distinctCheckThreshold, ref double fitness)
        {
                // The fitness value records how well the chosen label fits: 1 for a distinct or
                // evenly spaced match, 0.9 for an unevenly spaced monotonic numeric, 0.7 for an
                // arbitrary string or for none at all. The intent path returns early and leaves
                // the caller's fitness as it was.
                string[] primaryLabels = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisLabelValue.ToString());
                if(primaryLabels.Length != 0)
                {
                    return primaryLabels[0];
                }
                // First loop for distinct string properties, then loop for distinct DateTimes, then distinct monotonic numerics - The order is extremely important
                string prop = analyzer.GetFirstDistinctStringProperty(distinctCheckThreshold);
                fitness = 1;
                if (prop != null)
                {
                    fitness = 1;
                    return prop;
                }
                prop = analyzer.GetFirstDistinctDateTimeProperty(distinctCheckThreshold);
                if (prop != null)
                {
                    fitness = 1;
                    return prop;

                }
                prop = analyzer.GetFirstDistinctMonotonicNumericPropertyWithEvenSpacing(distinctCheckThreshold);
                if (prop != null)
                {
                    fitness = 1;
                    return prop;
                }
                // check for first monotonic numeric
                prop = analyzer.GetFirstDistinctMonotonicNumericProperty(distinctCheckThreshold);
                if (prop != null)
                {
                    fitness = 0.9;
                    return prop;
                }
                fitness = 0.7;
                prop = analyzer.GetFirstStringProperty();
                return prop;
        }

        /// <summary>
        /// A reusable helper function for returning the best property candidate for the Category string
        /// </summary>
        /// <param name="context">The context to use for extracting the array of properties</param>
        /// <param name="distinctCheckThreshold">The number of items in the collection to be checked for uniqueness.</param>
        /// <returns></returns>
        internal static string GetCategoryString(DataSeriesAdapterRunContext context, int distinctCheckThreshold)
        {
            // This fitness variable is not used
            double fitness = 1;
            return GetPrimaryAxisLabelsStringHelper(context.Analyzer, distinctCheckThreshold, ref fitness);
        }

        /// <summary>
        /// The method that actually evaluates the rule on a given context and extends it
        /// </summary>
        /// <param name="context">The context provided by the Data Series Adapter</param>
        public void Evaluate(DataSeriesAdapterRunContext context )
        {
            double fitness = 1;
            // The fitness computed here is thrown away, and the adjustment below uses
            // _categoryStringFitness instead.
            string categoryString = GetCategoryString(context, DistinctCheckThreshold);

            if (context.AdjustPrioritiesBasedOnFitness)
            {
                fitness *= this._categoryStringFitness;
            }

            string[] numericProps = null;
            {
                // Properties with the PrimarySeriesValue intent take the place of all numeric
                // properties. Without any, every numeric property becomes a series.
                string[] serieses = context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.PrimarySeriesValue.ToString());
                if (serieses.Length != 0)
                {
                    numericProps = serieses;
                }
            }
            if (numericProps == null)
            {
                numericProps = context.Analyzer.GetAllNumericProperties();
            }
            if (numericProps == null || numericProps.Length == 0)
            {
                return;
            }

            int actualCount = context.GetCurrentDataSource().ActualCount;
            if (context.AdjustPrioritiesBasedOnFitness)
            {
                // A single value column with 2 to 11 items and varied values is better shown as a
                // pie, so the category series gives up a little priority. For example, 10 * 0.9 =
                // 9.
                if (numericProps.Length != 0 && numericProps.Length < 2 && actualCount > 1 && actualCount < 12)
                {
                    if (PieChartIsSuitable(numericProps[0], context))
                    {
                        fitness *= 0.9;
                    }
                }
                if (actualCount == 1)
                {
                    fitness *= 0.8;
                }
            }

            for (int i = 0; i < numericProps.Length; i++)
            {
                // A numeric property that is also used as the category is not charted against
                // itself, unless it is the only numeric property.
                if (numericProps[i] == categoryString && numericProps.Length > 1)
                    continue;

                string titleString = context.Analyzer.GetTitleString(null, new string[] { numericProps[i] });

                DataSeries ds = new DataSeries();
                DataSeriesMemberPathHint primaryValueHintHint = new DataSeriesMemberPathHint();
                primaryValueHintHint.Intent = DataSeriesIntent.PrimarySeriesValue;
                primaryValueHintHint.Path = numericProps[i];
                DataSeriesMemberPathHint catHints = new DataSeriesMemberPathHint();
                catHints.Intent = DataSeriesIntent.AxisLabelValue;
                catHints.Path = categoryString;
                ds.AddMemberPathHint(primaryValueHintHint);
                ds.AddMemberPathHint(catHints);
                if (actualCount > this.UseColumnThreshold)
                    ds.SuggestedSeries = DataSeriesType.Line;
                else
                    ds.SuggestedSeries = DataSeriesType.Column;

                // This runs after the Line or Column choice, so it only changes a type the context
                // does not support.
                this.FallbackTypeIfUnsupported(ds, context);

                ds.SuggestedPrimaryAxis = DataSeriesAxisType.Category;
                ds.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
                ds.Name = numericProps[i];
                if (titleString != null)
                {
                    ds.Title = titleString;
                }
                else
                {
                    ds.Title = numericProps[i];
                    ds.Title = context.Analyzer.ExpandCamelCasedWords(ds.Title);
                }
                if (context.AdjustPrioritiesBasedOnFitness)
                {
                    ds.Priority = (int)Math.Round(this.Priority * fitness);
                }
                context.AddDataSeries(ds, this);
            }
        }

        private bool PieChartIsSuitable(string numericColumn, DataSeriesAdapterRunContext context)
        {
            return context.Analyzer.NumericColumnHasDiverseValues(numericColumn);
        }

        /// <summary>
        /// Tries the types in a fixed order and keeps the first one the context accepts. If none is
        /// accepted it still ends on Line.
        /// </summary>
        private void FallbackTypeIfUnsupported(DataSeries series, DataSeriesAdapterRunContext context)
        {
            if (!context.HasValidType(series))
            {
                series.SuggestedSeries = DataSeriesType.Line;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.Column;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.Area;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.Spline;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.SplineArea;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.StepLine;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.StepArea;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.Point;
                if (context.HasValidType(series))
                    return;
                series.SuggestedSeries = DataSeriesType.Waterfall;
                if (context.HasValidType(series))
                    return;
                // there is always at least Line for valid types, so simply fall back to it.
                series.SuggestedSeries = DataSeriesType.Line;
            }
        }
        #endregion //Public

        #endregion //Methods
    }

}
