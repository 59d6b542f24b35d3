/*
 * Turns the rows of a bound data source into map elements. Each row's lower-cased well-known-text
 * geometry is read from the column mapped to the internal name "data". The text is split into
 * parenthesised coordinate groups, and each group into points. These become bubble SymbolElements,
 * one SurfaceElement or one PathElement, and every other mapping is copied onto the element. While
 * points are parsed, SplitPoints widens the shared xMin/xMax/yMin/yMax fields. Only after all rows
 * are converted do these become WorldBounds, which is projected before each element's geometry is
 * projected into map space. Import replaces the layer's elements, while collection notifications
 * either rebuild or append.
 */
namespace Synetors.Controls.Maps
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Collections.Specialized;
    using System.Text;
    using System.Reflection;
    using System.Windows.Media;

    /// <summary>
    /// Represents a reader that can create shapes from a string-formatted spatial data.
    /// </summary>
    /// <example>
    /// The following sample illustrates shapes that can be created from a spatial data.
    /// 
    /// <para> 
    /// 1. Point
    /// <para>String length: 14 to 57</para>
    /// <para>Format: POINT (x y [z] [m])</para>
    /// <para>Examples: POINT(-66.042 18.013), POINT (700.2 -1800.5)</para>
    /// </para>
    /// <para>
    /// 2. MultiPoint
    /// <para>String length: 22 to 38,837</para>
    /// <para>Format: MULTIPOINT ((x y [z] [m]), (x y [z] [m]), ...)</para>
    /// <para>Examples: MULTIPOINT ((10 10), (15 20)), MULTIPOINT ((76.2 -87), (90.5 -67), (-67 58.4))</para>
    /// </para>
    /// <para>
    /// 3. Polygon
    /// <para>String length: 46 to 43,657</para>
    /// <para>Format: POLYGON ((x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...), </para>
    /// [(x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...)...]
    /// <para>Examples: POLYGON ((503 201, 510 204, 515 217, 514 234, 499 241, 490 214),
    /// (464 216, 476 190, 488 175, 501 204))</para>
    /// </para>
    /// 4. MultiPolygon
    /// <para>String Length: 146 to 56,837</para>
    /// <para>MULTIPOLYGON (((x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...)), 
    /// ((x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...)...)</para>
    /// <para>Examples: MULTIPOLYGON (((-70.6 -38.1, -70.7 -38.2, -70.7 -38.4, -70.6 -38.3)),
    /// ((-70.5 -38.2, -70.6 -38.2, -70.7 -38.3, -70.6 -38.2, -70.5 -38.1)))</para>
    /// </para>
    /// <para>
    /// 5. LineString
    /// <para>String length: 40 to 43,677</para>
    /// <para>LINESTRING (x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...)</para>
    /// <para>Examples: LINESTRING (25 250, 103 209, 137 253, 141 284, 139 298, 129 320), 
    /// LINESTRING (3 138, 96 166, 187 140, 285 172, 306 105, 390 91)</para>
    /// </para>
    /// <para>
    /// 6. MultiLineString
    /// <para>String length: 54 to 38,804</para>
    /// <para>MULTILINESTRING ((x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...), 
    /// (x y [z] [m], x y [z] [m], x y [z] [m], x y [z] [m], ...)...)</para>
    /// <para>Examples: MULTILINESTRING ((140 128, 230 172),(104 223, 224 172, 308 218))</para>
    /// </para>
    /// </example>
    public class SqlShapeReader : Reader
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SqlShapeReader"/> class.
        /// </summary>
        public SqlShapeReader()
        {
        }

        #endregion Constructor

        #region DataSource

        /// <summary>
        /// Identifies the <see cref="DataSource"/> dependency property.
        /// </summary>
        /// <value>Gets a value of the IEnumerable object.</value>
        public static readonly DependencyProperty DataSourceProperty =
            DependencyProperty.Register("DataSource", typeof(IEnumerable), typeof(SqlShapeReader),
            new PropertyMetadata(null, OnDataSourceChanged));

        /// <summary>
        /// Gets or sets the data source.
        /// </summary>
        public IEnumerable DataSource
        {
            get
            {
                return (IEnumerable)GetValue(DataSourceProperty);
            }
            set
            {
                SetValue(DataSourceProperty, value);
            }
        }

        /// <summary>
        /// Moves the CollectionChanged subscription from the old source to the new one. Changing
        /// the source does not load anything by itself; loading happens through ImportAsync or a
        /// later collection change.
        /// </summary>
        private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SqlShapeReader reader = (SqlShapeReader)d;

            if (e.OldValue != null && e.OldValue is INotifyCollectionChanged)
            {
                (e.OldValue as INotifyCollectionChanged).CollectionChanged -= reader.DataSource_CollectionChanged;
            }

            if (e.NewValue != null && e.NewValue is INotifyCollectionChanged)
            {
                (e.NewValue as INotifyCollectionChanged).CollectionChanged += reader.DataSource_CollectionChanged;
            }
        }

        /// <summary>
        /// Any change that carries removed items, including a replace, or a reset rebuilds the whole
        /// layer from the source; new items are appended only when nothing was removed, because a
        /// rebuild already includes them.
        /// </summary>
        private void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // for unloading
            if (e.OldItems != null || e.Action == NotifyCollectionChangedAction.Reset)
            {
                // Reload all elements from the data source
                MapElementCollection meElements = this.GetMapElementsFromDataSource(this.DataSource);
                // A null result means no parsed coordinate has yet widened the running extremes,
                // so the current elements stay.
                if (meElements != null)
                {
                    this.Layer.Elements = meElements;
                }
            }

            // for adding new elements
            if (e.NewItems != null && e.OldItems == null)
            {
                // Only the new items are converted, but this call also resets WorldBounds and
                // Layer.WorldRect from the running extremes. Those still include every earlier
                // point, so the layer extent grows to cover both old and new elements.
                MapElementCollection meElements = this.GetMapElementsFromDataSource(e.NewItems);
                if (meElements != null)
                {
                    foreach (MapElement newElement in meElements)
                    {
                        this.Layer.Elements.Add(newElement);
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the world bounding rectangle.
        /// </summary>
        /// <value>
        /// A <see cref="Rect"/> that defines the world bounding rectangle.
        /// </value>
        private Rect WorldBounds
        {
            get;
            set;
        }

        /// <summary>
        /// Imports the data into the specified layer.
        /// </summary>
        /// <param name="layer"> A <see cref="MapLayer"/> object to import the data into.</param>
        public override void ImportAsync(MapLayer layer)
        {
            // Layer must be set first: Import, the collection handler and
            // GetMapElementsFromDataSource all read it and its Map's projection.
            this.Layer = layer;
            this.Import();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads one row's spatial text, either from a Dictionary&lt;string,string&gt; key or from
        /// a public instance property found by reflection. A missing key or a null property value
        /// throws the invalid-mapping error. Text with no known prefix yields an empty list.
        /// SplitPoints is then never called, so such rows add nothing to the bounds.
        /// </summary>
        private IEnumerable<MapElement> ConvertDataSourceRowToMapElements(object currentRow, string dataColumnName)
        {
            string dataAttribute;
            Dictionary<string, string> dictionaryData = currentRow as Dictionary<string, string>;
            if (dictionaryData != null)
            {
                if (dictionaryData.ContainsKey(dataColumnName) == false)
                {
                    throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
                }
                dataAttribute = dictionaryData[dataColumnName].ToLowerInvariant();
            }
            else
            {
                // The property must be a public instance property whose name matches the external
                // name exactly.
                PropertyInfo columnPropertyData = currentRow.GetType().GetProperty(dataColumnName, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty));
                object dataObject = columnPropertyData.GetValue(currentRow, null);
                if (dataObject == null)
                {
                    throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
                }
                dataAttribute = dataObject.ToString().ToLowerInvariant();
            }
            // Example: "multipoint ((10 10), (15 20))" gives the groups "10 10" and "15 20".
            List<string> shapeList = this.ParseStringShape(dataAttribute);
            List<MapElement> newElementsList = new List<MapElement>();
            MapElement meElement = null;
            if (dataAttribute.StartsWith("point") || dataAttribute.StartsWith("multipoint"))
            {
                foreach (string shape in shapeList)
                {
                    List<Point> points = this.SplitPoints(shape);
                    foreach (Point point in points)
                    {
                        // Every point, including each one inside a multipoint, becomes its own
                        // size-1 bubble carrying the row's attributes.
                        meElement = new SymbolElement() { SymbolSize = 1d, SymbolType = MapSymbolType.Bubble };
                        meElement.SymbolOrigin = point;
                        this.SetMapElementAttributes(meElement, currentRow);
                        newElementsList.Add(meElement);
                    }
                }
            }
            else if (dataAttribute.StartsWith("polygon") || dataAttribute.StartsWith("multipolygon"))
            {
                // All groups of the row (inner rings, and every polygon of a multipolygon) go into
                // the polyline collection of a single SurfaceElement.
                MapPolylineCollection pointList = new MapPolylineCollection();
                foreach (string shape in shapeList)
                {
                    List<Point> points = this.SplitPoints(shape);
                    MapPolyline polyline = new MapPolyline();
                    foreach (Point point in points)
                    {
                        polyline.Add(point);
                    }
                    pointList.Add(polyline);
                }

                meElement = new SurfaceElement() { Polylines = pointList };
                this.SetMapElementAttributes(meElement, currentRow);
                newElementsList.Add(meElement);
            }
            else if (dataAttribute.StartsWith("linestring") || dataAttribute.StartsWith("multilinestring"))
            {
                // Each line string of the row becomes one polyline of a single PathElement.
                MapPolylineCollection pointList = new MapPolylineCollection();
                foreach (string shape in shapeList)
                {
                    MapPolyline polyline = new MapPolyline();
                    List<Point> points = this.SplitPoints(shape);
                    foreach (Point point in points)
                    {
                        polyline.Add(point);
                    }
                    pointList.Add(polyline);
                }

                meElement = new PathElement() { Polylines = pointList };
                this.SetMapElementAttributes(meElement, currentRow);
                newElementsList.Add(meElement);
            }

            return newElementsList;
        }

        /// <summary>
        /// Replaces raw coordinates with projected ones in place. For surfaces and paths, WorldRect
        /// is rebuilt from the projected vertices. The Thickness is only a min/max holder seeded
        /// from the first projected vertex: Left and Bottom track minima, Right and Top track
        /// maxima. Example: projected vertices (2,3) and (5,1) end with Left 2, Right 5, Bottom 1
        /// and Top 3, giving Rect(2,1,3,2).
        /// </summary>
        private void SetMapElementGeometryProperties(MapElement currentElement, Projection projection)
        {
            if (currentElement is SymbolElement)
            {
                currentElement.SymbolOrigin = this.ProjectToMap(currentElement.SymbolOrigin, projection, this.CoordinateSystem);
            }

            if (currentElement is SurfaceElement)
            {
                SurfaceElement surface = currentElement as SurfaceElement;
                Thickness newThickness = new Thickness();
                Point startPoint = new Point(0, 0);
                if (surface.Polylines.Count > 0)
                {
                    startPoint = this.ProjectToMap(surface.Polylines[0][0], projection, this.CoordinateSystem);
                }

                newThickness.Left = newThickness.Right = startPoint.X;
                newThickness.Top = newThickness.Bottom = startPoint.Y;
                foreach (MapPolyline polyline in surface.Polylines)
                {
                    for (int indexX = 0; indexX < polyline.Count; indexX++)
                    {
                        polyline[indexX] = this.ProjectToMap(polyline[indexX], projection, this.CoordinateSystem);

                        // Update Boundary
                        newThickness.Left = Math.Min(newThickness.Left, polyline[indexX].X);
                        newThickness.Right = Math.Max(newThickness.Right, polyline[indexX].X);
                        newThickness.Bottom = Math.Min(newThickness.Bottom, polyline[indexX].Y);
                        newThickness.Top = Math.Max(newThickness.Top, polyline[indexX].Y);
                    }
                }

                // With no polylines, or a first projected vertex exactly at (0,0), the element
                // takes the layer-wide WorldBounds instead. WorldBounds must therefore already be
                // set when this runs.
                if (startPoint.X == 0 && startPoint.Y == 0)
                {
                    surface.WorldRect = this.WorldBounds;
                }
                else
                {
                    surface.WorldRect = new Rect(
                        Math.Min(newThickness.Left, newThickness.Right),
                        Math.Min(newThickness.Bottom, newThickness.Top),
                        Math.Abs(newThickness.Right - newThickness.Left),
                        Math.Abs(newThickness.Top - newThickness.Bottom));
                }
            }
            else if (currentElement is PathElement)
            {
                PathElement path = currentElement as PathElement;
                Thickness newThickness = new Thickness();
                Point startPoint = new Point(0, 0);
                if (path.Polylines.Count > 0)
                {
                    startPoint = this.ProjectToMap(path.Polylines[0][0], projection, this.CoordinateSystem);
                }

                newThickness.Left = newThickness.Right = startPoint.X;
                newThickness.Top = newThickness.Bottom = startPoint.Y;
                foreach (MapPolyline polyline in path.Polylines)
                {
                    for (int indexX = 0; indexX < polyline.Count; indexX++)
                    {
                        polyline[indexX] = this.ProjectToMap(polyline[indexX], projection, this.CoordinateSystem);

                        // Update Boundary
                        newThickness.Left = Math.Min(newThickness.Left, polyline[indexX].X);
                        newThickness.Right = Math.Max(newThickness.Right, polyline[indexX].X);
                        newThickness.Bottom = Math.Min(newThickness.Bottom, polyline[indexX].Y);
                        newThickness.Top = Math.Max(newThickness.Top, polyline[indexX].Y);
                    }
                }

                // Uses the same WorldBounds fallback as surfaces.
                if (startPoint.X == 0 && startPoint.Y == 0)
                {
                    path.WorldRect = this.WorldBounds;
                }
                else
                {
                    path.WorldRect = new Rect(
                        Math.Min(newThickness.Left, newThickness.Right),
                        Math.Min(newThickness.Top, newThickness.Bottom),
                        Math.Abs(newThickness.Right - newThickness.Left),
                        Math.Abs(newThickness.Top - newThickness.Bottom));
                }
            }
        }

        private void Import()
        {
            // return when nothing is there to import
            if (this.DataSource == null)
            {
                return;
            }

            // The layer is replaced and the End import event is raised only when conversion
            // returned a collection.
            MapElementCollection meCollection = this.GetMapElementsFromDataSource(this.DataSource);
            if (meCollection != null)
            {
                this.Layer.Elements = meCollection;
                this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.End));
            }
        }

        /// <summary>
        /// Running extremes of raw, unprojected coordinates. SplitPoints widens them and nothing in
        /// this class resets them, so they span every point this instance has parsed across loads.
        /// Their MaxValue/MinValue start values keep max below min until the first point arrives.
        /// </summary>
        private double xMin = double.MaxValue;
        private double xMax = double.MinValue;
        private double yMin = double.MaxValue;
        private double yMax = double.MinValue;

        /// <summary>
        /// DataMapping needs an entry whose internal name is "data" in any letter case. If several
        /// match, the last external name wins, and if none match, an exception is thrown. Rows are
        /// converted before WorldBounds is computed, because conversion fills the extremes.
        /// WorldBounds is set before elements are projected, because surfaces and paths may fall
        /// back to it.
        /// </summary>
        private MapElementCollection GetMapElementsFromDataSource(IEnumerable dataSource)
        {
            // get the projection from mapping component
            Projection mapProjection = this.Layer.Map.MapProjection;

            MapElementCollection meElements = new MapElementCollection();

            // Set the Name of Spactial Column
            string spatialColumnName = string.Empty;
            foreach (DataMappingPair mappingPair in this.DataMapping)
            {
                if (mappingPair.InternalName.ToLower() == "data")
                {
                    spatialColumnName = mappingPair.ExternalName;
                }
            }
            if (string.IsNullOrEmpty(spatialColumnName))
            {
                throw new Exception(SR.GetString("SqlReader_MissingSpatialColumn"));
            }

            // Convert rows into Elemnts
            foreach (object dataSourceRow in dataSource)
            {
                foreach (MapElement element in this.ConvertDataSourceRowToMapElements(dataSourceRow, spatialColumnName))
                {
                    meElements.Add(element);
                }
            }

            // Max below min means no coordinate has been parsed yet. Returning null tells callers
            // to leave the layer alone.
            if (this.xMax < this.xMin || this.yMax < this.yMin)
            {
                return null;
            }

            // Example: x from -70.7 to -70.5 and y from -38.4 to -38.1 give Rect(-70.7, -38.4,
            // 0.2, 0.3) before projection.
            this.WorldBounds = new Rect(this.xMin, this.yMin, this.xMax - this.xMin, this.yMax - this.yMin);
            // The raw rectangle is projected from the reader's CoordinateSystem with the map's
            // projection and becomes the layer extent.
            this.WorldBounds = this.ProjectToMap(this.WorldBounds, mapProjection, this.CoordinateSystem);
            this.Layer.WorldRect = this.WorldBounds;

            // Project the geometry of each element
            foreach (MapElement newElement in meElements)
            {
                this.SetMapElementGeometryProperties(newElement, mapProjection);
            }

            return meElements;
        }

        /// <summary>
        /// Collects the text between each '(' and the next ')'. A '(' always restarts the buffer,
        /// so only innermost groups survive. Text outside parentheses, commas between groups and
        /// unmatched ')' are dropped. Example: "polygon ((1 2, 3 4), (5 6))" yields "1 2, 3 4" and
        /// "5 6". Input without '(' yields an empty list.
        /// </summary>
        private List<string> ParseStringShape(string inputString)
        {
            char[] characters = inputString.ToCharArray();
            int index = 0;
            bool shouldCopy = false;
            int length = characters.Length;
            StringBuilder currentString = null;
            List<string> returnList = new List<string>();

            while (index < length)
            {
                char currentCharacter = characters[index];
                switch (currentCharacter)
                {
                    case '(':
                        currentString = new StringBuilder();
                        shouldCopy = true;
                        break;
                    case ')':
                        if (shouldCopy == true)
                        {
                            returnList.Add(currentString.ToString());
                        }

                        shouldCopy = false;
                        break;
                    default:
                        if (shouldCopy == true)
                        {
                            currentString.Append(currentCharacter);
                        }

                        break;
                }

                index++;
            }

            return returnList;
        }

        /// <summary>
        /// Splits a group on commas into tuples, and each tuple on spaces. Only the first two
        /// numbers are used, so z and m values are ignored. Parsing uses the invariant culture, so
        /// '.' is the decimal mark. A tuple with fewer than two numbers, such as the empty group
        /// from "()", throws the invalid-format error, and so does a token that isn't a number.
        /// Each parsed point widens the shared extremes.
        /// </summary>
        private List<Point> SplitPoints(string shape)
        {
            List<Point> returnList = new List<Point>();

            string[] splitShape = shape.Split(',');
            char[] seperator = new char[] { ' ' };
            foreach (string points in splitShape)
            {
                string[] processedPoints = points.Trim().Split(seperator, StringSplitOptions.RemoveEmptyEntries);
                if (processedPoints.Length < 2)
                {
                    throw new Exception(SR.GetString("SqlReader_InvalidDataFormat"));
                }

                try
                {
                    Point currentPoint = new Point(
                        Convert.ToDouble(processedPoints[0], System.Globalization.NumberFormatInfo.InvariantInfo),
                        Convert.ToDouble(processedPoints[1], System.Globalization.NumberFormatInfo.InvariantInfo));
                    returnList.Add(currentPoint);

                    if (currentPoint.X < this.xMin)
                    {
                        this.xMin = currentPoint.X;
                    }

                    if (currentPoint.Y < this.yMin)
                    {
                        this.yMin = currentPoint.Y;
                    }

                    if (currentPoint.X > this.xMax)
                    {
                        this.xMax = currentPoint.X;
                    }

                    if (currentPoint.Y > this.yMax)
                    {
                        this.yMax = currentPoint.Y;
                    }
                }
                catch (FormatException)
                {
                    throw new Exception(SR.GetString("SqlReader_InvalidDataFormat"));
                }
            }

            return returnList;
        }

        /// <summary>
        /// Copies each mapping except "data" onto the element through SetProperty, under its
        /// internal name. Dictionary rows must contain every external name and pass the string
        /// value. Other rows are read by reflection and pass the raw object, which must not be
        /// null. Either violation throws the invalid-mapping error.
        /// </summary>
        private void SetMapElementAttributes(MapElement element, object currentRow)
        {
            if (element != null)
            {
                Dictionary<string, string> dictionaryData = currentRow as Dictionary<string, string>;

                if (dictionaryData != null)
                {
                    foreach (DataMappingPair mappingPair in this.DataMapping)
                    {
                        if (mappingPair.InternalName.ToLower() != "data")
                        {
                            if (dictionaryData.ContainsKey(mappingPair.ExternalName) == false)
                            {
                                throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
                            }

                            element.SetProperty(mappingPair.InternalName, dictionaryData[mappingPair.ExternalName]);
                        }
                    }
                }
                else
                {
                    foreach (DataMappingPair mappingPair in this.DataMapping)
                    {
                        if (mappingPair.InternalName.ToLower() != "data")
                        {
                            PropertyInfo columnPropertyData = currentRow.GetType().GetProperty(mappingPair.ExternalName, (BindingFlags.Instance | BindingFlags.Public | BindingFlags.GetProperty));
                            object dataObject = columnPropertyData.GetValue(currentRow, null);
                            if (dataObject == null)
                            {
                                throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
                            }

                            element.SetProperty(mappingPair.InternalName, dataObject);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
