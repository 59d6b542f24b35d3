/*
 * Builds one DataSeries from a ShapeDataInfo and registers it with the run context. Every binding
 * that has a path becomes a member path hint. The suggested series type is then chosen from the
 * scatter type, the number of points, the bindings present and whether the data may be geographic.
 * For any scatter type other than Unknown, PossiblyGeo swaps the scatter type for its geographic
 * counterpart. For point data, SmallDataSourceThreshold and HugeDataSourceThreshold split the
 * choice into three size bands, and only the smallest band can give bubble or line series. Polygon
 * data may have its fill binding replaced before the fill hint is added. The title is resolved
 * from the binding that decided the type and is then camel-case expanded.
 */
using System;
using Synetors.Controls.Maps;
using Synetors.Controls.DataSource;
using IntentEnum = Synetors.Controls.Charts.DataAdapters.DataSeriesIntent;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
    /// <summary>
    /// Represents an IDataAdapterRule implementation intended for analysis of data containing geolocation information
    /// in the form of dataShapeMapProperty.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class ShapeDataRule : ScatterDataRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShapeDataRule" /> class.
        /// </summary>
        public ShapeDataRule()
        {
            // Twenty is above the value of 10 that the gauge and pie rules set.
            Priority = 20;
        }

        internal override void AddDataSeries(DataSeriesAdapterRunContext context, ShapeDataInfo data)
        {
            DataSeries ds = new DataSeries();

            if (data.AdjustPrioritiesBasedOnFitness)
            {
                // The series priority comes from data.Priority, not this rule's Priority property;
                // with Priority 20 and Fitness 0.8 it becomes 16. Math.Round rounds a midpoint to
                // the even number, so 12.5 gives 12. If AdjustPrioritiesBasedOnFitness is false,
                // the series keeps the priority the DataSeries already has.
                ds.Priority = (int)Math.Round(data.Priority * data.Fitness);
            }

            IDataSourceLocalDataProvider provider = context.GetCurrentDataSource();

            if (data.BindingX.HasPath())
            {
                ds.AddMemberPathHint(data.BindingX);
            }
            if (data.BindingY.HasPath())
            {
                ds.AddMemberPathHint(data.BindingY);
            }
            if (data.BindingValue.HasPath())
            {
                ds.AddMemberPathHint(data.BindingValue);
            }
            if (data.BindingRadius.HasPath())
            {
                ds.AddMemberPathHint(data.BindingRadius);
            }
            if (data.BindingLabel.HasPath())
            {
                ds.AddMemberPathHint(data.BindingLabel);
            }
            // The fill hint is not added here but after the polygon branch, which may change
            // BindingFill.
            if (data.BindingShapes.HasPath())
            {
                ds.AddMemberPathHint(data.BindingShapes);
            }

            // Unknown shapes get no title here, so ExpandCamelCasedWords later runs on the title
            // the new DataSeries already has.
            if (data.ScatterType == ScatterType.Unknown)
            {
                ds.SuggestedSeries = DataSeriesType.Unknown;
            }
            else if (data.ScatterType == ScatterType.Point)
            {
                // In the small band, radius beats fill, fill beats value, and only when none of
                // these has a path are X and Y used.
                if (data.PointsTotal <= SmallDataSourceThreshold)
                {
                    if (data.BindingRadius.HasPath())
                    {
                        ds.SuggestedSeries = DataSeriesType.ScatterBubble;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicBubble;
                        }

                        // The title comes from the binding that chose the series type.
                        ds.Title = ResolveTitle(context, data.BindingRadius.Path);
                    }
                    else if (data.BindingFill.HasPath())
                    {
                        ds.SuggestedSeries = DataSeriesType.ScatterArea;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicScatterArea;
                        }

                        ds.Title = ResolveTitle(context, data.BindingFill.Path);
                    }
                    else if (data.BindingValue.HasPath())
                    {
                        ds.SuggestedSeries = DataSeriesType.ScatterContour;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicContour;
                        }

                        ds.Title = ResolveTitle(context, data.BindingValue.Path);
                    }
                    else
                    {
                        // The monotonic test is gated by ItemsTotal, not PointsTotal, and runs
                        // only when there are at most MonotonicCheckAmount items.
                        if (data.ItemsTotal <= MonotonicCheckAmount)
                        {
                            // Either X or Y being monotonic is enough to suggest a line.
                            if (data.Analyzer.IsMonotonic(data.Provider, data.BindingX.Path, MonotonicCheckAmount) ||
                                data.Analyzer.IsMonotonic(data.Provider, data.BindingY.Path, MonotonicCheckAmount))
                            {
                                ds.SuggestedSeries = DataSeriesType.ScatterLine;
                                if (data.PossiblyGeo)
                                {
                                    // When X or Y is monotonic and the data may be geographic, the
                                    // suggestion is a polyline series, not a polygon.
                                    ds.SuggestedSeries = DataSeriesType.GeographicPolyline;
                                }
                            }
                            else
                            {
                                ds.SuggestedSeries = DataSeriesType.ScatterPoint;
                                if (data.PossiblyGeo)
                                {
                                    ds.SuggestedSeries = DataSeriesType.GeographicScatter;
                                }
                            }
                        }
                        else
                        {
                            ds.SuggestedSeries = DataSeriesType.ScatterPoint;
                            if (data.PossiblyGeo)
                            {
                                ds.SuggestedSeries = DataSeriesType.GeographicScatter;
                            }
                        }

                        // When the type comes from X and Y alone, the title combines both paths.
                        ds.Title = ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
                    }
                }
                else if (data.PointsTotal <= HugeDataSourceThreshold)
                {
                    if (data.BindingFill.HasPath())
                    {
                        ds.SuggestedSeries = DataSeriesType.ScatterArea;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicScatterArea;
                        }

                        ds.Title = ResolveTitle(context, data.BindingFill.Path);
                    }
                    else if (data.BindingValue.HasPath())
                    {
                        ds.SuggestedSeries = DataSeriesType.ScatterContour;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicContour;
                        }

                        ds.Title = ResolveTitle(context, data.BindingValue.Path);
                    }
                    else
                    {
                        // Without fill or value in the middle band, plain X/Y points are suggested
                        // as high density.
                        ds.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                        if (data.PossiblyGeo)
                        {
                            ds.SuggestedSeries = DataSeriesType.GeographicHighDensity;
                        }

                        ds.Title = ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
                    }
                }
                else
                {
                    // Above HugeDataSourceThreshold, high density is chosen whatever bindings
                    // exist, and fill or value do not change the type.
                    ds.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                    if (data.PossiblyGeo)
                    {
                        ds.SuggestedSeries = DataSeriesType.GeographicHighDensity;
                    }

                    ds.Title = ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
                }
            }
            else if (data.ScatterType == ScatterType.Polyline)
            {
                // Polyline and polygon series get no title here.
                ds.SuggestedSeries = DataSeriesType.ScatterPolyline;
                if (data.PossiblyGeo)
                {
                    ds.SuggestedSeries = DataSeriesType.GeographicPolyline;
                }
            }
            else if (data.ScatterType == ScatterType.Polygon)
            {
                ds.SuggestedSeries = DataSeriesType.ScatterPolygon;
                if (data.PossiblyGeo)
                {
                    ds.SuggestedSeries = DataSeriesType.GeographicPolygon;
                }

                // A polygon fill that is missing or judged a bad candidate is passed to
                // UpdateFillCandidate, which may choose another fill binding. Otherwise the
                // existing fill is kept and only its logarithmic-scale suggestion is recorded.
                if (!data.BindingFill.HasPath() || IsBadFillCandidate(context, provider, data, data.BindingFill.Path))
                {
                    UpdateFillCandidate(context, provider, data);
                }
                else if (data.BindingFill.HasPath())
                {
                    data.BindingFill.LogarithmicSuggested = context.Analyzer.ShouldUseLogarithmicScale(provider, data.BindingFill.Path);
                }
            }

            // Because this runs after the polygon branch, a fill chosen there is included; point
            // series with a fill path also get their hint here.
            if (data.BindingFill.HasPath())
            {
                ds.AddMemberPathHint(data.BindingFill);
            }

            // Both axes are linear for every shape type, including Unknown.
            ds.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
            ds.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;

            // Expansion runs last, so titles from every branch get it.
            ds.Title = context.Analyzer.ExpandCamelCasedWords(ds.Title);
            // The series is registered with this rule as its source.
            context.AddDataSeries(ds, this);
        }
    }
}
