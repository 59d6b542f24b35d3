/*
 * Turns stock-style data into financial price series suggestions. Evaluate first resolves a date
 * path and a label path, which also registers the label property on the context. It then gathers
 * open, high, low, close and volume paths, from intent attributes or, failing that, from numeric
 * property names. It builds one DataSeries per group of four, each under a parent title taken by
 * reflection from the items source. Priority is scaled by a fitness factor that is higher when a
 * full set of price columns is found.
 */
using Synetors.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Reflection;
using Synetors.Controls.DataSource;
using Synetors.Controls.Charts.DataAdapters.Implementation;
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents a simple rule that applies to stock market data and can generate multiple FinancialPriceSeries
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SimpleFinancialPriceSeriesRule : IDataSeriesAdapterRule
    {
        #region Properties

        /// <summary>
        /// Gets or sets the priority of the data series produced by this rule.
        /// </summary>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the threshold for the number of elements that would be considered for distinctness checking
        /// </summary>
        public int DistinctCheckThreshold { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleFinancialPriceSeriesRule"/> class.
        /// </summary>
        public SimpleFinancialPriceSeriesRule()
        {
            // Same default priority as the category rule; Evaluate scales it by fitness, so 10
            // becomes 5 with no price columns and 12 with a full set.
            this.Priority = 10;
            this.DistinctCheckThreshold = 50000;
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Removes each target entry from source once. List.Remove drops only the first match, so a
        /// path listed twice in source loses one copy per occurrence in target.
        /// </summary>
        private void Except(List<string> source, List<string> target)
        {
            foreach (string prop in target)
            {
                if (source.Contains(prop))
                {
                    source.Remove(prop);
                }
            }
        }

        /// <summary>
        /// Picks the path for the date hint: the first AxisDateValue intent, else the first
        /// distinct DateTime property, else any DateTime property, else null. Unlike the label
        /// helper, it registers nothing on the context.
        /// </summary>
        internal static string GetTimeString(DataSeriesAdapterRunContext context, int distinctCheckThreshold)
        {
            string[] timeProps = context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisDateValue.ToString());
            if (timeProps.Length != 0)
            {
                return timeProps[0];
            }
            return context.Analyzer.GetFirstDistinctDateTimeProperty(distinctCheckThreshold) ??
                context.Analyzer.GetFirstDateTimeProperty();
        }
        /// <summary>
        /// Gets a single string denoting the property path to use for the PrimaryAxisLabels collection of a data series
        /// </summary>
        /// <param name="context">The adapter context</param>
        /// <returns></returns>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            return GetPrimaryAxisLabelsStringHelper(context, DistinctCheckThreshold);
        }
        /// <summary>
        /// Picks the label path in a fixed order: AxisDateValue intent, AxisLabelValue intent,
        /// distinct DateTime, distinct string, distinct monotonic numeric, then any string
        /// property. Each hit is also added to the context's property list for the current path, so
        /// calling it has side effects.
        /// </summary>
        internal static string GetPrimaryAxisLabelsStringHelper(DataSeriesAdapterRunContext context, int distinctCheckThreshold)
        {
            DataSeriesDataProviderAnalyzer analyzer = context.Analyzer;
            string[] timeProps = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisDateValue.ToString());
            if (timeProps.Length != 0)
            {
                // An intent-annotated date path is registered with the String property type, not
                // DateTime.
                context.AddProperty(context.GetCurrentPath(), timeProps[0], DataSeriesPropertyType.String);
                return timeProps[0];
            }
            timeProps = analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.AxisLabelValue.ToString());
            if (timeProps.Length != 0)
            {
                context.AddProperty(context.GetCurrentPath(), timeProps[0], DataSeriesPropertyType.String);
                return timeProps[0];
            }

            string prop = analyzer.GetFirstDistinctDateTimeProperty(distinctCheckThreshold);
            if (prop != null)
            {
                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.DateTime);
                return prop;

            }
            prop = analyzer.GetFirstDistinctStringProperty(distinctCheckThreshold);
            if (prop != null)
            {
                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.String);
                return prop;

            }
            // check for first monotonic numeric
            prop = analyzer.GetFirstDistinctMonotonicNumericProperty(distinctCheckThreshold);
            if (prop != null)
            {
                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.Numeric);
                return prop;
            }
            // Last resort: the property need not be distinct, and when none exists, null is
            // returned and nothing is registered.
            prop = analyzer.GetFirstStringProperty();
            if(prop != null)
            {
                context.AddProperty(context.GetCurrentPath(), prop, DataSeriesPropertyType.String);
            }
            return prop;
        }

        /// <summary>
        /// Thin alias used by Evaluate, so evaluating the rule registers the label property as a
        /// side effect.
        /// </summary>
        internal static string GetCategoryString(DataSeriesAdapterRunContext context, int distinctCheckThreshold)
        {
            return GetPrimaryAxisLabelsStringHelper(context, distinctCheckThreshold);
        }
        /// <summary>
        /// Evaluates a rule on a given run context
        /// </summary>
        /// <param name="context">The run context</param>
        public void Evaluate(DataSeriesAdapterRunContext context)
        {
            // Fitness starts low, so that without explicit price columns these series rank below
            // the default priority of other rules.
            double fitness = 0.5;
            string timeString = GetTimeString(context, this.DistinctCheckThreshold);
            // Can return the same path as timeString; both are added as separate hints on each
            // series.
            string categoryString = GetCategoryString(context, this.DistinctCheckThreshold);

            List<string> openProps = new List<string>(context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.OpenSeriesValue.ToString()));
            List<string> highProps = new List<string>(context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.HighSeriesValue.ToString()));
            List<string> lowProps = new List<string>(context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.LowSeriesValue.ToString()));
            List<string> closeProps = new List<string>(context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.CloseSeriesValue.ToString()));
            List<string> volumeProps = new List<string>(context.Analyzer.GetAllPropertiesWithIntent(DataSeriesIntent.VolumeSeriesValue.ToString()));

            // Only complete intent-annotated quadruples count. For example, two open, two high,
            // two low and one close annotation give one group.
            int iterationCount = Math.Min(openProps.Count, Math.Min(highProps.Count, Math.Min(lowProps.Count, closeProps.Count)));
            if (iterationCount > 0)
            {
                fitness = 1.2;
            }
            int actualCount = context.GetCurrentDataSource().ActualCount;
            // A single item gives a poor price chart, so its fitness is cut by a fifth: 0.5 × 0.8
            // = 0.4, or 1.2 × 0.8 = 0.96.
            if (context.AdjustPrioritiesBasedOnFitness)
            {
                if (actualCount == 1)
                {
                    fitness *= 0.8;
                }
            }
                // Fallback when no complete intent-annotated set exists: guess the roles from
                // numeric property names.
                if (iterationCount == 0)
                {
                    int numberOfSeries;
                    // Matching ignores case but needs the whole name. "Open" matches; "OpenPrice"
                    // stays among the remaining props.
                    List<string> remainingProps = new List<string>(context.Analyzer.GetAllNumericProperties());
                    foreach (string prop in remainingProps)
                    {
                        if (string.Equals(prop.ToLower(), "open"))
                        {
                            openProps.Add(prop);
                        }
                        else if (string.Equals(prop.ToLower(), "high"))
                        {
                            highProps.Add(prop);
                        }
                        else if (string.Equals(prop.ToLower(), "low"))
                        {
                            lowProps.Add(prop);
                        }
                        else if (string.Equals(prop.ToLower(), "close"))
                        {
                            closeProps.Add(prop);
                        }
                        else if (string.Equals(prop.ToLower(), "volume"))
                        {
                            volumeProps.Add(prop);
                        }
                    }
                    // Strips every path already assigned to a role, leaving only unclaimed numeric
                    // props for the round robin below.
                    Except(remainingProps, openProps);
                    Except(remainingProps, highProps);
                    Except(remainingProps, lowProps);
                    Except(remainingProps, closeProps);
                    Except(remainingProps, volumeProps);

                    // Volume paths are left out of this count, so a source with only a volume
                    // column gives zero and the rule adds nothing.
                    numberOfSeries = openProps.Count + highProps.Count + lowProps.Count + closeProps.Count + remainingProps.Count;

                    // Setting 1.2 here replaces the fitness computed above, including the
                    // single-item factor.
                    if (openProps.Count + highProps.Count + lowProps.Count + closeProps.Count >= 4)
                    {
                        fitness = 1.2;
                    }

                    if (numberOfSeries == 0)
                    {
                        // There are no financial properties
                        return;
                    }

                    // Groups of five columns make one series each. For example, 3 series-bearing
                    // props give 1 iteration and 12 give floor(12 / 5) = 2.
                    iterationCount = numberOfSeries <= 4 ? 1 : (int)Math.Floor((double)numberOfSeries / (double)5);
                    List<string>[] supportedAssignments = new List<string>[]{openProps, highProps, lowProps, closeProps, volumeProps};
                    int indexSupportedAssignment = 0;
                    // Unnamed props are dealt round robin into open, high, low, close, volume. For
                    // example, A to F give open A and F, high B, low C, close D, volume E.
                    while (remainingProps.Count > 0)
                    {
                        supportedAssignments[indexSupportedAssignment++ % supportedAssignments.Length].Add(remainingProps[0]);
                        remainingProps.RemoveAt(0);
                    }                    
                }

                // Computed once outside the loop; it may be null when the items source exposes no
                // title.
                string currentBasePath = GetDataSourceTitle(context.GetCurrentDataSource());
                for (int i = 0; i < iterationCount; i++)
                {
                    // Numbers each group when there are several. With a title "Stock", that gives
                    // "Stock1", "Stock2"; with a null title the pushed titles are "1", "2". Every
                    // push is matched by the pop at the end of the iteration.
                    context.PushParentTitle(iterationCount == 1 ? currentBasePath : currentBasePath + (i + 1));

                    // A role with fewer paths than groups yields null for that group, so a series
                    // can have incomplete price hints.
                    string open = openProps.Count > i ? openProps[i] : null;
                    string high = highProps.Count > i ? highProps[i] : null;
                    string low = lowProps.Count > i ? lowProps[i] : null;
                    string close = closeProps.Count > i ? closeProps[i] : null;

                    // String.Join treats null entries as empty, so a missing close gives a name
                    // ending in an underscore.
                    DataSeries series = new DataSeries()
                    {
                        Name = string.Join("_", new string[] { open, high, low, close }),
                        Title = context.Analyzer.GetTitleString(null, new string[] { open, high, low, close }),
                        SuggestedSeries = DataSeriesType.FinancialPrice,
                        SuggestedPrimaryAxis = DataSeriesAxisType.Category,
                        SuggestedSecondaryAxis = DataSeriesAxisType.Linear
                    };

                    if (context.AdjustPrioritiesBasedOnFitness)
                    {
                        // Rounded to the nearest integer. For example, 10 × 0.96 = 9.6 becomes 10,
                        // and 10 × 0.4 = 4.
                        series.Priority = (int)Math.Round(this.Priority * fitness);
                    }
                    series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.OpenSeriesValue, Path = open });
                    series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.HighSeriesValue, Path = high });
                    series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.LowSeriesValue, Path = low });
                    series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.CloseSeriesValue, Path = close });
                    // Volume is optional and paired by index with the price group.
                    if (volumeProps.Count > i)
                    {
                        series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.VolumeSeriesValue, Path = volumeProps[i] });
                    }
                    if(timeString != null)
                    {
                        series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.AxisDateValue, Path = timeString });
                    }
                    // Added even when categoryString is null.
                    series.AddMemberPathHint(new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.AxisLabelValue, Path = categoryString });
                    context.AddDataSeries(series, this);
                    context.PopParentTitle();
                }
        }

        /// <summary>
        /// Reads a title from the items source object by reflection. A property whose
        /// IDataIntentAttribute intent is "Title" takes precedence over one merely named "Title".
        /// If several qualify, the last one found wins.
        /// </summary>
        private string GetDataSourceTitle(IDataSourceLocalDataProvider provider)
        {
            // Returns null for a missing provider or items source, a source with neither title
            // property, or a title value of null.
            object itemsSource = provider == null ? null : provider.ItemsSource;
            if (itemsSource == null)
                return null;
            PropertyInfo[] properties = itemsSource.GetType().GetProperties();
            PropertyInfo intentProp = null;
            PropertyInfo namedProp = null;
            foreach (PropertyInfo prop in properties)
            {
                if (prop.Name == "Title")
                    namedProp = prop;
                // Attributes are looked up with inheritance; only the first one found is checked.
                object[] intents = prop.GetCustomAttributes(typeof(IDataIntentAttribute), true);
                IDataIntentAttribute intent = intents == null || intents.Length == 0 ? null : intents[0] as IDataIntentAttribute;
                if (intent != null && intent.Intent == "Title")
                    intentProp = prop;
            }
            if (intentProp == null)
                intentProp = namedProp;

            object value = intentProp != null ? intentProp.GetValue(itemsSource, null) : null;
            if (value == null)
                return null;

            // Non-string values are turned into text with ToString.
            return value.ToString();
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
        /// Returns the set of collection expressions that are extracted as a side effect of invoking this rule on a context.
        /// </summary>
        /// <param name="context">A data series adapter rule context that includes the entire learning state accumulated by invoking this rule on a given source collection.</param>
        /// <returns>
        /// An *array of strings* denoting the property paths that would correspond to the data path to use for the label of the data series, or <c>null</c> for no label.
        /// </returns>
        public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context)
        {
            // Reuses the single-label helper, so this also registers the label property on the
            // context and returns at most one path.
            string primaryLabel = GetPrimaryAxisLabelsString(context);
            if(primaryLabel == null)
            {
                return null;
            }
            return new string[] { primaryLabel };
        }

        #endregion Methods
    }
}
