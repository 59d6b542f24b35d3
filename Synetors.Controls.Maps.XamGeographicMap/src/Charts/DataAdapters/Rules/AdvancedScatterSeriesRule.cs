/*
 * Recommends one geographic series for the current data source by guessing which members hold
 * coordinates, values, labels and shape collections, then judging the geometry they describe.
 * GenerateShapeData reads the first record to bind members through ShapeDataBindings, then walks
 * each record's shape collection through sub-providers that it pushes onto the context and pops
 * off again, counting shapes and points and classifying them as point, polyline or polygon.
 * AddDataSeries turns the resulting ShapeType and PointsTotal into a suggested series type and
 * title and registers it with the context. Name matching ignores case, and each matched name is
 * removed from a working copy before the next role is looked up.
 */
namespace Synetors.Controls.Charts.DataAdapters.Rules
{
   using Synetors;
   using System.Collections.Generic;
   using System.Linq;
   using System.Runtime.CompilerServices;
   using Synetors.Controls.Charts;
   using Synetors.Controls.Maps;
   using Synetors.Controls.DataSource;
   using System;
   using System.Collections;

    /// <summary>
    /// Analyzes data to see if it can be shown as a point, bubble, polyline or polygon map series.
    /// </summary>
    [DontHide]
	[DontObfuscate]
	public class AdvancedScatterSeriesRule : IDataSeriesAdapterRule
    {
        /// <summary>
        /// Holds what GenerateShapeData learns in one scan: the detected geometry, the shape and
        /// point counts that AddDataSeries uses as size thresholds, and the member bindings.
        /// </summary>
        internal class ShapeData
        {
            public ShapeData(DataSeriesAdapterRunContext context)
            {
                this.Context = context;
                // Starting at None matters: GenerateShapeData only classifies the geometry while
                // the type is still None, so the first shape that has points decides it for the
                // whole source.
                this.ShapeType = ShapeType.None;
                this.PointsTotal = 0;
                this.Bindings = new ShapeDataBindings();
            }

            /// <summary>
            /// Stays None when nothing could be classified, which AddDataSeries maps to a
            /// GeographicPolygon suggestion.
            /// </summary>
            public ShapeType ShapeType { get; set; }
            /// <summary>
            /// Largest number of shapes found in any single record, not a sum.
            /// </summary>
            public int ShapesPerRecord { get; set; }
            /// <summary>
            /// Largest number of points found in any single shape.
            /// </summary>
            public int PointsPerShape { get; set; }
            /// <summary>
            /// Sum of points over all shapes; when there is no shapes container it is set to the
            /// record count instead, since each record is then one point.
            /// </summary>
            public int PointsTotal { get; set; }
            /// <summary>
            /// Sum of shape counts over all records.
            /// </summary>
            public int ShapesTotal { get; set; }

            public DataSeriesAdapterRunContext Context { get; set; }
            public ShapeDataBindings Bindings { get; set; }
        }

