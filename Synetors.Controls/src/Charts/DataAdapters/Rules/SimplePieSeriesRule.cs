using System;
using System.Collections.Generic;
using Synetors.Controls.DataSource;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents an IDataAdapterRule implementation intended for analysis of data schema with a single category column
    /// and a single numeric value column.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class SimplePieSeriesRule : IDataSeriesAdapterRule
    {
        /// <summary>
        /// Stored by GetPrimaryAxisLabelsString and read in Evaluate; it stays 1 until that method
        /// has been called on this instance.
        /// </summary>
        private double _categoryStringFitness = 1d;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimplePieSeriesRule" /> class.
        /// </summary>
        public SimplePieSeriesRule()
        {
            Priority = 10;
            // A value of 0 turns off the uniqueness checks on the data, as the property
            // documentation describes.
            DistinctCheckThreshold = 50000;
            UseColumnThreshold = 30;
        }

        /// <summary>
        /// Gets or sets the priority of this instance of the QuickChart rule. This value determines in which order given rules are evaluated. The default value is 10.
        /// </summary>
        public int Priority
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of distinct values, needed to be present in the foreground column in order for the column to be suggested as the primary axis
        /// labels rather than the secondary axis labels. Values, lower than that threshold will be suggested as the secondary axis labels.
        /// </summary>
        public int UseColumnThreshold
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the allowed amount of records up to which the DataSeriesAdapter will analyze the data for uniqueness of property values when evaluating the
        /// Quick charts rules. The default value is 50000. Setting the value to 0 will not check for uniqueness of the values in the data.
        /// </summary>
        public int DistinctCheckThreshold
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the label string that should be used for the primary axis category values.
        /// </summary>
        /// <param name="context">A DataSeriesAdapterRunContext instance that contains information related to the
        /// current adaptation of a specific DataSeriesAdapter.</param>
        /// <returns>A string typically representing the property title that should be used for the primary axis category values.</returns>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            double tmpFitness = 1d;
            // The fitness reflects which kind of category column was found, from 1 for a distinct
            // string column to 0.6 for the fallbacks, and is kept for later calls to Evaluate.
            string result = GetPrimaryAxisLabelsStringHelper(context.Analyzer, DistinctCheckThreshold, ref tmpFitness);
            _categoryStringFitness = tmpFitness;
            return result;
        }

        /// <summary>
        /// Gets a list of strings that should be used to find additional value-type bindings in instances of DataSeriesAdapterRunContext.
        /// </summary>
        /// <param name="context">A DataSeriesAdapterRunContext instance that contains information related to the
        /// current adaptation of a specific DataSeriesAdapter.</param>
        /// <returns>An array of strings that should be used to find additional value-type bindings in instances of DataSeriesAdapterRunContext.</returns>
        public virtual string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Gets an array of label strings that should be used for the primary axis category values.
        /// </summary>
        /// <param name="context">A DataSeriesAdapterRunContext instance that contains information related to the
        /// current adaptation of a specific DataSeriesAdapter.</param>
        /// <returns>An array of strings typically representing the property titles used which should be used for the primary axis category values.</returns>
        public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context)
        {
            DataSeriesDataProviderAnalyzer analyzer = context.Analyzer;
            // Columns marked as axis labels replace every other candidate; otherwise string, date
            // and distinct monotonic numeric columns are gathered, the excluded ones included.
            string[] axisLabelProps = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisLabelValue.ToString());
            if (axisLabelProps.Length > 0)
            {
                for (int i = 0; i < axisLabelProps.Length; i++)
                {
                    context.AddProperty(context.GetCurrentPath(), axisLabelProps[i], DataSeriesPropertyType.String);
                }

                return axisLabelProps;
            }

            string[] stringProperties = analyzer.GetAllStringProperties();
            string[] dateTimeProperties = analyzer.GetAllDateTimeProperties();
            string[] numericProperties = analyzer.GetAllDistinctMonotonicNumericProperties(DistinctCheckThreshold);

            // The set removes a column that shows up in more than one list; AddProperty is still
            // called each time a list contains it.
            HashSet<string> strings = new HashSet<string>();

            for (int i = 0; i < stringProperties.Length; i++)
            {
                string val = stringProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.String);
            }

            for (int i = 0; i < dateTimeProperties.Length; i++)
            {
                string val = dateTimeProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.DateTime);
            }

            for (int i = 0; i < numericProperties.Length; i++)
            {
                string val = numericProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.Numeric);
            }

            stringProperties = analyzer.GetAllExcludedStringProperties();
            dateTimeProperties = analyzer.GetAllExcludedDateTimeProperties();
            numericProperties = analyzer.GetAllExcludedDistinctMonotonicNumericProperties(DistinctCheckThreshold);

            for (int i = 0; i < stringProperties.Length; i++)
            {
                string val = stringProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.String);
            }

            for (int i = 0; i < dateTimeProperties.Length; i++)
            {
                string val = dateTimeProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.DateTime);
            }

            for (int i = 0; i < numericProperties.Length; i++)
            {
                string val = numericProperties[i];
                strings.Add(val);

                context.AddProperty(context.GetCurrentPath(), val, DataSeriesPropertyType.Numeric);
            }

            // The results follow the set's enumeration order, which is not guaranteed to match the
            // order columns were added.
            string[] results = new string[strings.Count];
            int ctr = 0;
            foreach (var str in strings)
            {
                results[ctr] = str;
                ctr++;
            }

            return results;
        }

        internal static string GetPrimaryAxisLabelsStringHelper(DataSeriesDataProviderAnalyzer analyzer, int distinctCheckThreshold,
            ref double fitness)
        {
            string[] axisLabelProps = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisLabelValue.ToString());
            if (axisLabelProps.Length > 0)
            {
                // A marked axis-label column is returned without touching fitness, so the caller's
                // starting value stays in place.
                return axisLabelProps[0];
            }

            string prop = analyzer.GetFirstDistinctStringProperty(distinctCheckThreshold);
            // This search order sets both the category column and its fitness: distinct string 1,
            // evenly spaced monotonic numeric 0.8, other monotonic numeric 0.7, distinct date 0.6,
            // any string 0.6.
            fitness = 1d;
            if (prop != null)
            {
                fitness = 1d;
                return prop;
            }

            prop = analyzer.GetFirstDistinctMonotonicNumericPropertyWithEvenSpacing(distinctCheckThreshold);
            if (prop != null)
            {
                fitness = .8d;
                return prop;
            }

            prop = analyzer.GetFirstDistinctMonotonicNumericProperty(distinctCheckThreshold);
            if (prop != null)
            {
                fitness = .7d;
                return prop;
            }

            prop = analyzer.GetFirstDistinctDateTimeProperty(distinctCheckThreshold);
            if (prop != null)
            {
                fitness = .6d;
                return prop;
            }

            fitness = .6;
            // May be null when the data has no string column at all.
            prop = analyzer.GetFirstStringProperty();
            return prop;
        }

        internal static string GetCategoryString(DataSeriesAdapterRunContext context, int distinctCheckThreshold)
        {
            // The fitness found here is thrown away; Evaluate uses _categoryStringFitness instead.
            double fitness = 1d;
            return GetPrimaryAxisLabelsStringHelper(context.Analyzer, distinctCheckThreshold, ref fitness);
        }

        /// <summary>
        /// Evaluates the ADO.NET schema against this IDataSeriesAdapterRule implementation
        /// and assigns some suggestions on how to visualize it.
        /// </summary>
        /// <param name="context">An instance of DataSeriesAdapterRunContext which is used to store quickly constructed data series.</param>
        public void Evaluate(DataSeriesAdapterRunContext context)
        {
            double fitness = 1d;
            string catProp = GetCategoryString(context, DistinctCheckThreshold);

            if (context.AdjustPrioritiesBasedOnFitness)
            {
                fitness *= _categoryStringFitness;
            }

            string[] propNames = null;

            string[] valPropNames = context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.PrimarySeriesValue.ToString());
            if (valPropNames.Length > 0)
            {
                propNames = valPropNames;
            }

            if (propNames == null)
            {
                propNames = context.Analyzer.GetAllNumericProperties();
            }

            if (propNames == null || propNames.Length == 0)
            {
                return;
            }

            int count = context.GetCurrentDataSource().ActualCount;
            // A bonus of 1.1 applies only with exactly one value column and between 2 and 11 rows
            // whose values vary, which is where a pie reads well.
            if (context.AdjustPrioritiesBasedOnFitness && propNames.Length != 0 && propNames.Length < 2 &&
                count > 1 && count < 12 && PieChartIsSuitable(propNames[0],context))
            {
                fitness *= 1.1;
            }

            for (int i = 0; i < propNames.Length; i++)
            {
                // A numeric column chosen as the category is skipped as a value, unless it is the
                // only numeric column.
                if (propNames[i] == catProp && propNames.Length > 1)
                {
                    continue;
                }

                string[] props = new string[1];
                props[0] = propNames[i];

                string title = context.Analyzer.GetTitleString(null, props);

                DataSeries ds = new DataSeries();
                DataSeriesMemberPathHint dAxisHint1 = new DataSeriesMemberPathHint();
                dAxisHint1.Intent = DataSeriesIntent.PrimarySeriesValue;
                dAxisHint1.Path = propNames[i];

                DataSeriesMemberPathHint cAxisHint1 = new DataSeriesMemberPathHint();
                cAxisHint1.Intent = DataSeriesIntent.AxisLabelValue;
                // catProp can be null when no category column was found, and the hint is then
                // added with a null path.
                cAxisHint1.Path = catProp;

                ds.AddMemberPathHint(dAxisHint1);
                ds.AddMemberPathHint(cAxisHint1);

                ds.SuggestedSeries = DataSeriesType.Pie;
                FallbackTypeIfUnsupported(ds, context);
                ds.SuggestedPrimaryAxis = DataSeriesAxisType.ProportionalCategoryAngle;
                ds.SuggestedSecondaryAxis = DataSeriesAxisType.RadialLinear;
                ds.Name = propNames[i];
                if (title != null)
                {
                    ds.Title = title;
                }
                else
                {
                    ds.Title = propNames[i];
                    ds.Title = context.Analyzer.ExpandCamelCasedWords(ds.Title);
                }

                if (context.AdjustPrioritiesBasedOnFitness)
                {
                    ds.Priority = (int)Math.Round(Priority * fitness);
                }

                context.AddDataSeries(ds, this);
            }
        }

        private bool PieChartIsSuitable(string numericColumn, DataSeriesAdapterRunContext context)
        {
            return context.Analyzer.NumericColumnHasDiverseValues(numericColumn);
        }

        /// <summary>
        /// Does nothing, so Pie is always kept, whether or not the context supports it.
        /// </summary>
        private void FallbackTypeIfUnsupported(DataSeries series, DataSeriesAdapterRunContext context)
        {
        }
    }
}
