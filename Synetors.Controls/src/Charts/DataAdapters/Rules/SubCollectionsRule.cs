using Synetors.Collections;
using System;
using System.Windows;
using Synetors.Controls.Charts.DataAdapters.Implementation;
using Synetors.Controls.DataSource;
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents a rule that can generate data series from sub collections.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class SubCollectionsRule : IDataSeriesAdapterRule
    {
        #region Properties

        #region Public

        /// <summary>
        /// Gets or sets the priority of the data series.
        /// </summary>
        /// <remarks>
        /// This rule doesn't directly generate data series, only for its children. Therefore this property is only
        /// used as the default priority for the children rule
        /// 
        /// Default priority is 0
        /// </remarks>
        public int Priority { get; set; }

        /// <summary>
        /// Gets or sets the transformation threshold.
        /// </summary>
        /// <remarks>
        /// Collections that have more elements than the threshold will not be transformed by this rule
        /// 
        /// Default threshold is 50
        /// </remarks>
        public int CollectionTransformationThreshold { get; set; }

        #endregion // Public

        #endregion // Properties

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SubCollectionsRule"/> class.
        /// </summary>
        public SubCollectionsRule()
        {
            // The children's rules run with their own priorities. This value is only the default
            // for them.
            this.Priority = 0;
            // Collections larger than this are left alone by all three entry points, so a large
            // outer list does not trigger recursion for each item.
            this.CollectionTransformationThreshold = 50;
        }
        #endregion Constructors

        #region Methods

        #region Public

        #region IDataSeriesAdapterRule Implementation

        /// <summary>
        /// Executes the sub collection rule.
        /// </summary>
        /// <param name="context">
        /// The context used by the data series adapter.
        /// </param>
        /// <remarks>
        /// This method runs the rules on each subcollection within the current collection, provided the current
        /// collection is not empty and does not exceed the threshold.
        /// </remarks>
        public void Evaluate(DataSeriesAdapterRunContext context)
        {
            IDataSourceLocalDataProvider dsProvider = context.GetCurrentDataSource();
            if (dsProvider == null)
            {
                return;
            }
            int actualCount = dsProvider.ActualCount;
            if (actualCount == 0 || actualCount > this.CollectionTransformationThreshold)
            {
                return;
            }
            object item0 = dsProvider.GetItemAtIndex(0);
            // Only the first item decides whether the source counts as a collection of
            // collections. Later items that are not collections are skipped.
            if (context.Analyzer.IsCollection(item0))
            {
                for (int i = 0; i < actualCount; i++)
                {
                    object item = dsProvider.GetItemAtIndex(i);
                    if (context.Analyzer.IsCollection(item))
                    {
                        string title = context.Analyzer.GetTitleString(item, null);
                        if (title != null)
                        {
                            // The parent title is pushed only when one exists, and the pop below
                            // follows the same condition, so the title stack stays balanced.
                            context.PushParentTitle(title);
                        }

                        // The recursion type is set just for the nested call and put back to None
                        // afterwards, so rules outside this loop are unaffected. The index path
                        // "[i]" ties each sub-collection to its place in the parent.
                        context.SetRecursionType(DataAdapterRunContextRecursionType.Evaluate);
                        context.RecurseRules(item, "[" + i + "]", false);
                        context.SetRecursionType(DataAdapterRunContextRecursionType.None);

                        if (title != null)
                        {
                            context.PopParentTitle();
                        }
                    }
                }
            }

        }

        /// <summary>
        /// This rule doesn't apply for Primary Axis labels. Therefore this method always returns <c>null</c>
        /// </summary>
        /// <param name="context">
        /// The adapter run context.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context)
        {
            return null;
        }

        /// <summary>
        /// Gets a single string denoting the property path to use for the additional values of any generated data series
        /// </summary>
        /// <param name="context">The adapter run context</param>
        /// <returns></returns>
        public virtual string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context)
        {

            IDataSourceLocalDataProvider dsProvider = context.GetCurrentDataSource();
            if (dsProvider == null)
            {
                return null;
            }
            int actualCount = dsProvider.ActualCount;
            if (actualCount == 0 || actualCount > this.CollectionTransformationThreshold)
            {
                return null;
            }
            DataSeriesDataProviderAnalyzer analyzer = context.Analyzer;
            object item0 = dsProvider.GetItemAtIndex(0);
            if (!analyzer.IsCollection(item0))
            {
                return null;
            }
            for (int i = 0; i < actualCount; i++)
            {
                object item = dsProvider.GetItemAtIndex(i);
                if (context.Analyzer.IsCollection(item))
                {
                    string title = context.Analyzer.GetTitleString(item, null);
                    if (title != null)
                    {
                        context.PushParentTitle(title);
                    }

                    context.SetRecursionType(DataAdapterRunContextRecursionType.AdditionalValue);
                    context.RecurseRules(item, "[" + i + "]", false);
                    context.SetRecursionType(DataAdapterRunContextRecursionType.None);

                    if (title != null)
                    {
                        context.PopParentTitle();
                    }

                    object agent = dsProvider.GetItemAtIndex(i);
                    // Fetching the sub-provider pushes it onto the context. PopSubProvider below
                    // has to run once for every call, or the provider stack drifts.
                    IDataSourceLocalDataProvider subProvider = context.GetSubProvider(agent, "[" + i + "]");

                    string[] propForPaths = subProvider.ActualSchema.PropertyNames;
                    for (int sp = 0; sp < propForPaths.Length; sp++)
                    {
                        string prop = propForPaths[sp];
                        DataSourceSchemaPropertyType type = subProvider.ActualSchema.PropertyTypes[sp];
                        // DateTimeOffset is treated as DateTime. Every type that is neither string
                        // nor date is registered as Numeric.
                        DataSeriesPropertyType propType =
                            type == DataSourceSchemaPropertyType.StringValue ? DataSeriesPropertyType.String :
                            type == DataSourceSchemaPropertyType.DateTimeValue ? DataSeriesPropertyType.DateTime :
                            type == DataSourceSchemaPropertyType.DateTimeOffsetValue ? DataSeriesPropertyType.DateTime :
                            DataSeriesPropertyType.Numeric;
                        context.AddProperty(context.GetCurrentPath(), prop, propType);
                    }

                    context.PopSubProvider();
                }
            }
            // The result is the property list built up on the context, including entries that the
            // recursion added.
            return context.GetPropertyArray();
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

            IDataSourceLocalDataProvider dsProvider = context.GetCurrentDataSource();
            if (dsProvider == null)
            {
                return null;
            }
            int actualCount = dsProvider.ActualCount;
            if (actualCount == 0 || actualCount > this.CollectionTransformationThreshold)
            {
                return null;
            }
            DataSeriesDataProviderAnalyzer analyzer = context.Analyzer;
            object item0 = dsProvider.GetItemAtIndex(0);
            if (!analyzer.IsCollection(item0))
            {
                return null;
            }
            for (int i = 0; i < actualCount; i++)
            {
                object item = dsProvider.GetItemAtIndex(i);
                if (context.Analyzer.IsCollection(item))
                {
                    string title = context.Analyzer.GetTitleString(item, null);
                    if (title != null)
                    {
                        context.PushParentTitle(title);
                    }
                    context.SetRecursionType(DataAdapterRunContextRecursionType.PrimaryAxisLabels);
                    context.RecurseRules(item, "[" + i + "]", false);
                    context.SetRecursionType(DataAdapterRunContextRecursionType.None);
                    if (title != null)
                    {
                        context.PopParentTitle();
                    }
                }
            }
            return context.GetPropertyArray();
        }

        #endregion // IDataSeriesAdapterRule Implementation

        #endregion // Public

        #endregion // Methods
    }

}
