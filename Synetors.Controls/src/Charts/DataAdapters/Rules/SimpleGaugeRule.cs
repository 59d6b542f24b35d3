using System;
using Synetors.Controls.DataSource;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents an IDataAdapterRule implementation intended for analysis of data contained in a one-dimensional, purely numeric data table.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class SimpleGaugeRule : IDataSeriesAdapterRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleGaugeRule" /> class.
        /// </summary>
        public SimpleGaugeRule()
        {
            Priority = 10;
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
        /// Gets the label string that should be used for the primary axis category values.
        /// </summary>
        /// <param name="context">A DataSeriesAdapterRunContext instance that contains information related to the
        /// current adaptation of a specific DataSeriesAdapter.</param>
        /// <returns>A string typically representing the property title that should be used for the primary axis category values.</returns>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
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
            return null;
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
        /// Evaluates the ADO.NET schema against this IDataSeriesAdapterRule implementation
        /// and assigns some suggestions on how to visualize it.
        /// </summary>
        /// <param name="context">An instance of DataSeriesAdapterRunContext which is used to store quickly constructed data series.</param>
        public void Evaluate(DataSeriesAdapterRunContext context)
        {
            double fitness = 1d;

            string[] propNames = null;

            // Columns marked as primary series values take precedence; all numeric columns are
            // used only when none are marked.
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

            // A single-row data set raises fitness to 1.2, and to 1.44 when it also has a single
            // value column, so the default priority 10 becomes 12 or 14.
            if (context.AdjustPrioritiesBasedOnFitness && count == 1)
            {
                fitness *= 1.2;
            }

            if (context.AdjustPrioritiesBasedOnFitness && count == 1 && propNames.Length == 1)
            {
                fitness *= 1.2;
            }

            // Fitness is computed before this check, but only single-row data produces gauge
            // series; any other count adds nothing.
            if (count != 1)
            {
                return;
            }

            // Each value column gets its own gauge series; the suggestions are not merged.
            for (int i = 0; i < propNames.Length; i++)
            {
                string[] props = new string[1];
                props[0] = propNames[i];

                string title = context.Analyzer.GetTitleString(null, props);

                DataSeries ds = new DataSeries();
                DataSeriesMemberPathHint dAxisHint1 = new DataSeriesMemberPathHint();
                dAxisHint1.Intent = DataSeriesIntent.PrimarySeriesValue;
                dAxisHint1.Path = propNames[i];
                ds.AddMemberPathHint(dAxisHint1);

                ds.SuggestedSeries = DataSeriesType.RadialGauge;
                // If the context rejects a radial gauge, a linear gauge is tried; when neither is
                // valid the series keeps LinearGauge and is still added.
                FallbackTypeIfUnsupported(ds, context);
                ds.SuggestedPrimaryAxis = DataSeriesAxisType.NotApplicable;
                ds.SuggestedSecondaryAxis = DataSeriesAxisType.NotApplicable;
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

                // The single row's value for this column becomes the gauge's Data.
                ds.Data = context.Analyzer.GetNonNullPropertyValue(propNames[i]);

                if (context.AdjustPrioritiesBasedOnFitness)
                {
                    ds.Priority = (int)Math.Round(Priority * fitness);
                }

                context.AddDataSeries(ds, this);
            }
        }

        private void FallbackTypeIfUnsupported(DataSeries series, DataSeriesAdapterRunContext context)
        {
            if (!context.HasValidType(series))
            {
                series.SuggestedSeries = DataSeriesType.RadialGauge;
                if (!context.HasValidType(series))
                {
                    series.SuggestedSeries = DataSeriesType.LinearGauge;
                    context.HasValidType(series);
                }
            }
        }
    }
}
