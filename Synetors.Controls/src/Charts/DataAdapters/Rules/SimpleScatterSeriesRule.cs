using Synetors.Collections;
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.Charts.DataAdapters.Implementation;
using Synetors.Controls.DataSource;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents a simple rule that applies to numeric data and can generate scatter or line series
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SimpleScatterSeriesRule : IDataSeriesAdapterRule
    {
        #region Properties

        /// <summary>
        /// Gets or sets the priority of the data series produced by this rule.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the number of elements that would be checked for monotonicity
        /// </summary>
        public int MonotonicCheckAmount { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleScatterSeriesRule"/> class.
        /// </summary>
        public SimpleScatterSeriesRule()
        {
            // The default priority of 9 sits just below the category and financial rules' default
            // of 10.
            this.Priority = 9;
            // Above this item count the monotonicity check is skipped and a point series is
            // suggested.
            this.MonotonicCheckAmount = 10000;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Evaluates a rule on a given run context
        /// </summary>
        /// <param name="context">The run context</param>
        public void Evaluate(DataSeriesAdapterRunContext context)
        {
            string[] numericProps = context.Analyzer.GetAllNumericProperties();
            if (numericProps.Length == 0)
            {
                return;
            }
            int actualCount = context.GetCurrentDataSource().ActualCount;
            List<string> remainingProps = new List<string>();
            for (int i = 0; i < numericProps.Length; i++)
            {
                remainingProps.Add(numericProps[i]);
            }

            // X names are pulled out before Y names. Both helpers remove what they match from
            // remainingProps, so no property can end up in both lists.
            List<string> xProps = this.GetXProps(remainingProps);
            List<string> yProps = this.GetYProps(remainingProps);
            string[] xIntentedProps = context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.SeriesX.ToString());
            string[] yIntentedProps = context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.SeriesY.ToString());
            // set the xIntentedProps as the xProps. If they're having a value of intent, then we don't
            // really need anything else
            if (xIntentedProps.Length != 0 && yIntentedProps.Length != 0 && xIntentedProps.Length == yIntentedProps.Length)
            {
                xProps.Clear();
                yProps.Clear();
                remainingProps.Clear();
                for (int i = 0; i < xIntentedProps.Length; i++)
                {
                    xProps.Add(xIntentedProps[i]);
                    yProps.Add(yIntentedProps[i]);
                }
            }

            int iterationCount = 0;

            // create an iteration for the pair elements
            iterationCount = 0;
            for (; iterationCount < Math.Min(xProps.Count, yProps.Count); iterationCount++)
            {
                string titleString = context.Analyzer.GetTitleString(null, new string[] { xProps[iterationCount], yProps[iterationCount] });
                CreateScatterSeries(context, xProps[iterationCount], yProps[iterationCount], titleString);
            }

            // for the remaining elements, put them both back into the collection of remainingProps
            for (; iterationCount < xProps.Count; iterationCount++)
            {
                remainingProps.Add(xProps[iterationCount]);
            }
            for (; iterationCount < yProps.Count; iterationCount++)
            {
                remainingProps.Add(yProps[iterationCount]);
            }

            // create iterations for all the other pairs
            for (int i = 0; i < remainingProps.Count; i += 2)
            {
                if (i + 1 < remainingProps.Count)
                {
                    string titleString = context.Analyzer.GetTitleString(null, new string[] { remainingProps[i], remainingProps[i + 1] });
                    CreateScatterSeries(context, remainingProps[i], remainingProps[i + 1], titleString);
                }
            }
        }

        private List<string> GetYProps(List<string> remainingProps)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < remainingProps.Count; i++)
            {
                if (IsYProp(remainingProps[i]))
                {
                    result.Add(remainingProps[i]);
                    // Stepping i back after RemoveAt makes sure the element that slides into the
                    // freed slot is still checked.
                    remainingProps.RemoveAt(i);
                    i--;
                }
            }
            return result;
        }

        private bool IsYProp(string v)
        {
            if (string.Equals(v.ToLower(), "y"))
                return true;
            if (string.Equals(v.ToLower(), "yvalue"))
                return true;
            return false;
        }

        private List<string> GetXProps(List<string> remainingProps)
        {
            List<string> result = new List<string>();
            for (int i = 0; i < remainingProps.Count; i++)
            {
                if (IsXProp(remainingProps[i]))
                {
                    result.Add(remainingProps[i]);
                    remainingProps.RemoveAt(i);
                    i--;
                }
            }
            return result;
        }
        private bool IsXProp(string v)
        {
            if (string.Equals(v.ToLower(), "x"))
                return true;
            if (string.Equals(v.ToLower(), "xvalue"))
                return true;
            return false;
        }

        private void CreateScatterSeries(DataSeriesAdapterRunContext context, string xValue, string yValue, string titleString)
        {
            DataSeries ds = new DataSeries();
            ds.Name = xValue + "_" + yValue;
            if (titleString != null)
            {
                ds.Title = titleString;
            }
            else
            {
                ds.Title = xValue + " - " + yValue;
                ds.Title = context.Analyzer.ExpandCamelCasedWords(ds.Title);
            }
            DataSeriesMemberPathHint xValueHint = new DataSeriesMemberPathHint();
            xValueHint.Intent = DataSeriesIntent.SeriesX;
            xValueHint.Path = xValue;
            DataSeriesMemberPathHint yValueHint = new DataSeriesMemberPathHint();
            yValueHint.Intent = DataSeriesIntent.SeriesY;
            yValueHint.Path = yValue;

            ds.AddMemberPathHint(xValueHint);
            ds.AddMemberPathHint(yValueHint);
            bool isMonotonic;
            IDataSourceLocalDataProvider currentDataSource = context.GetCurrentDataSource();
            // A large source is never scanned for monotonic order. A monotonic X suggests a line,
            // and anything else suggests points.
            if (currentDataSource.ActualCount > this.MonotonicCheckAmount)
            {
                ds.SuggestedSeries = DataSeriesType.ScatterPoint;
            }
            else
            {
                isMonotonic = context.Analyzer.IsMonotonic(currentDataSource, xValue, this.MonotonicCheckAmount);
                if (isMonotonic)
                {
                    ds.SuggestedSeries = DataSeriesType.ScatterLine;
                }
                else
                {
                    ds.SuggestedSeries = DataSeriesType.ScatterPoint;
                }
            }
            ds.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
            ds.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;

            context.AddDataSeries(ds, this);
        }

        /// <summary>
        /// Gets a single string denoting the property path to use for the PrimaryAxisLabels collection of a data series
        /// </summary>
        /// <param name="context">The adapter context</param>
        /// <returns></returns>
        /// <remarks>
        /// This rule creates XY series which don't require a PrimaryAxisLabels collection. Therefore this method
        /// always returns null
        /// </remarks>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Gets a single string denoting the property path to use for the additional values of any generated data series
        /// </summary>
        /// <param name="context">The adapter run context</param>
        /// <returns></returns>
        /// <remarks>
        /// This rule creates XY series which don't require any Additional Values. Therefore this method
        /// always returns null.
        /// </remarks>
        public virtual string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Returns the set of collection expressions that are extracted as a side effect of invoking this rule on a context.
        /// </summary>
        /// <param name="context">A data series adapter rule context that includes the entire learning state accumulated by invoking this rule on a given source collection.</param>
        /// <returns>
        /// An *array of strings* denoting the property paths that would correspond to the data path to use for the label of the data series, or <c>null</c> for no label.
        /// </returns>
        public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context)
        {
            string primaryLabel = GetPrimaryAxisLabelsString(context);
            if (primaryLabel == null)
            {
                return null;
            }
            return new string[] { primaryLabel };
        }

        #endregion Methods
    }
}