        /// <summary>
        /// Eight member path hints, one per role, each tagged with its intent. Their paths stay
        /// empty until a matching member name is found or a fallback copies another hint's path.
        /// </summary>
        internal class ShapeDataBindings
        {
            public ShapeDataBindings()
            {
                X = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesX };
                Y = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesY };
                Radius = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesRadius };
                Fill = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesFill };
                Label = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesLabel };
                Value = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesValue };
                Group = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesGroup };
                Shapes = new DataSeriesMemberPathHint() { Intent = DataSeriesIntent.SeriesShape };
            }

            public DataSeriesMemberPathHint X { get; set; }
            public DataSeriesMemberPathHint Y { get; set; }
            public DataSeriesMemberPathHint Radius { get; set; }
            public DataSeriesMemberPathHint Fill { get; set; }
            public DataSeriesMemberPathHint Label { get; set; }
            public DataSeriesMemberPathHint Value { get; set; }
            public DataSeriesMemberPathHint Group { get; set; }
            public DataSeriesMemberPathHint Shapes { get; set; }

            /// <summary>
            /// Fills Group and Label from string members, each only when it has no path yet, so a
            /// binding made by an earlier call is kept. Null or empty input changes nothing.
            /// </summary>
            internal void UpdateStringProps(IList<string> propNames, string propFormat = null)
            {
                if (propNames == null || propNames.Count == 0)
                {
                    return;
                }
                // Working copy, because GetProps removes matched names and the caller's list must
                // stay whole.
                var props = propNames.ToList();
                if (string.IsNullOrEmpty(this.Group.Path))
                {
                    // Group is matched first, and its matches leave the copy before Label is
                    // looked up; the first match in list order wins.
                    var shapesProps = GetGroupProps(props);
                    if (shapesProps.Count > 0)
                    {
                        this.Group.Update(shapesProps[0], propFormat);
                    }
                }
                if (string.IsNullOrEmpty(this.Label.Path))
                {
                    var labelProps = GetLabelProps(props);
                    if (labelProps.Count > 0)
                    {
                        this.Label.Update(labelProps[0], propFormat);
                    }
                }
            }

            /// <summary>
            /// Binds Shapes to the first object member with a collection-like name, only when no
            /// shapes path exists yet.
            /// </summary>
            internal void UpdateCollectionProps(IList<string> propNames, string propFormat = null)
            {
                if (propNames == null || propNames.Count == 0)
                {
                    return;
                }
                var props = propNames.ToList();
                if (string.IsNullOrEmpty(this.Shapes.Path))
                {
                    var shapesProps = GetShapesProps(props);
                    if (shapesProps.Count > 0)
                    {
                        this.Shapes.Update(shapesProps[0], propFormat);
                    }
                }
            }

            /// <summary>
            /// Assigns the numeric roles in a fixed order, and the order decides which member lands
            /// where. X and Y take named matches even if already bound; Value, Radius and Fill only
            /// fill empty slots; unmatched names are then handed out from the end of the list.
            /// Example: for ["a","b","c"] with no recognised names, Value takes "c", Radius and
            /// Fill copy "c", X takes "b" and Y takes "a".
            /// </summary>
            internal void UpdateNumericProps(IList<string> propNames, string propFormat = null)
            {
                if (propNames == null || propNames.Count == 0)
                {
                    return;
                }
                // Copy so that consuming names here does not change the caller's list.
                var props = propNames.ToList();

                // Coordinates are matched first, so latitude and longitude names are removed
                // before the later role lookups and the fallbacks see only the rest.
                var xProps = GetXProps(props);
                if (xProps.Count > 0)
                {
                    this.X.Update(xProps[0], propFormat);
                }

                var yProps = GetYProps(props);
                if (yProps.Count > 0)
                {
                    this.Y.Update(yProps[0], propFormat);
                }

                // Value is chosen before the X and Y fallbacks, so when nothing matches by name
                // the last unmatched member becomes the value rather than a coordinate.
                if (!this.Value.HasPath())
                {
                    var valueProps = GetValueProps(props);
                    if (valueProps.Count > 0)
                    {
                        this.Value.Update(valueProps[0], propFormat);
                    }
                    else if (props.Count > 0)
                    {
                        // Fallback: the last remaining name is taken and removed so X and Y cannot
                        // take it again.
                        var prop = props.Last();
                        this.Value.Update(prop, propFormat);
                        props.RemoveAt(props.Count - 1);
                    }
                }
                if (!this.Radius.HasPath())
                {
                    var radiusProps = GetRadiusProps(props);
                    if (radiusProps.Count > 0)
                    {
                        this.Radius.Update(radiusProps[0], propFormat);
                    }
                    else
                    {
                        // With no radius-like name the radius reuses the value member, so a point
                        // series with any value gets a radius path and is suggested as a bubble
                        // series.
                        this.Radius.Path = this.Value.Path;
                    }
                }
                if (!this.Fill.HasPath())
                {
                    var fillProps = GetFillProps(props);
                    if (fillProps.Count > 0)
                    {
                        this.Fill.Update(fillProps[0], propFormat);
                    }
                    else
                    {
                        // Fill also reuses the value member when no fill-like name exists.
                        this.Fill.Path = this.Value.Path;
                    }
                }

                // X falls back to the last unused name; if none is left it copies the radius path,
                // which may itself be the value path.
                if (!this.X.HasPath())
                {
                    if (props.Count > 0)
                    {
                        var prop = props.Last();
                        this.X.Update(prop, propFormat);
                        props.RemoveAt(props.Count - 1);
                    } else if (this.Radius.HasPath())
                    {
                        this.X.Path = this.Radius.Path;
                    }
                }
                // Y is filled after X, so with two leftover names X gets the later one and Y the
                // earlier one; with none left, Y copies the value path.
                if (!this.Y.HasPath())
                {
                    if (props.Count > 0)
                    {
                        var prop = props.Last();
                        this.Y.Update(prop, propFormat);
                        props.RemoveAt(props.Count - 1);
                    } else if (this.Value.HasPath())
                    {
                        this.Y.Path = this.Value.Path;
                        
                    }
                }

                return;
            }
        }

        #region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="AdvancedScatterSeriesRule"/> class.
		/// </summary>
		public AdvancedScatterSeriesRule()
        {
            this.Priority = 10;
            this.MonotonicCheckAmount = 10000;
        }
		#endregion

		#region Public Properties
		/// <summary>
        /// Gets or sets the <see cref="Priority"/> of the rule with regards to other rules in the <see cref="DataSeriesAdapter.Rules"/> collection.
        /// </summary>
		public int Priority { get; set; }
        /// <summary>
        /// Gets or sets the check amount to use when enforcing monotonic behaviour during statistical value analysis step.
        /// </summary>
        public int MonotonicCheckAmount { get; set; }
		#endregion

		#region Public Methods
		#region IDataSeriesAdapterRule Members

        /// <summary>
        /// Performs the series recommendation operation on a the context of data beign analyzed.
        /// </summary>
		/// <param name="context">Series adapter context for the anlysis.</param>        
		public void Evaluate( DataSeriesAdapterRunContext context )
        {
            // Evaluate always adds exactly one series, even when no geometry was recognised.
            ShapeData data = this.GenerateShapeData(context);

            this.AddDataSeries(context, data);
        }

		// Shape and scatter series take no axis labels and no additional values.
		public string GetPrimaryAxisLabelsString(DataSeriesAdapterRunContext context) { return null; }
		public string[] GetPrimaryAxisLabelsStrings(DataSeriesAdapterRunContext context) { return null; }
		public string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context) { return null; }
		#endregion
		#endregion

		#region Internal Methods

        /// <summary>
        /// Scans the current source once. The first record drives all binding discovery; every
        /// record with a shape collection then adds to the counts. Each GetSubProvider call is
        /// matched by a PopSubProvider on every path, including the early continues, so the
        /// context's provider stack is back at the source when the method returns.
        /// </summary>
        internal ShapeData GenerateShapeData(DataSeriesAdapterRunContext context)
        {
            ShapeData shapeData = new ShapeData(context);
            IDataSourceLocalDataProvider source = context.GetCurrentDataSource();
            // With zero items the loop never runs, so ShapeType stays None and every binding stays
            // unset.
            int count = source.ActualCount;

            for (int i=0; i < count; i++)
            {
                var item = source.GetItemAtIndex(i);
                // Member names are read only from the first record, so later records are assumed
                // to share its shape.
                if (i == 0)
                { //first run

                    // The plain string and numeric members are bound first; a Fields container
                    // read below can then bind further slots from its own names.
                    var stringProps = context.Analyzer.GetAllStringProperties().ToList();
                    var numericProps = context.Analyzer.GetAllNumericProperties().ToList();
                    shapeData.Bindings.UpdateNumericProps(numericProps);
                    shapeData.Bindings.UpdateStringProps(stringProps);
                    // A record may carry its own geometry type in a member named ShapeType; it is
                    // used only when that value really is a ShapeType.
                    object st = source.GetItemValue(item, "ShapeType");
                    if (st is ShapeType)
                    {
                        shapeData.ShapeType = (ShapeType)st;
                    }
                    //fields? [possible k/v multi-prop container]
                    if (source.GetItemValue(item, "Fields") is IEnumerable)
                    {
                        // Names and types are parallel lists: types[t] classifies names[t], so
                        // names must hold at least as many entries as types.
                        var names = source.GetItemValue(item, "FieldsNames") as List<string>;
                        var types = source.GetItemValue(item, "FieldsTypes") as List<string>;
                        if (types != null && names != null)
                        {
                            stringProps = new List<string>();
                            numericProps = new List<string>();
                            for (int t=0; t < types.Count; t++)
                            {
                                // Only the exact type string "string" counts as text; any other
                                // type name is treated as numeric.
                                if (types[t] == "string")
                                {
                                    stringProps.Add(names[t]);
                                }
                                else
                                {
                                    numericProps.Add(names[t]);
                                }
                            }
                            // The format passed with these names goes to each hint's Update, so
                            // the bindings refer to entries inside the Fields container rather
                            // than to top-level members.
                            shapeData.Bindings.UpdateNumericProps(numericProps, "Fields[NAME]");
                            shapeData.Bindings.UpdateStringProps(stringProps, "Fields[NAME]");
                        }
                    }
                    // Object members are checked last, for a member whose name marks it as a
                    // collection of shapes.
                    var objectProps = context.Analyzer.GetAllObjectProperties().ToList();
                    shapeData.Bindings.UpdateCollectionProps(objectProps);
                }


                //do we have a shape container?
                if (!shapeData.Bindings.Shapes.HasPath())
                {
                    // No shapes container: each record is taken as one point, the loop ends after
                    // this first record, and a point type needs both an X and a Y binding.
                    shapeData.PointsTotal = count;
                    if (shapeData.ShapeType == ShapeType.None)
                    {
                        if (!shapeData.Bindings.X.HasPath() || !shapeData.Bindings.Y.HasPath())
                        {
                            break;
                        }
                        shapeData.ShapeType = ShapeType.Point;
                    }
                    else
                    {
                        // A ShapeType read from the first record is reset to None on this path, so
                        // AddDataSeries then suggests GeographicPolygon.
                        shapeData.ShapeType = ShapeType.None;
                    }
                    break;
                }
                         
                // Reads this record's shape collection through the bound Shapes path.
                var itemValue = source.GetItemValue(item, shapeData.Bindings.Shapes.Path);
                var childColl = itemValue as IList;

                // Records whose Shapes value is not a list the analyzer accepts as a collection
                // add nothing to the counts.
                if (childColl != null && context.Analyzer.IsCollection(childColl))
                {
                    shapeData.ShapesPerRecord = Math.Max(childColl.Count, shapeData.ShapesPerRecord);
                    shapeData.ShapesTotal += childColl.Count;

                    // Pushes a provider over this record's shapes; the pop below, or the one
                    // before continue, must follow before the next record is read.
                    var provider = context.GetSubProvider(childColl, shapeData.Bindings.Shapes.Path);

                    // A record with no shapes still counts toward ShapesTotal (by zero) and then
                    // moves on to the next record.
                    if (provider.ActualCount == 0)
                    {
                        context.PopSubProvider();
                        continue;
                    }
                    for (int ss = 0; ss < provider.ActualCount; ss++)
                    {
                        // Each shape is expected to be an IList of points; shapes that are not
                        // lists are skipped and not counted.
                        var point = provider.GetItemAtIndex(ss) as IList;
                        if (point != null && context.Analyzer.IsCollection(childColl))
                        {
                            shapeData.PointsPerShape = Math.Max(point.Count, shapeData.PointsPerShape);
                            shapeData.PointsTotal += point.Count;

                            // Pushes a provider over this shape's points, with the shape index as
                            // its path segment, so the analyzer below sees the point members.
                            var shapeProvider = context.GetSubProvider(point, "[" + ss + "]");
                            var cCount = shapeProvider.ActualCount;
                            // Empty shapes are popped and skipped, so they never decide the
                            // geometry type.
                            if (cCount == 0)
                            {
                                context.PopSubProvider();
                                continue;
                            }

                            // Point member names are read once, from the first shape of the first
                            // record. Example: with Shapes.Path "Points" the format is
                            // "Points[0][0].NAME", and X and Y are bound again from the point
                            // members because they take named matches even when already set.
                            if (i == 0 && ss == 0)
                            {
                                var newNumProps = context.Analyzer.GetAllNumericProperties();
                                string propFormat = shapeData.Bindings.Shapes.Path + "[0][0].NAME";
                                shapeData.Bindings.UpdateNumericProps(newNumProps, propFormat);
                            }

                            // Geometry is decided by the first non-empty shape: one point gives
                            // Point, a first point equal to the last gives a closed Polygon,
                            // anything else gives PolyLine.
                            if (shapeData.ShapeType == ShapeType.None)
                            {
                                if (shapeProvider.ActualCount == 1)
                                {
                                    shapeData.ShapeType = ShapeType.Point;
                                }
                                else
                                {
                                    object firstPoint = shapeProvider.GetItemAtIndex(0);
                                    object lastPoint = shapeProvider.GetItemAtIndex(cCount - 1);
                                    // Uses the point objects' own Equals, so whether a ring counts
                                    // as closed depends on how the point type defines equality.
                                    if (firstPoint.Equals(lastPoint))
                                    {
                                        shapeData.ShapeType = ShapeType.Polygon;
                                    }
                                    else
                                    {
                                        shapeData.ShapeType = ShapeType.PolyLine;
                                    }
                                }
                            }
                            context.PopSubProvider();
                        }
                    }
                    // Pops the provider for this record's shapes, restoring the source provider
                    // before the next record.
                    context.PopSubProvider();

                    // Still None after the scan so far: either one shape per record or a point
                    // total equal to the record count means points; otherwise a bound value member
                    // makes it a polyline with Z, and without one a plain polyline.
                    if (shapeData.ShapeType == ShapeType.None)
                    {
                        //point vs point collection
                        if (shapeData.PointsTotal == count || shapeData.ShapesPerRecord == 1)
                        {
                            shapeData.ShapeType = ShapeType.Point;
                        }

                        //check for Z
                        else if (shapeData.Bindings.Value.HasPath())
                        {
                            shapeData.ShapeType = ShapeType.PolyLineZ;
                        } else {
                            //2D
                            shapeData.ShapeType = ShapeType.PolyLine;
                        }
                    }
                }
            }

            return shapeData;
        }

        /// <summary>
        /// Builds one series with all bindings except Group, then picks its type from ShapeType and
        /// PointsTotal. Points switch to ScatterHighDensity above 1,000 points; polylines and
        /// polygons switch above 100,000. The title is the series type name followed by the member
        /// that best describes it, for example "GeographicBubble (Area)".
        /// </summary>
        private void AddDataSeries(DataSeriesAdapterRunContext context, ShapeData data)
        {
            var series = new DataSeries();
            series.AddMemberPathHint(data.Bindings.X);
            series.AddMemberPathHint(data.Bindings.Y);
            series.AddMemberPathHint(data.Bindings.Value);
            series.AddMemberPathHint(data.Bindings.Radius);
            series.AddMemberPathHint(data.Bindings.Fill);
            series.AddMemberPathHint(data.Bindings.Label);
            series.AddMemberPathHint(data.Bindings.Shapes);

            // None maps to GeographicPolygon; the next if does not match None, so this choice
            // stands.
            if (data.ShapeType == ShapeType.None)
            {
                series.SuggestedSeries = DataSeriesType.GeographicPolygon;
            } if (data.ShapeType == ShapeType.Point)
            {
               if (data.PointsTotal <= 1000)
               {
                   // Radius usually has a path because it falls back to the value member, so a
                   // point source with any value is suggested as bubbles.
                   if (data.Bindings.Radius.HasPath())
                   {
                       series.SuggestedSeries = DataSeriesType.GeographicBubble;
                       series.Title = series.SuggestedSeries + " (" + data.Bindings.Radius.Path + ")";
                   }
                   else
                   {
                       series.SuggestedSeries = DataSeriesType.GeographicScatter;
                       series.Title = series.SuggestedSeries + " (" + data.Bindings.X.Path + " vs " + data.Bindings.Y.Path + ")";
                   }
               }
               else if (data.PointsTotal <= 10000)
               {
                   // Above 1,000 points, point data is suggested as a high-density scatter
                   // whatever the radius binding.
                   series.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                   series.Title = series.SuggestedSeries + " (" + data.Bindings.X.Path + " vs " + data.Bindings.Y.Path + ")";
               }
               else
               {
                   series.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                   series.Title = series.SuggestedSeries + " (" + data.Bindings.X.Path + " vs " + data.Bindings.Y.Path + ")";
               }
            } else if (data.ShapeType == ShapeType.PolyLineZ || data.ShapeType == ShapeType.PolyLine)
            {
                // Polylines and polygons get the same series type at up to 100,000 points; at
                // 1,000 or fewer the title names the value member when one is bound, otherwise the
                // shapes member.
                if (data.PointsTotal <= 1000)
                {
                    if (data.Bindings.Value.HasPath())
                    {
                        series.SuggestedSeries = DataSeriesType.GeographicPolyline;
                        series.Title = series.SuggestedSeries + " (" + data.Bindings.Value.Path + ")";
                    }
                    else
                    {
                        series.SuggestedSeries = DataSeriesType.GeographicPolyline;
                        series.Title = series.SuggestedSeries + " (" + data.Bindings.Shapes.Path + ")";
                    }
                }
                else if (data.PointsTotal <= 100000)
                {
                    series.SuggestedSeries = DataSeriesType.GeographicPolyline;
                    series.Title = series.SuggestedSeries + " (" + data.Bindings.Shapes.Path + ")";
                }
                else
                {
                    // Above 100,000 points, line data is suggested as a high-density scatter
                    // titled by its X and Y members.
                    series.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                    series.Title = series.SuggestedSeries + " (" + data.Bindings.X.Path + " vs " + data.Bindings.Y.Path + ")";
                }
            } else if (data.ShapeType == ShapeType.PolygonZ || data.ShapeType == ShapeType.Polygon)  {
                if (data.PointsTotal <= 1000)
                {
                    if (data.Bindings.Value.HasPath())
                    {
                        series.SuggestedSeries = DataSeriesType.GeographicPolygon;
                        series.Title = series.SuggestedSeries + " (" + data.Bindings.Value.Path + ")";
                    }
                    else
                    {
                        series.SuggestedSeries = DataSeriesType.GeographicPolygon;
                        series.Title = series.SuggestedSeries + " (" + data.Bindings.Shapes.Path + ")";
                    }
                }
                else if (data.PointsTotal <= 100000)
                {
                    series.SuggestedSeries = DataSeriesType.GeographicPolygon;
                    series.Title = series.SuggestedSeries + " (" + data.Bindings.Shapes.Path + ")";
                }
                else
                {
                    series.SuggestedSeries = DataSeriesType.ScatterHighDensity;
                    series.Title = series.SuggestedSeries + " (" + data.Bindings.X.Path + " vs " + data.Bindings.Y.Path + ")";
                }
            }

            // Both axes are suggested as linear for every shape type.
            series.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
            series.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
            context.AddDataSeries(series, this);
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Each Get*Props helper returns the matching names in list order and removes them from the
        /// list it is given.
        /// </summary>
        private static List<string> GetYProps(IList<string> remainingProps)
        {
            return GetProps(IsYProp, remainingProps);
        }
        private static bool IsYProp(string v)
        {
            // Lowercasing makes the match ignore case, so "Latitude" and "LAT" both count as Y.
            v = v.ToLower();
            return v == "y" || v == "yvalue" || v == "ycolumn" || v == "ypoint" || v == "ylocation" || v == "ycoordinate" || v == "ydimension"
                || v == "lat" || v == "latitude";
        }
        private static List<string> GetXProps(IList<string> remainingProps)
        {
            return GetProps(IsXProp, remainingProps);
        }
        private static bool IsXProp(string v)
        {
            v = v.ToLower();
            return v == "x" || v == "xvalue" || v == "xcolumn" || v == "xpoint" || v == "xlocation" || v == "xcoordinate" || v == "xdimension"
                || v == "lon" || v == "longitude";
        }
        private static List<string> GetRadiusProps(IList<string> remainingProps)
        {
            return GetProps(IsRadiusProp, remainingProps);
        }
        private static bool IsRadiusProp(string v)
        {
            v = v.ToLower();
            return v == "r" || v == "radius" || v == "rvalue" || v == "rcolumn" || v == "rdimension";
        }
        private static List<string> GetValueProps(IList<string> remainingProps)
        {
            return GetProps(IsValueProp, remainingProps);
        }
        private static bool IsValueProp(string v)
        {
            v = v.ToLower();
            return v == "v" || v == "value" || v == "vcolumn" || v == "z" || v == "zvalue" || v == "zcolumn" || v == "zdimension" || v == "zcoordinate"
                || v == "magnitude" || v == "elevation" || v == "depth" || v == "capacity" || v == "distance";
        }
        private static List<string> GetFillProps(IList<string> remainingProps)
        {
            return GetProps(IsFillProp, remainingProps);
        }
        private static bool IsFillProp(string v)
        {
            v = v.ToLower();
            return v == "f" || v == "fill" || v == "fvalue" || v == "fcolumn" || v == "color" || v == "cvalue" || v == "ccolumn";
        }
        private static List<string> GetLabelProps(IList<string> remainingProps)
        {
            return GetProps(IsLabelProp, remainingProps);
        }
        private static bool IsLabelProp(string v)
        {
            v = v.ToLower();
            return v == "l" || v == "label" || v == "lvalue" || v == "lcolumn" || v == "n" || v == "name" || v == "nvalue" || v == "ncolumn";
        }
        private static List<string> GetGroupProps(IList<string> remainingProps)
        {
            return GetProps(IsGroupProp, remainingProps);
        }
        private static bool IsGroupProp(string v)
        {
            v = v.ToLower();
            return v == "g" || v == "groupping" || v == "group" || v == "gvalue" || v == "gcolumn" || v == "region" || v == "type";
        }
        private static List<string> GetShapesProps(IList<string> remainingProps)
        {
            return GetProps(IsShapesProp, remainingProps);
        }
        private static bool IsShapesProp(string v)
        {
            v = v.ToLower();
            return v == "points" || v == "shapes" || v == "locations" || v == "positions" || v == "coordinates" || v == "vectors";
        }
        /// <summary>
        /// Scans the list once, moving every name that matchFunc accepts into the result. Example:
        /// ["Lat","Name","Latitude"] with IsYProp returns ["Lat","Latitude"] and leaves ["Name"] in
        /// the list.
        /// </summary>
        private static List<string> GetProps(Func<string, bool> matchFunc, IList<string> remainingProps)
        {
            var yProps = new List<string>();
            for (int i = 0; i < remainingProps.Count; i++)
            {

                if (matchFunc(remainingProps[i]))
                {
                    yProps.Add(remainingProps[i]);
                    // The removal is why callers pass working copies: it mutates the list they
                    // hand in.
                    remainingProps.RemoveAt(i);
                    // Stepping the index back re-examines the slot that the removal shifted the
                    // next name into, so adjacent matches are not skipped.
                    i--;
                }
            }
            return yProps;
        }
		#endregion
    }
}
