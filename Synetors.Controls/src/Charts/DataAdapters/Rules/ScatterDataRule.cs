/*
 * Decides whether the current data can feed a scatter-style series and, if so, which kind.
 * GetDataInfo walks the data source's items and binds X, Y, radius, fill, value, label and shape
 * paths from the analyzer's property names. It also counts shapes and points, infers a
 * ScatterType, and checks whether coordinates fit longitude and latitude ranges. Evaluate passes
 * that result to AddDataSeries, which picks a series type from the point count and the bound
 * roles, builds a title and hands the series to the context. Every nested collection opened with
 * GetSubProvider is closed again with PopSubProvider.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts.DataAdapters;

namespace Synetors.Controls.Charts.DataAdapters.Rules
{
	//Determines if the data is suitable for use as scatter series input, determines scatter series style from data. Suggests DataSeriesType.
	[System.Runtime.CompilerServices.DontObfuscate, System.Runtime.CompilerServices.DontHide]
    public class ScatterDataRule : PriorityDataRule
    {
        public ScatterDataRule() {
            // By default, up to 1000 points counts as small and up to 10000 as large but not huge;
            // geographic types stay off until SupportGeographicSeries is set.
            this.Priority = 10;
            this.MonotonicCheckAmount = 1000;
            this.GeographicShapeCheckThreshold = 20;

            // this reduces the number of points that are checked to make sure they are legit mercator coordinates.
            this.GeographicPointCheckThreshold = 100;
            this.SmallDataSourceThreshold = 1000;
            this.HugeDataSourceThreshold = 10000;
            this.SupportGeographicSeries = false;
        }

        /// <summary>
        /// When false, GetDataInfo skips every coordinate-range check and PossiblyGeo ends false,
        /// so no Geographic series type is suggested.
        /// </summary>
        public bool SupportGeographicSeries { get; set; }

        /// <summary>
        /// Number of leading records whose first shape is sampled for the coordinate-range check.
        /// </summary>
        public int GeographicShapeCheckThreshold { get; set; }

        /// <summary>
        /// Upper bound on points checked per sampled shape, and on records checked when each record
        /// is a single point.
        /// </summary>
        public int GeographicPointCheckThreshold { get; set; }

        /// <summary>
        /// Item limit for the monotonic test in AddDataSeries, also passed to each bad-fill check.
        /// </summary>
        public int MonotonicCheckAmount { get; set; }

        public int SmallDataSourceThreshold { get; set; }

        public int HugeDataSourceThreshold { get; set; }

        /// <summary>
        /// Adds at most one series. It adds none when GetDataInfo returns null for an empty source
        /// or could not settle on a ScatterType.
        /// </summary>
        public override void Evaluate(DataSeriesAdapterRunContext context)
        {
            
            ShapeDataInfo data = GetDataInfo(context);

            if (data != null && data.ScatterType != ScatterType.Unknown)
            {
                AddDataSeries(context, data);
            }

      

        }

        /// <summary>
        /// Asks the analyzer for a title built from the single path and falls back to the raw path
        /// when it has none.
        /// </summary>
        internal virtual string ResolveTitle(DataSeriesAdapterRunContext context, string path) {
            // since we have only one main path we can form the title out of. 
            string title = context.Analyzer.GetTitleString(null, new string[] { path });
            if (title == null) {
                title = path;
            }
            return title;
        }


        /// <summary>
        /// Worked example: when the analyzer has no title for the pair, nor for "Cost" or "Price"
        /// alone, each part falls back to its own path, giving "Cost vs Price".
        /// </summary>
        internal virtual string ResolveCombinedTitle(DataSeriesAdapterRunContext context, string xPath, string yPath) {
            string title = context.Analyzer.GetTitleStringWithSeparator(null, new string[] {xPath, yPath }, " vs ");
            if (title != null) {
                return title;
            }

            //ProductID vs. ProductCost.
            string xTitle = ResolveTitle(context, xPath);
            string yTitle = ResolveTitle(context, yPath);
            return xTitle + " vs " + yTitle;
        }

        /// <summary>
        /// The choice reads PointsTotal against the two thresholds. Up to SmallDataSourceThreshold
        /// it may pick bubble, area, contour, line or point. Up to HugeDataSourceThreshold radius
        /// is ignored and only area, contour or high density remain. Above that it always picks
        /// high density. Every choice except ScatterLine switches to its Geographic counterpart
        /// when PossiblyGeo is set.
        /// </summary>
        internal virtual void AddDataSeries(DataSeriesAdapterRunContext context, ShapeDataInfo data)
        {


            DataSeries series = new DataSeries();

            // Example: base Priority 10 with Fitness 1.2 gives 12, and with Fitness 0.64 gives 6.
            // Without the flag, Priority is left as DataSeries sets it.
            if (data.AdjustPrioritiesBasedOnFitness) {
                series.Priority = (int)Math.Round(data.Priority * data.Fitness);
            }

            // Only bound roles become member-path hints, added in the order X, Y, value, radius,
            // fill, label.
            if (data.BindingX.HasPath()) {
                series.AddMemberPathHint(data.BindingX);
            }

            if (data.BindingY.HasPath()) {
                series.AddMemberPathHint(data.BindingY);
            }

            if (data.BindingValue.HasPath()) {
                series.AddMemberPathHint(data.BindingValue);
            }

            if (data.BindingRadius.HasPath()) {
                series.AddMemberPathHint(data.BindingRadius);
            }

            if (data.BindingFill.HasPath()) {

                series.AddMemberPathHint(data.BindingFill);
            } 
            if (data.BindingLabel.HasPath())
            {
                series.AddMemberPathHint(data.BindingLabel);
            }

            // Matters only for callers other than Evaluate, which already filters out Unknown.
            if (data.ScatterType == ScatterType.Unknown) {
                series.SuggestedSeries = DataSeriesType.Unknown;
            }

			// small datasets
			else if (data.PointsTotal <= this.SmallDataSourceThreshold)
			{

				// use the bigger size only if they bound the radius

                //scatter bubble
                if (data.BindingRadius.HasPath()) {
                    series.SuggestedSeries = DataSeriesType.ScatterBubble;

                    if (data.PossiblyGeo) {
                        series.SuggestedSeries = DataSeriesType.GeographicBubble;
                    }
                    series.Title = this.ResolveTitle(context, data.BindingRadius.Path);
                    
                } 
                
                //scatter area
                else if (data.BindingFill.HasPath()) {
                        series.SuggestedSeries = DataSeriesType.ScatterArea;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicScatterArea;
                        }
                        series.Title = this.ResolveTitle(context, data.BindingFill.Path);

                    }
                
                //scatter contour
                else if (data.BindingValue.HasPath()) {

                        series.SuggestedSeries = DataSeriesType.ScatterContour;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicContour;
                        }
                        series.Title = this.ResolveTitle(context, data.BindingValue.Path);
                    
                }

                //scatter points/lines
                else {
               
                    // The monotonic test runs only for sources of up to MonotonicCheckAmount
                    // items, and larger ones go straight to points. For example, 800 items whose X
                    // the analyzer reports as monotonic give ScatterLine, which has no geographic
                    // variant here.
                    if (data.ItemsTotal <= this.MonotonicCheckAmount)
                    {
                        // scatter line 
                        if (context.Analyzer.IsMonotonic(data.Provider, data.BindingX.Path, MonotonicCheckAmount)
                        || context.Analyzer.IsMonotonic(data.Provider, data.BindingY.Path, MonotonicCheckAmount))
                        {
                            series.SuggestedSeries = DataSeriesType.ScatterLine;
                        }
                        // scatter point
                        else {
                            series.SuggestedSeries = DataSeriesType.ScatterPoint;

                            if (data.PossiblyGeo) {
                                series.SuggestedSeries = DataSeriesType.GeographicScatter;
                            }
                        } 
                    } 
                    else { 
                        series.SuggestedSeries = DataSeriesType.ScatterPoint;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicScatter;
                        }
                    }
                    series.Title = this.ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
                }
            
            
            } else if (data.PointsTotal <= this.HugeDataSourceThreshold) { // Quite Large. Use Contour or Area Shapes if possible. 
                // A bound radius plays no part at this size, so data with only X, Y and radius
                // ends up as high density.
                if (data.BindingFill.HasPath()) {
                        series.SuggestedSeries = DataSeriesType.ScatterArea;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicScatterArea;
                        }
                        series.Title = this.ResolveTitle(context, data.BindingFill.Path);

                    } else if (data.BindingValue.HasPath()) {

                        series.SuggestedSeries = DataSeriesType.ScatterContour;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicContour;
                        }
                    series.Title = this.ResolveTitle(context, data.BindingValue.Path);

                    } else {
                        
                        // scatter high density
                        series.SuggestedSeries = DataSeriesType.ScatterHighDensity;

                        if (data.PossiblyGeo) {
                            series.SuggestedSeries = DataSeriesType.GeographicHighDensity;
                        }

                    series.Title = this.ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
                }
            }
            else
            {
            // super large 
               // best option still 

                // scatter high density
                series.SuggestedSeries = DataSeriesType.ScatterHighDensity;

                // Above HugeDataSourceThreshold the bound roles do not matter; only the geographic
                // check changes the type.
                if (data.PossiblyGeo) {
                    series.SuggestedSeries = DataSeriesType.GeographicHighDensity;
                }

                series.Title = this.ResolveCombinedTitle(context, data.BindingX.Path, data.BindingY.Path);
            }

            // Both axes are always suggested as linear, whatever series type was chosen.
            series.SuggestedPrimaryAxis = DataSeriesAxisType.Linear;
            series.SuggestedSecondaryAxis = DataSeriesAxisType.Linear;
            // Camel-case expansion runs once here, on whichever title the branches chose.
            series.Title = context.Analyzer.ExpandCamelCasedWords(series.Title);
            context.AddDataSeries(series, this);




        }

        /// <summary>
        /// Reports the numeric properties this rule can use as extra value properties, registering
        /// each with the context under the current path. It starts from the analyzer's flat numeric
        /// names. These are replaced by values[0][name] paths when the first item carries name and
        /// type lists. When shapes are bound without X and Y, paths of the form
        /// shapesPath[0][0].name are added.
        /// </summary>
        public override string[] GetAdditionalValuePropertyStrings(DataSeriesAdapterRunContext context) {

            ShapeDataInfo data = new ShapeDataInfo(context);
            List<string> strProps = ToList(context.Analyzer.GetAllStringProperties());
            List<string> numericProps = ToList(context.Analyzer.GetAllNumericProperties());


            for (int i = 0; i < data.ItemsTotal; i++) {
                
                
                // Only the first item is inspected for a Fields layout; the loop goes on to later
                // items only while a shapes path is bound.
                object item = data.Provider.GetItemAtIndex(i);
                if (i == 0) {

                    // if this point has the strings array and corresponding fieldValue array
                    string[] values = data.Analyzer.GetAllPropertiesWithName("Fields");
                    if (values.Length == 0) {
                        values = data.Analyzer.GetAllPropertiesWithName("fields");
                    }

                    if (values.Length > 0) {
                        object fieldsObj = data.Provider.GetItemValue(item, values[0]);
                        // we know there can be a Fields. break the list up into our 2 categories
                        if (fieldsObj is System.Collections.IEnumerable) {

                            // we should see 2 separate arrays one for the names and one for the types
                            List<string> fieldsNames = (data.Provider.GetItemValue(item, "FieldsNames") as List<string>);
                            if (fieldsNames == null) {
                                fieldsNames = (data.Provider.GetItemValue(item, "fieldsNames") as List<string>);
                            }

                            List<string> fieldsTypes = (data.Provider.GetItemValue(item, "FieldsTypes") as List<string>);

                            if (fieldsTypes == null) {
                                fieldsTypes = (data.Provider.GetItemValue(item, "fieldsTypes") as List<string>);
                            }

                            // Example: values[0] "Fields" with names ["Pop","Name"] and types
                            // ["int","string"] yields numeric "Fields[Pop]" and string
                            // "Fields[Name]". Any type other than "string" counts as numeric, and
                            // the flat lists found earlier are discarded.
                            if (fieldsTypes != null) {
                                if (fieldsNames != null) {

                                    data.Fitness = 1.2;


                                    numericProps = new List<string>();
                                    strProps = new List<string>();
                                    // this is the ideal case. 
                                    for (int x = 0; x < fieldsTypes.Count; x++) {
                                        if (fieldsTypes[x] == "string") {

                                            strProps.Add(values[0] + "[" + fieldsNames[x] + "]");
                                        } else {
                                            numericProps.Add(values[0] + "[" + fieldsNames[x] + "]");
                                        }
                                    }
                                }
                            }

                        }

                    }
                }

                // Without a bound shapes path there is nothing nested to inspect, so the loop ends
                // here.
                if (!data.BindingShapes.HasPath()) {
                    break;
                }

                // we have shapes it sounds like.
                bool abort = false;
                object shapes = data.Provider.GetItemValue(item, data.BindingShapes.Path);
                
                // A null or non-collection shapes value ends the scan at this item.
                if (shapes == null || !data.Analyzer.IsCollection(shapes)) {
                    break;
                }

                Synetors.Controls.DataSource.IDataSourceLocalDataProvider shapesProvider = data.Context.GetSubProvider(shapes, data.BindingShapes.Path);
                
                int shapesCount = shapesProvider.ActualCount;
                
                if (shapesCount != 0)
                {


                    for (int j = 0; j < shapesCount; j++)
                    {
                        object subShape = shapesProvider.GetItemAtIndex(j);
                        if (subShape != null && data.Analyzer.IsCollection(subShape)) {
                            // Each shape's point list is opened to test that it has points; only
                            // the first shape of the first item can add property names.
                            int pointsCount = data.Context.GetSubProvider(subShape, "[" + j + "]").ActualCount;
                            if (pointsCount != 0) {

                                if (i == 0 && j == 0) {
                                    if (!data.BindingX.HasPath() || !data.BindingY.HasPath()) {
                                        // try to find them on .sub[0].PROP
                                        abort = true;
                                        // Each flat numeric name is tried as a property of the
                                        // first point, as shapesPath[0][0].name. abort stops the
                                        // item loop once this item's sub-providers are closed.
                                        foreach (string curr in this.ToList(context.Analyzer.GetAllNumericProperties())) {
                                            string name = data.BindingShapes.Path + "[0][0]." + curr;
                                            numericProps.Add(name);
                                        }
                                    }
                                }
                            }
                            context.PopSubProvider();
                        }
                    }
                }
                context.PopSubProvider();
                // Breaking only after both pops keeps the context's sub-provider stack balanced.
                if (abort) { break; }
            }

            // now add the props
            for (int i = 0; i < numericProps.Count; i++) {
                // Every numeric path is registered with the context as a numeric property before
                // the names are returned.
                context.AddProperty(context.GetCurrentPath(), numericProps[i], DataSeriesPropertyType.Numeric);
            }

            return numericProps.ToArray();
        }

        /// <summary>
        /// Builds the ShapeDataInfo that AddDataSeries consumes. The first item drives property
        /// binding. Later items are visited only to count shapes and points, to sample coordinates,
        /// or to finish the single-point geographic check.
        /// </summary>
        internal ShapeDataInfo GetDataInfo(DataSeriesAdapterRunContext context)
        {
            
            ShapeDataInfo data = new ShapeDataInfo(context);
            data.Priority = this.Priority;
            data.Fitness = 1.0;
            data.AdjustPrioritiesBasedOnFitness = context.AdjustPrioritiesBasedOnFitness;
            // An empty source produces no info at all, so Evaluate adds nothing.
            if (data.ItemsTotal == 0)
            {
                if (context.AdjustPrioritiesBasedOnFitness) {
                    data.Priority = 0;
                }
                return null;
            }
            if (context.AdjustPrioritiesBasedOnFitness == true) { 
                // A single item still qualifies, but its fitness drops to 0.8 and with it the
                // series priority.
                if (data.ItemsTotal == 1) {
                    data.Fitness = data.Fitness * .8;
                }
            }

            // Stays true until any sampled coordinate falls outside longitude or latitude range.
            // It reaches data.PossiblyGeo only combined with SupportGeographicSeries.
            bool possiblyGeo = true;
            List<string> alternativeFillCandidates = new List<string>();
            Synetors.Controls.DataSource.IDataSourceLocalDataProvider currentProvider = context.GetCurrentDataSource();
            for (int i = 0; i < data.ItemsTotal; i++)
            {
                object item = data.Provider.GetItemAtIndex(i);
                if (i == 0)
                {


                    // Copies the analyzer's arrays so UpdateNumericProps can consume names without
                    // changing them.
                    List<string> strProps = this.ToList(context.Analyzer.GetAllStringProperties());
                    List<string> numericProps = this.ToList(context.Analyzer.GetAllNumericProperties());

                    // Fill candidates are judged before UpdateNumericProps runs, because that call
                    // removes the names it binds from numericProps.
                    UpdateFillCandidates(context, currentProvider, data, numericProps, null);

                    data.UpdateNumericProps(numericProps);

                    data.UpdateStringProps(strProps);


                    // The ShapeType property is looked for in both capitalisations. When present,
                    // fitness is set to 1.2 outright, replacing the value UpdateNumericProps left,
                    // and a Maps.ShapeType value maps directly to a ScatterType.
                    string[] values = data.Analyzer.GetAllPropertiesWithName("ShapeType");

                    if (values.Length == 0) {
                        values = data.Analyzer.GetAllPropertiesWithName("shapeType");
                    }

                    if (values.Length > 0) {
                        data.Fitness = 1.2;

                        object typeObj = data.Provider.GetItemValue(item, "ShapeType");
                        if (typeObj is Synetors.Controls.Maps.ShapeType) {
                            data.ScatterType = ShapeChartUtils.GetScatterType((Synetors.Controls.Maps.ShapeType)typeObj);
                        }
                    }

                    // if this point has the strings array and corresponding fieldValue array
                    values = data.Analyzer.GetAllPropertiesWithName("Fields");
                    // Same Fields layout as in GetAdditionalValuePropertyStrings, but here the
                    // bare field names are bound with the format values[0] + "[NAME]". Each hint
                    // path then becomes, for example, "Fields[Pop]".
                    if (values.Length == 0) {
                        values = data.Analyzer.GetAllPropertiesWithName("fields");
                    }
                    if (values.Length > 0) {
                        object fieldsObj = data.Provider.GetItemValue(item, values[0]);
                        // we know there can be a Fields. break the list up into our 2 categories
                        if (fieldsObj is System.Collections.IEnumerable) {

                            // we should see 2 separate arrays one for the names and one for the types
                            List<string> fieldsNames = (data.Provider.GetItemValue(item, "FieldsNames") as List<string>);
                            if (fieldsNames == null) {
                                fieldsNames = (data.Provider.GetItemValue(item, "fieldsNames") as List<string>);
                            }

                            List<string> fieldsTypes = (data.Provider.GetItemValue(item, "FieldsTypes") as List<string>);

                            if (fieldsTypes == null) {
                                fieldsTypes = (data.Provider.GetItemValue(item, "fieldsTypes") as List<string>);
                            }

                            if (fieldsTypes != null) {
                                if (fieldsNames != null) {

                                    data.Fitness = 1.2;


                                    numericProps = new List<string>();
                                    strProps = new List<string>();
                                    // this is the ideal case. 
                                    for (int x = 0; x < fieldsTypes.Count; x++) {

                                        // note this only works with top level paths like Fields not like Prob.Fields that is bad.
                                        string newPath = values[0] + "[" + fieldsNames[x] + "]";
                                        // Fields the analyzer excludes are skipped before they can
                                        // be bound or become fill candidates.
                                        if (context.Analyzer.ShouldIncludeProperty(newPath) == false) {
                                            continue;
                                        }
                                        if (fieldsTypes[x] == "string") {

                                            strProps.Add(fieldsNames[x]);
                                        } else {
                                            numericProps.Add(fieldsNames[x]);
                                            alternativeFillCandidates.Add(values[0] + "[" + fieldsNames[x] + "]");
                                        }
                                    }

                                    // Fill candidates are checked again, as full Fields paths,
                                    // before this second UpdateNumericProps call consumes the
                                    // field names.
                                    UpdateFillCandidates(context, currentProvider, data, numericProps, values[0] + "[NAME]");

                                    data.UpdateNumericProps(numericProps,values[0] + "[NAME]");

                                    data.UpdateStringProps(strProps, values[0] + "[NAME]");

                                }
                            }

                        }

                    }
                    // Object-typed properties are the only source for the shapes role, and its
                    // path decides which branch below runs.
                    List<string> collectionProps = this.ToList(context.Analyzer.GetAllObjectProperties());

                    data.UpdateCollectionProps(collectionProps);


                    
                }

                // Without a shapes path each item is a single point, so the point total equals the
                // item count; the loop ends after the first item, or after the first
                // GeographicPointCheckThreshold items when geographic series are supported.
                if (!data.BindingShapes.HasPath()) {
                    data.PointsTotal = data.ItemsTotal;
                    if (data.ScatterType == ScatterType.Unknown)
                    {
                        // Without both X and Y the type stays Unknown and Evaluate adds no series.
                        if (!data.BindingX.HasPath() || !data.BindingY.HasPath()) {
                            break;
                        }

                        // a degenerate geographic data series may be possible
                        if (this.SupportGeographicSeries && i < this.GeographicPointCheckThreshold)
                        {
                            // see if we are mercator - need to convert back
                            object x = data.Provider.GetItemValue(item, data.BindingX.Path);
                            object y = data.Provider.GetItemValue(item, data.BindingY.Path);
                            // Both values go through CoerceToDouble before the range test; a NaN
                            // result passes the test.
                            if (!this.IsMercatorXY(context.Analyzer.CoerceToDouble(x), context.Analyzer.CoerceToDouble(y)))
                            {
                                possiblyGeo = false;
                            }
                        }

                        // Example: with 250 items and a threshold of 100, items 0 to 99 are
                        // sampled; at i = 99 the test 100 < 100 fails, so the type becomes Point.
                        // With 5 items it ends at i = 4.
                        if (this.SupportGeographicSeries && i + 1 < Math.Min(data.ItemsTotal, this.GeographicPointCheckThreshold))
                        {
                            continue;
                        }
                        data.ScatterType = ScatterType.Point;
                        break;
                    }

                    // A type already set from ShapeType is replaced by Unknown when there are no
                    // nested shapes, so such data gets no series from this rule.
                    data.ScatterType = ScatterType.Unknown;
                    break;
                }

                // From here each item is expected to hold a collection of shapes, each itself a
                // collection of points.
                object shapes = data.Provider.GetItemValue(item, data.BindingShapes.Path);
                List<string> numericPropsNoCollections = this.ToList(context.Analyzer.GetAllNumericProperties());

                if (shapes != null && context.Analyzer.IsCollection(shapes))
                {
                    data.Fitness = 1.2;

                    Synetors.Controls.DataSource.IDataSourceLocalDataProvider shapesProvider = context.GetSubProvider(shapes, data.BindingShapes.Path);
                    int shapesCount = shapesProvider.ActualCount;
                    // ShapesPerRecord keeps the largest per-item count and ShapesTotal the sum.
                    // For example, items with 2 and 3 shapes give 3 and 5.
                    data.ShapesPerRecord = Math.Max(shapesCount, data.ShapesPerRecord);
                    data.ShapesTotal += shapesCount;
                    if (shapesCount != 0)
                    {

                        for (int j = 0; j < shapesCount; j++)
                        {
                            object subShape = shapesProvider.GetItemAtIndex(j);
                            if (subShape != null && data.Analyzer.IsCollection(subShape)) {
                                // Closed either by the PopSubProvider in the empty-list shortcut
                                // or by the one after the shape-type step below.
                                Synetors.Controls.DataSource.IDataSourceLocalDataProvider pointsProvider = context.GetSubProvider(subShape, "[" + j + "]");
                                int pointsCount = pointsProvider.ActualCount;
                                // PointsPerShape keeps the largest count and PointsTotal the sum
                                // over all shapes. AddDataSeries compares PointsTotal, not
                                // ItemsTotal, with its size thresholds.
                                data.PointsPerShape = Math.Max(pointsCount, data.PointsPerShape);
                                data.PointsTotal += pointsCount;
                                // Empty point lists are skipped once their sub-provider is popped.
                                if (pointsCount == 0) { context.PopSubProvider(); continue; }
                                // When X or Y is still unbound after the flat properties, the
                                // numeric names are retried on the first point as
                                // shapesPath[0][0].name. Any the analyzer excludes are dropped
                                // first.
                                if (i == 0 && j == 0) {
                                    if (!data.BindingX.HasPath() || !data.BindingY.HasPath()) {
                                        // try to find them on .sub[0].PROP
                                        numericPropsNoCollections = this.ToList(context.Analyzer.GetAllNumericProperties());
                                        for (int index = numericPropsNoCollections.Count - 1; index >= 0; index--) {
                                            string propName = numericPropsNoCollections[index];
                                            string newPath = data.BindingShapes.Path + "[0][0]." + propName;
                                            if (!context.Analyzer.ShouldIncludeProperty(newPath)) {
                                                numericPropsNoCollections.RemoveAt(index);
                                            }
                                        }
                                        if (numericPropsNoCollections.Count > 0)
                                        {
                                            string format = data.BindingShapes.Path + "[0][0].NAME";

                                            data.UpdateNumericProps(numericPropsNoCollections, format); 
                                        }
                                    }
                                }

                                // Coordinate sampling covers only the first shape of each of the
                                // first GeographicShapeCheckThreshold items.
                                if (this.SupportGeographicSeries && i < this.GeographicShapeCheckThreshold && j == 0) {
                                    // check the first 100 points
                                    for (int k = 0; k < Math.Min(pointsProvider.ActualCount, this.GeographicPointCheckThreshold); k++) {
                                        // ToPoint turns anything that is not a Point into (NaN,
                                        // NaN), and IsMercatorXY accepts NaN, so non-Point entries
                                        // never clear possiblyGeo.
                                        System.Windows.Point currPoint = this.ToPoint(pointsProvider.GetItemAtIndex(k));
                                        if (this.IsMercator(currPoint) == false) {
                                            possiblyGeo = false;
                                        }
                                    }
                                }

                                // figure out shape type
                                if (data.ScatterType == ScatterType.Unknown) {
                                    // The type is fixed by the first non-empty shape reached;
                                    // later shapes skip this step.
                                    if (pointsProvider.ActualCount == 1) {
                                        data.ScatterType = ScatterType.Point;
                                    } else {
                                        System.Windows.Point firstPoint = this.ToPoint(pointsProvider.GetItemAtIndex(0));
                                        System.Windows.Point lastPoint = this.ToPoint(pointsProvider.GetItemAtIndex(pointsCount - 1));
                                        // A closed ring, with the first point equal to the last,
                                        // is read as a polygon. NaN never compares equal, so a
                                        // shape of two or more non-Point entries is read as a
                                        // polyline.
                                        if (firstPoint.X == lastPoint.X && firstPoint.Y == lastPoint.Y) {
                                            data.ScatterType = ScatterType.Polygon;

                                            // A polygon needs a fill. If the fill is unbound, or
                                            // is monotonic, evenly spaced or has no range, it is
                                            // replaced by the first good candidate, if there is
                                            // one.
                                            if (!data.BindingFill.HasPath() || this.IsBadFillCandidate(context, currentProvider, data, data.BindingFill.Path)) {
                                                this.UpdateFillCandidate(context, currentProvider, data);
                                            }
                                        } else {
                                            data.ScatterType = ScatterType.Polyline;
                                        }
                                    }
                                }
                                context.PopSubProvider();
                            }
                            
                        }
                        // last correction, if shapetype is still unknown, and each record has one point, the scattertype should be point.
                        if (data.ScatterType == ScatterType.Unknown) {
                            // Runs per item after its shapes. Points counted so far equal to the
                            // item count, or a largest shape count of one, mean plain points. A
                            // bound value path overrides that with Polyline.
                            if (data.PointsTotal == data.ItemsTotal || data.ShapesPerRecord == 1) {
                                data.ScatterType = ScatterType.Point;
                            }

                            // this can also be temporarily used to signal polylines for data we don't know the shape thing for.
                            if (data.BindingValue.HasPath()) {
                                data.ScatterType = ScatterType.Polyline;
                            }
                        }
                    }
                    // Closes the shapes sub-provider opened for this item.
                    context.PopSubProvider();

                }
                           
            }

            // final step
            data.PossiblyGeo = possiblyGeo && this.SupportGeographicSeries;

            

            // Returned even when ScatterType is still Unknown; Evaluate is where such results are
            // dropped.
            return data;
        }





        /// <summary>
        /// Rejects a column as a fill when the analyzer reports it monotonic, evenly spaced or
        /// without range, checked in that order. Each check is passed MonotonicCheckAmount.
        /// </summary>
        internal bool IsBadFillCandidate(DataSeriesAdapterRunContext context, Synetors.Controls.DataSource.IDataSourceLocalDataProvider provider, ScatterDataInfo data, string path)
        {
            if (context.Analyzer.IsMonotonic(provider, path, MonotonicCheckAmount))
            {
                return true;
            }
            if (context.Analyzer.IsEvenlySpaced(provider, path, MonotonicCheckAmount))
            {
                return true;
            }
            if (context.Analyzer.NumericColumnHasNoRange(provider, path, MonotonicCheckAmount))
            {
                return true;
            }

            return false;
        }

        internal void UpdateFillCandidate(DataSeriesAdapterRunContext context, Synetors.Controls.DataSource.IDataSourceLocalDataProvider provider, ScatterDataInfo data)
        {
            // Takes the first good candidate in the order UpdateFillCandidates found them and asks
            // the analyzer whether its values call for a logarithmic scale. With no candidates the
            // fill binding is left unchanged.
            if (data.GoodFillCandidates.Count > 0)
            {
                data.BindingFill.Update(data.GoodFillCandidates[0]);

                data.BindingFill.LogarithmicSuggested = context.Analyzer.ShouldUseLogarithmicScale(provider, data.GoodFillCandidates[0]);
            }
        }

        /// <summary>
        /// Example: format "Fields[NAME]" and name "Area" test the path "Fields[Area]", while a
        /// null format tests the bare name. Good paths are appended, so repeated calls add to the
        /// same list.
        /// </summary>
        internal void UpdateFillCandidates(DataSeriesAdapterRunContext context, Synetors.Controls.DataSource.IDataSourceLocalDataProvider provider, ScatterDataInfo data, List<string> numProps, string format)
        {
            foreach (var item in numProps)
            {
                string path = item;
                if (format != null)
                {
                    path = format.Replace(@"NAME", item);
                }
                if (!IsBadFillCandidate(context, provider, data, path))
                {
                    data.GoodFillCandidates.Add(path);
                }
            }
        }

        #region /Helper Methods

        /// <summary>
        /// Accepts longitude from -180 to 180 and latitude from -90 to 90, bounds included. NaN
        /// passes, so a missing coordinate does not rule out geographic data. For example, (200,
        /// 10) fails and (-74, 40.7) passes.
        /// </summary>
        private bool IsMercatorXY(double x, double y)
        {
            if (Double.IsNaN(x) || Double.IsNaN(y))
            {
                return true;
            }
            if (x < -180.0 || x > 180.0)
            {
                return false;
            }
            if (y < -90.0 || y > 90.0)
            {
                return false;
            }

            return true;
        }
        private bool IsMercator(System.Windows.Point currPoint)
        {

            return this.IsMercatorXY(currPoint.X, currPoint.Y);

        }

        /// <summary>
        /// Any value that is not a Point, including null, becomes (NaN, NaN).
        /// </summary>
        private System.Windows.Point ToPoint(object p)
        {
            if (p == null)
            {
                return new System.Windows.Point(Double.NaN, Double.NaN);
            }

            if (p is System.Windows.Point)
            {
                return (System.Windows.Point)p;
            }

            return new System.Windows.Point(Double.NaN, Double.NaN);
        }
        #endregion // /Helper Methods
    }
}
