/*
 * Turns rows of a bound collection into map elements by reading a well-known-text style shape
 * string from one mapped column. Each row is a Dictionary<string, string> or an object read by
 * reflection. Its lowercased text is cut into parenthesised chunks by ParseStringShape and into
 * points by SplitPoints, which also widens shared min/max fields. Once all rows are converted,
 * GetMapElementsFromDataSource builds WorldBounds from those extremes and projects each element in
 * place. Layer must be assigned through ImportAsync first, because the projection is read from
 * Layer.Map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Collections.Specialized;
using System.Reflection;
using System.Linq;
using System.Globalization;
using Synetors.Controls.Maps;

#pragma warning disable 108,114
namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Reads elements from DataSource using the DataMapping pairs: the pair whose InternalName is
	/// data picks the shape column, and every other pair copies a row value to the element under
	/// its InternalName.
	/// </summary>
	public class SqlShapeReader : Reader
	{
		public System.Collections.IEnumerable DataSource
		{
			get { return (IEnumerable)GetValue(DataSourceProperty); }
			set { SetValue(DataSourceProperty, value); }
		}

		/// <summary>
		/// Changing the value only moves the collection-change subscription and does not import, so
		/// ImportAsync must still run to fill the layer.
		/// </summary>
		public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register("DataSource", typeof(System.Collections.IEnumerable), typeof(SqlShapeReader), new PropertyMetadata(null, OnDataSourceChanged));

		private static void OnDataSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			SqlShapeReader obj = (SqlShapeReader)d;
			
			if (e.OldValue != null && e.OldValue is INotifyCollectionChanged)
			{
				(e.OldValue as INotifyCollectionChanged).CollectionChanged -= new NotifyCollectionChangedEventHandler(obj.DataSource_CollectionChanged);
			}
			// Only sources that implement INotifyCollectionChanged get live updates; any other
			// collection is read once by Import.
			if (e.NewValue != null && e.NewValue is INotifyCollectionChanged)
			{
				(e.NewValue as INotifyCollectionChanged).CollectionChanged += new NotifyCollectionChangedEventHandler(obj.DataSource_CollectionChanged);
			}
		}

		/// <summary>
		/// A removal rebuilds every element from the whole DataSource. An addition converts only
		/// the new rows and appends them. A Replace, Move or Reset event only runs the full
		/// rebuild, which already includes the new rows.
		/// </summary>
		private void DataSource_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{

			// A Reset carries no OldItems, so it is tested by its action; a Replace carries both
			// lists and takes only this rebuild. If no coordinate has been parsed yet, the rebuild
			// returns null and the layer is left as it was.
			if (e.OldItems != null || e.Action == NotifyCollectionChangedAction.Reset) // Removed items
			{
				MapElementCollection mapElements = GetMapElementsFromDataSource(DataSource as IEnumerable);
				if (mapElements != null)
				{
					this.Layer.Elements = mapElements;
				}
			}

			// Only the new rows are converted, but GetMapElementsFromDataSource still resets
			// WorldBounds and Layer.WorldRect from every point this reader has parsed.
			if (e.NewItems != null && e.OldItems == null) // Added items
			{
				MapElementCollection newMelements = GetMapElementsFromDataSource( e.NewItems);
				if (newMelements != null)
				{
					foreach (MapElement newItem in newMelements)
					{
						this.Layer.Elements.Add(newItem);
					}
				}
			}
		}

		/// <summary>
		/// The layer is stored before importing because conversion reads its map projection; the
		/// import then runs synchronously on the calling thread.
		/// </summary>
		public override void ImportAsync(MapLayer layer)
		{
			this.Layer = layer;
			Import();
		}

		#region Privates

		/// <summary>
		/// Projected extent of all parsed points; a surface or path element falls back to it when
		/// it has no polylines or its first point projects onto the origin.
		/// </summary>
		private Rect WorldBounds
		{
			get;
			set;
		}
		/// <summary>
		/// Returns one row's elements with raw, unprojected coordinates. Point kinds give one
		/// SymbolElement per coordinate, so 'multipoint (1 2, 3 4)' gives two. Polygon and
		/// linestring kinds give a single element with one polyline per chunk. Any other kind gives
		/// an empty list.
		/// </summary>
		IEnumerable<MapElement> ConvertDataSourceRowToMapElements(object currentRow, string dataColumnName)
		{
			string shapeString = null;

			// The specified RowType can be a dictionary or an object model
			Dictionary<string, string> dictionaryRow = currentRow as Dictionary<string, string>;
			if (dictionaryRow != null)
			{
				if (!dictionaryRow.ContainsKey(dataColumnName))
				{
					throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
				}
				shapeString = dictionaryRow[dataColumnName].ToLower();
			}
			else
			{
				// Only a public instance property with the exact column name is read; a missing
				// property and a null value raise the same mapping error.
				PropertyInfo row = currentRow.GetType().GetProperty(dataColumnName, BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.Instance);
				object propValue = row != null ? row.GetValue(currentRow, null) : null;
				if (propValue == null)
				{
					throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
				}
				shapeString = propValue.ToString().ToLower();
			}
			List<string> shapeStrings = ParseStringShape(shapeString);
			
			List<MapElement> mapElements = new List<MapElement>();
			MapElement currentElement = null;

			if (shapeString.StartsWith("point") || shapeString.StartsWith("multipoint"))
			{
				foreach (string dataPart in shapeStrings)
				{
					List<Point> pointCollection = SplitPoints(dataPart);
					foreach (Point point in pointCollection)
					{
						currentElement = new SymbolElement()
						{
							SymbolSize = 1.0,
							SymbolType = MapSymbolType.Bubble
						};
						currentElement.SymbolOrigin = point;
						SetMapElementAttributes(currentElement, currentRow);
						mapElements.Add(currentElement);
					}
				}
			}
			else if (shapeString.StartsWith("polygon") || shapeString.StartsWith("multipolygon"))
			{
				// An outer ring and its hole, as in 'polygon ((0 0, 4 0, 4 4, 0 0), (1 1, 2 1, 2
				// 2, 1 1))', become two polylines in one SurfaceElement.
				MapPolylineCollection polylines = new MapPolylineCollection();
				foreach (string dataPart in shapeStrings)
				{
					List<Point> pointCollection = SplitPoints(dataPart);
					MapPolyline polyline = new MapPolyline();
					foreach (Point point in pointCollection)
					{
						polyline.Add(point);
					}
					polylines.Add(polyline);
				}
				currentElement = new SurfaceElement()
				{
					Polylines = polylines
				};
				SetMapElementAttributes(currentElement, currentRow);
				mapElements.Add(currentElement);
			}
			else if (shapeString.StartsWith("linestring") || shapeString.StartsWith("multilinestring"))
			{
				MapPolylineCollection polylines = new MapPolylineCollection();
				foreach (string dataPart in shapeStrings)
				{
					MapPolyline polyline = new MapPolyline();
					List<Point> pointCollection = SplitPoints(dataPart);
					foreach (Point point in pointCollection)
					{
						polyline.Add(point);
					}
					polylines.Add(polyline);
				}
				currentElement = new PathElement()
				{
					Polylines = polylines
				};
				SetMapElementAttributes(currentElement, currentRow);
				mapElements.Add(currentElement);
			}
			return mapElements;
		}

		/// <summary>
		/// Overwrites the element's coordinates with projected ones, so it must run only once per
		/// element, and sets WorldRect from the projected extent. The Thickness just holds four
		/// numbers: Left and Right track X, Bottom and Top track the minimum and maximum Y.
		/// </summary>
		void SetMapElementGeometryProperties(MapElement currentElement, Projection projection)
		{
			
			if (currentElement is SymbolElement)
			{
				currentElement.SymbolOrigin = this.ProjectToMap(currentElement.SymbolOrigin, projection, CoordinateSystem);
			}

			SurfaceElement shapeElement = currentElement as SurfaceElement;
			if (shapeElement != null)
			{
				Thickness bounds = new Thickness();
				double d;
				Point rpoint = new Point(0, 0);
				// The extent is seeded from the first projected point; with no polylines, rpoint
				// stays at the origin and the fallback below applies.
				if (shapeElement.Polylines.Count > 0)
				rpoint = this.ProjectToMap(shapeElement.Polylines[0][0], projection, CoordinateSystem);
				bounds.Right = (d = rpoint.X); 
				bounds.Left = d;
				bounds.Bottom = (d = rpoint.Y);
				bounds.Top = d;

				foreach (MapPolyline data in shapeElement.Polylines)
				{
					for (int j = 0; j < data.Count; j++)
					{
						data[j] = this.ProjectToMap(data[j], projection, CoordinateSystem);
						bounds.Left = Math.Min(bounds.Left, data[j].X);
						bounds.Right = Math.Max(bounds.Right, data[j].X);
						bounds.Bottom = Math.Min(bounds.Bottom, data[j].Y);
						bounds.Top = Math.Max(bounds.Top, data[j].Y);
					}
				}
				 // An origin seed means either that no geometry was read or that the first point
				 // projected exactly onto (0,0); in both cases the layer-wide WorldBounds is used.
				 if (rpoint.X == 0 && rpoint.Y == 0)
				 {
					shapeElement.WorldRect = WorldBounds;
				 }
				 else
				 {
					 // Example: projected points (1,2) and (5,8) give Left 1, Right 5, Bottom 2
					 // and Top 8, and so Rect(1, 2, 4, 6).
					 shapeElement.WorldRect = new Rect(
						 Math.Min(bounds.Left, bounds.Right),
						 Math.Min(bounds.Top, bounds.Bottom),
						 Math.Abs(bounds.Right - bounds.Left),
						 Math.Abs(bounds.Top - bounds.Bottom)
						 );
				 }
			}
			PathElement pathElement = currentElement as PathElement;

			if (pathElement != null)
			{
				Thickness bounds = new Thickness();
				double d;
				Point rpoint = new Point(0, 0);
				if (pathElement.Polylines.Count > 0)
					rpoint = this.ProjectToMap(pathElement.Polylines[0][0], projection, CoordinateSystem);
				bounds.Right = (d = rpoint.X);
				bounds.Left = d;
				bounds.Bottom = (d = rpoint.Y);
				bounds.Top = d;

				foreach (MapPolyline data in pathElement.Polylines)
				{
					for (int j = 0; j < data.Count; j++)
					{
						data[j] = this.ProjectToMap(data[j], projection, CoordinateSystem);
						bounds.Left = Math.Min(bounds.Left, data[j].X);
						bounds.Right = Math.Max(bounds.Right, data[j].X);
						bounds.Bottom = Math.Min(bounds.Bottom, data[j].Y);
						bounds.Top = Math.Max(bounds.Top, data[j].Y);
					}
				}
				if (rpoint.X == 0 && rpoint.Y == 0)
				{
					pathElement.WorldRect = WorldBounds;
				}
				else
				{
					pathElement.WorldRect = new Rect(
						Math.Min(bounds.Left, bounds.Right),
						Math.Min(bounds.Top, bounds.Bottom),
						Math.Abs(bounds.Right - bounds.Left),
						Math.Abs(bounds.Top - bounds.Bottom)
						);
				}
			}
		}

		/// <summary>
		/// Extremes of every raw coordinate, written only by SplitPoints and not reset, so they
		/// cover all rows this instance has parsed. The MaxValue/MinValue starting values mean that
		/// nothing has been seen yet.
		/// </summary>
		private double xMin = Double.MaxValue;
		private double xMax = Double.MinValue;
		private double yMin = Double.MaxValue;
		private double yMax = Double.MinValue;
		/// <summary>
		/// A null source returns quietly, and the End import event is raised only when elements
		/// were produced.
		/// </summary>
		private void Import()
		{
			IEnumerable dataSource = DataSource;

			if (dataSource == null)
			{
				return;
			}
			MapElementCollection mapElements = GetMapElementsFromDataSource(dataSource);
			if (mapElements != null)
			{
				this.Layer.Elements = mapElements;
				Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.End));
			}
		}

		/// <summary>
		/// Works in two passes. Every row is parsed first so the extremes are complete; then
		/// WorldBounds is built and projected; and only then is each element projected, since that
		/// step falls back to WorldBounds. Throws when no mapping is named data.
		/// </summary>
		private MapElementCollection GetMapElementsFromDataSource(IEnumerable dataSource)
		{
			Projection projection = Layer.Map.MapProjection;

			MapElementCollection mapElements = new MapElementCollection();
			string spatialDataColumn = "";
			foreach (DataMappingPair dp in DataMapping)
			{
				if (dp.InternalName.ToLower() == "data")
				{
					spatialDataColumn = dp.ExternalName;
				}
			}
			if (string.IsNullOrEmpty(spatialDataColumn))
			{
				throw new Exception(SR.GetString("SqlReader_MissingSpatialColumn"));
			}

			foreach (object currentRow in dataSource)
			{
				IEnumerable<MapElement> shapes = ConvertDataSourceRowToMapElements(currentRow, spatialDataColumn);
				foreach (MapElement e in shapes)
				{
					mapElements.Add(e);
				}
			}

			// This stays true only while no point has been seen, because the first point sets both
			// the minimum and the maximum.
			if (xMax < xMin || yMax < yMin)
			{
				return null;
			}
			// Example: raw points (10,20) and (30,5) give Rect(10, 5, 20, 15) before projection.
			WorldBounds = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);

			WorldBounds = this.ProjectToMap(WorldBounds, projection, CoordinateSystem);
			Layer.WorldRect = WorldBounds;

			foreach (MapElement e in mapElements)
			{
				SetMapElementGeometryProperties(e, projection);
			}
			return mapElements;
		}
		
		/// <summary>
		/// Takes a Shape string representation, parses it iteratively one character at a time.
		/// Depending on the character it's in or out of a data chunk (within a parenthesis pair).
		/// Takes that data chunk into a list and moves on to next.
		/// Stops at the end of the string.
		/// </summary>
		List<string> ParseStringShape(string inputString)
		{
			// Each '(' starts a fresh chunk, so only the innermost groups are kept: 'multipolygon
			// (((0 0, 1 0, 1 1)), ((5 5, 6 5, 6 6)))' yields '0 0, 1 0, 1 1' and '5 5, 6 5, 6 6'.
			char[] charData = inputString.ToCharArray();
			int pointer = 0;
			bool readyToCaptureData = false;
			int dataLength = charData.Length;
			StringBuilder dataStringBuilder = null;

			List<string> sbCollection = new List<string>();

			// Parse through the chars until the end of string is reached.
			for (; pointer < dataLength; pointer++)
			{
				char currentChar = charData[pointer];

				if (currentChar == '(')
				{
					// Start of data list
					dataStringBuilder = new StringBuilder();
					readyToCaptureData = true;
				}
				else if (currentChar == ')')
				{
					if (readyToCaptureData)
					{
						sbCollection.Add(dataStringBuilder.ToString());
					}
					readyToCaptureData = false;
				}
				else if (readyToCaptureData)
				{
					dataStringBuilder.Append(currentChar);
				}
			}

			return sbCollection;
		}

		/// <summary>
		/// Splits a chunk at commas, then each pair at spaces. The first two numbers become X and
		/// Y, and any further values are ignored. The invariant culture makes '1.5' parse the same
		/// way on every locale.
		/// </summary>
		private List<Point> SplitPoints(string shape)
		{
			List<Point> pointCollection = new List<Point>();
			string[] dataSubParts = shape.Split(',');
			char[] splitter = new char[] { ' ' };
			foreach (string pString in dataSubParts)
			{
				string[] xy = pString.Trim().Split(splitter, StringSplitOptions.RemoveEmptyEntries);
				// A pair with fewer than two numbers, such as '5', is rejected as a format error.
				if (xy.Length < 2)
				{
					throw new Exception(SR.GetString("SqlReader_InvalidDataFormat"));
				}
				try
				{
					Point p = new Point(Convert.ToDouble(xy[0], NumberFormatInfo.InvariantInfo), Convert.ToDouble(xy[1], NumberFormatInfo.InvariantInfo));
					pointCollection.Add(p);
					if (p.X < xMin) { xMin = p.X; }
					if (p.Y < yMin) { yMin = p.Y; }
					if (p.X > xMax) { xMax = p.X; }
					if (p.Y > yMax) { yMax = p.Y; }
				}
				catch (FormatException)
				{
					throw new Exception(SR.GetString("SqlReader_InvalidDataFormat"));
				}
			}
			return pointCollection;
		}

		/// <summary>
		/// Copies every mapping except data onto the element; dictionary rows pass string values
		/// and object rows pass the raw property value. A missing key or a null property throws, so
		/// every mapped column must exist on every row.
		/// </summary>
		void SetMapElementAttributes(MapElement element, object currentRow)
		{
			if (element != null)
			{
				// The specified RowType can be a dictionary or an object model
				Dictionary<string, string> dictionaryRow = currentRow as Dictionary<string, string>;
				if (dictionaryRow != null)
				{
					foreach (DataMappingPair dp in DataMapping)
					{
						if (dp.InternalName.ToLower() != "data")
						{
							if (!dictionaryRow.ContainsKey(dp.ExternalName))
							{
								throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
							}
							element.SetProperty(dp.InternalName, dictionaryRow[dp.ExternalName]);
						}
					}
				}
				else
				{
					foreach (DataMappingPair dp in DataMapping)
					{
						if (dp.InternalName.ToLower() != "data")
						{
							PropertyInfo row = currentRow.GetType().GetProperty(dp.ExternalName, BindingFlags.Public | BindingFlags.GetProperty | BindingFlags.Instance);
							object propValue = row != null ? row.GetValue(currentRow, null) : null;
							if (propValue == null)
							{
								throw new Exception(SR.GetString("SqlReader_InvalidDataMapping"));
							}
							element.SetProperty(dp.InternalName, propValue);
						}
					}
				}
			}
		}
		#endregion
	}
}
#pragma warning restore 108,114
