using System;
using System.Collections.Generic;
using System.Windows;
using System.IO;
using System.Windows.Media;
using System.Linq;
using System.Net;
using System.Globalization;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Provides methods and properties for importing an Esri Shapefile.
	/// </summary>
	public class ShapeFileReader : Reader
	{
		/// <summary>
		/// Gets or sets the Shapefile to be imported, which is a URI for a stack of files. 
		/// These should be provided as a single URI, and the session will look for the '.shp' and '.dbf' files.
		/// The Uri can have three forms: 
		/// 1) an absolute path, such as "http://server.example/folder/shapefilename", 
		/// 2) a relative path to a embedded vector in the current application, such as "/Assembly Name;component/folder/shapefilename", or 
		/// 3) a relative path to a physical vector, such as "/folder/shapefilename" 
		/// for the shape files: "shapefilename.shp" and "shapefilename.dbf".
		/// </summary>
		public string Uri
		{
			get { return (string)GetValue(UriProperty); }
			set { SetValue(UriProperty, value); }
		}
		/// <summary>
		/// Dependency property that stores the value of the Uri property.
		/// </summary>
		public static readonly DependencyProperty UriProperty = DependencyProperty.Register("Uri", typeof(string), typeof(ShapeFileReader), new PropertyMetadata(null, null));

		WebClient shpClient, dbfClient;
		/// <summary>
		/// Contains the streamed Shapefile data.
		/// </summary>
		BinaryReader shpReader;
		/// <summary>
		/// Contains the streamed database file attributes.
		/// </summary>
		BinaryReader dbfReader;

		bool isDBFReadCompleted;
		bool isSHPReadCompleted;

		/// <summary>
		/// Enumerates over the bytes associated with the Shapefile specified by Uri. 
		/// The actual processing of the shapefile data is deferred until the SetData method is called.
		/// </summary>
		/// <param name="layer">The MapLayer to import the Shapefile intoto.</param>
		public override void ImportAsync(MapLayer layer)
		{
			Layer = layer;
			shpReader = null;
			dbfReader = null;
			isDBFReadCompleted = false;
			isSHPReadCompleted = false;
			if (Layer == null) return;
			if (Layer.Map == null)
			{
				layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Error, new NullReferenceException("Layer's Map property should not be null.")));
				return;
			}
			
			if (shpClient != null)
				shpClient.OpenReadCompleted -= OpenReadShpCompleted;
			if (dbfClient != null)
				dbfClient.OpenReadCompleted -= OpenReadDbfCompleted;

			// First check to see if the uri is referring to a local file, can use this pattern: /filename 
			// Local files always have precedence. Check both filesystem and resources
			if (Uri != null && Uri.StartsWith("/"))
			{
				string file = Uri.Substring(1, Uri.Length - 1);

				string path = System.IO.Path.GetFullPath(file);
				string path_shp = path + ".shp";
				string path_dbf = path + ".dbf";

				if (File.Exists(path_shp))
				{
					shpReader = new BinaryReader(File.Open(path_shp, FileMode.Open, FileAccess.Read));
				}
				else
				{
					var shpResource = Application.GetResourceStream(new System.Uri(file + ".shp", UriKind.Relative));
					if (shpResource != null  && shpResource.Stream != null)
						shpReader = new BinaryReader(shpResource.Stream);
				}

				if (File.Exists(path_dbf))
				{
					dbfReader = new BinaryReader(File.Open(path_dbf, FileMode.Open, FileAccess.Read));
				}
				else
				{
					var dbfResource = Application.GetResourceStream(new System.Uri(file + ".dbf", UriKind.Relative));
					if (dbfResource != null && dbfResource.Stream != null)
						dbfReader = new BinaryReader(dbfResource.Stream);
				}
			}

			// from http methods
			if (dbfReader == null)
			{
				dbfClient = new WebClient();
				dbfClient.OpenReadCompleted += OpenReadDbfCompleted;
				dbfClient.OpenReadAsync(new System.Uri(this.Uri + ".dbf", System.UriKind.RelativeOrAbsolute));
			}
			else
			{
				isDBFReadCompleted = true;
			}
			if (shpReader == null)
			{
				shpClient = new WebClient();
				shpClient.OpenReadCompleted += OpenReadShpCompleted;
				shpClient.OpenReadAsync(new System.Uri(this.Uri + ".shp", System.UriKind.RelativeOrAbsolute));
			}
			else
			{
				isSHPReadCompleted = true;
				if (isDBFReadCompleted)
					Import();
			}
		}

		void OpenReadShpCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			if (e.Error != null)
			{ 
				if (shpReader != null)
				{
					shpReader.Close();
					shpReader = null;
					shpClient = null;
				}
				if (dbfReader != null)
				{
					dbfReader.Close();
					dbfReader = null;
					dbfClient = null;
				}
				Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Error, e.Error));
				return;
			}
			shpReader = new BinaryReader(e.Result);
			isSHPReadCompleted = true;
			if (isDBFReadCompleted)
			{
				Import();
			}
		}

		void OpenReadDbfCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			if (e.Error == null)
			{ 
				dbfReader = new BinaryReader(e.Result);
			}
			isDBFReadCompleted = true;
			if (isSHPReadCompleted)
			{
				Import();
			}
		}

		void Import()
		{
			using (shpReader)
			{
				BinaryReader ms = shpReader;
				if (!shpReader.BaseStream.CanSeek)
				{	// copy all bytes into a memory stream
					MemoryStream memStream = new MemoryStream();
					byte[] buffer = new byte[512];
					int numRead = 1;
					while (numRead > 0)
					{
						numRead = shpReader.Read(buffer, 0, buffer.Length);
						memStream.Write(buffer, 0, numRead);
					}
					memStream.Seek(0, SeekOrigin.Begin);
					ms = new BinaryReader(memStream);
				}

				// parse data
				Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Start));

				CoordinateSystem inputCoordinate = this.CoordinateSystem;
				Projection outputProjection = Layer.Map.MapProjection;

				MapElementCollection elements = new MapElementCollection();
				ShapeFileUtil.Header shpHeader = ShapeFileUtil.ReadHeader(ms, dbfReader);
				this.Layer.WorldRect = this.ProjectToMap(shpHeader.Bounds, outputProjection, inputCoordinate);
				double currPercent = 0;
				long startingPosition = ms.BaseStream.Position;
				long length = ms.BaseStream.Length;
				while (startingPosition < length)
				{
					ShapefileRow row = ShapeFileUtil.ReadShape(shpHeader, ms, dbfReader);
					MapElement element = null;

					switch (row.Type)
					{
						case ShapefileRow.RowType.Point:
							element = new SymbolElement
							{
								SymbolOrigin = this.ProjectToMap(row.Origin, outputProjection, inputCoordinate)
							};
							break;
						case ShapefileRow.RowType.PolyLine:

							foreach (MapPolyline polyline in row.PointCollections)
							{
								for (int index = 0; index < polyline.Count; index++)
								{
									polyline[index] = ProjectToMap(polyline[index], outputProjection, inputCoordinate);
								}
							}

							row.Bounds = ProjectToMap(row.Bounds, outputProjection, inputCoordinate);
							element = new PathElement()
							{
								Polylines = row.PointCollections,
								WorldRect = row.Bounds
							};
							break;
						case ShapefileRow.RowType.Polygon:
							foreach (MapPolyline polyline in row.PointCollections)
							{
								for (int index = 0; index < polyline.Count; index++)
								{
									polyline[index] = ProjectToMap(polyline[index], outputProjection, inputCoordinate);
								}
							}

							row.Bounds = ProjectToMap(row.Bounds, outputProjection, inputCoordinate);
							element = new SurfaceElement()
							{
								Polylines = row.PointCollections,
								WorldRect = row.Bounds
							};
							break;
					}
					if (element != null)
					{
						foreach (KeyValuePair<string, object> entry in row.Attributes)
						{
							// if mapping is enabled we want to map them
							if (DataMapping == null || this.DataMapping.Count == 0)
							{
								element.SetProperty(entry.Key, entry.Value);
							}
							else
							{
								IEnumerable<string> internalNames = DataMapping.GetInternalNames(entry.Key);
								if (internalNames != null)
								{
									foreach (string internalName in internalNames)
									{
										element.SetProperty(internalName, entry.Value);
									}
								}
							}
						}

						elements.Add(element);
						startingPosition = ms.BaseStream.Position;
						length = ms.BaseStream.Length;
						if (Math.Floor((100.0 * startingPosition) / length) != currPercent)
						{
							currPercent = Math.Floor((100.0 * startingPosition) / length);
							this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Progress, currPercent));
						}
					}
				}
				this.Layer.Elements = elements;

				if (!shpReader.BaseStream.CanSeek)
					ms.Close();
			}
			shpClient = null;
			if (dbfReader != null)
			{ 
				dbfReader.Close();
				dbfReader = null;
				dbfClient = null;
			}

			isDBFReadCompleted = false;
			isSHPReadCompleted = false;

			Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.End));
		}
	}
	/// <summary>
	/// Represents all of the data of one row in a shapefile
	/// </summary>
	public class ShapefileRow
	{
		/// <summary>
		/// Gets or sets the type of shape contained in this row
		/// </summary>
		public RowType Type { get; set; }
		/// <summary>
		/// Gets or sets the origin coordinates, used for SymbolShapes
		/// </summary>
		public System.Windows.Point Origin { get; set; }
		/// <summary>
		/// Gets or sets the bounding rectangle for the current shape
		/// </summary>
		public System.Windows.Rect Bounds { get; set; }
		/// <summary>
		/// Gets or sets the polyline collection, used for PolylineShapes
		/// </summary>
		public MapPolylineCollection PointCollections { get; set; }
		/// <summary>
		/// Gets or sets the attribute table, contains this row's attributes as gathered from the .dbf file
		/// </summary>
		public List<KeyValuePair<string, object>> Attributes { get; set; }
		/// <summary>
		/// Initializes a new instance of this row
		/// </summary>
		public ShapefileRow()
		{
			Attributes = new List<KeyValuePair<string, object>>();
		}
		/// <summary>
		/// possible row types
		/// </summary>
		public enum RowType : int
		{
			/// <summary>
			/// unspecified row type
			/// </summary>
			None = 0,
			/// <summary>
			/// point type
			/// </summary>
			Point = 1,
			/// <summary>
			/// polyline type
			/// </summary>
			PolyLine = 3,
			/// <summary>
			/// polygon type
			/// </summary>
			Polygon = 5,
			/// <summary>
			/// multipoint type
			/// </summary>
			PolyPoint = 8,
			/// <summary>
			/// 3d point type
			/// </summary>
			PointZ = 11,
			/// <summary>
			/// 3d polyline type
			/// </summary>
			PolyLineZ = 13,
			/// <summary>
			/// 3d polygon type
			/// </summary>
			PolygonZ = 15,
			/// <summary>
			/// 3d multipoint type
			/// </summary>
			PolyPointZ = 18,
			/// <summary>
			/// point with measurement type
			/// </summary>
			PointM = 21,
			/// <summary>
			/// polyline with measurement type
			/// </summary>
			PolyLineM = 23,
			/// <summary>
			/// polygon with measurement type
			/// </summary>
			PolygonM = 25,
			/// <summary>
			/// multipoint with measurement type
			/// </summary>
			PolyPointM = 28,
			/// <summary>
			/// patch type (part of gridded geometry data type)
			/// </summary>
			PolyPatch = 31
		};
	}

	/// <summary>
	/// Provides a static class for looking up format attributes for shape files.
	/// </summary>
	static class ShapeFileUtil
	{
		static Dictionary<char, XBaseDataType> dbfBaseDataTypes;

		static ShapeFileUtil()
		{
			dbfBaseDataTypes = new Dictionary<char, XBaseDataType>();
			dbfBaseDataTypes['C'] = XBaseDataType.Character;
			dbfBaseDataTypes['N'] = XBaseDataType.Number;
			dbfBaseDataTypes['L'] = XBaseDataType.Logical;
			dbfBaseDataTypes['D'] = XBaseDataType.Date;
			dbfBaseDataTypes['M'] = XBaseDataType.Memo;
			dbfBaseDataTypes['F'] = XBaseDataType.FloatingPoint;
			dbfBaseDataTypes['B'] = XBaseDataType.Binary;
			dbfBaseDataTypes['G'] = XBaseDataType.General;
			dbfBaseDataTypes['P'] = XBaseDataType.Picture;
			dbfBaseDataTypes['Y'] = XBaseDataType.Currency;
			dbfBaseDataTypes['T'] = XBaseDataType.DateTime;
			dbfBaseDataTypes['I'] = XBaseDataType.Integer;
			dbfBaseDataTypes['V'] = XBaseDataType.VariField;
			dbfBaseDataTypes['X'] = XBaseDataType.Variant;
			dbfBaseDataTypes['@'] = XBaseDataType.Timestamp;
			dbfBaseDataTypes['O'] = XBaseDataType.Double;
			dbfBaseDataTypes['+'] = XBaseDataType.AutoIncrement;
		}

		/// <summary>
		/// Provide a cheesy little multi-type tuple for describing dbf fields
		/// </summary>
		public class XBaseField
		{
			/// <summary>
			/// field name
			/// </summary>
			public string Name;
			/// <summary>
			/// field type
			/// </summary>
			public XBaseDataType Type;
			/// <summary>
			/// length of the field - amount in bytes of the field
			/// </summary>
			public byte Length;
		}

		/// <summary>
		/// Stores the metadata associated with a Shapefile's header.
		/// </summary>
		public class Header
		{
			/// <summary>
			/// Gets or sets the shapefile's ShapeType.
			/// </summary>
            public ShapefileRow.RowType ShapeType
            {
               get;
               set;
            }

			/// <summary>
			/// Gets or sets the shapefile's bounding rectangle.
			/// </summary>
			public Rect Bounds 
            { 
               get;
               set; 
            }

			/// <summary>
			/// Gets or sets the Cartesian origin of the shapefile.
			/// </summary>
			public Point XYMin
            {
               get;
               set;
            }

			/// <summary>
			/// Gets or sets the Cartesian (X-Y) maximum of the shapefile.
			/// </summary>
			public Point XYMax
            {
               get;
               set;
            }

			/// <summary>
			/// Contains the list of column/field descriptions, which are the attribute metadata packaged with the shapefile.
			/// </summary>
			public List<XBaseField> dbfBaseFields = new List<XBaseField>();
		}

		/// <summary>
		/// Enumerates all of the data types that can be stored in a DBF table.
		/// </summary>
		public enum XBaseDataType
		{
			/// <summary>
			/// Character
			/// </summary>
			Character,
			/// <summary>
			/// Number
			/// </summary>
			Number,
			/// <summary>
			/// Logical
			/// </summary>
			Logical,
			/// <summary>
			/// Date
			/// </summary>
			Date,
			/// <summary>
			/// Memo
			/// </summary>
			Memo,
			/// <summary>
			/// Floating Point
			/// </summary>
			FloatingPoint,
			/// <summary>
			/// Binary
			/// </summary>
			Binary,
			/// <summary>
			/// General
			/// </summary>
			General,
			/// <summary>
			/// Picture
			/// </summary>
			Picture,
			/// <summary>
			/// Currency
			/// </summary>
			Currency,
			/// <summary>
			/// Date Time
			/// </summary>
			DateTime,
			/// <summary>
			/// Integer
			/// </summary>
			Integer,
			/// <summary>
			/// Var Field
			/// </summary>
			VariField,
			/// <summary>
			/// Variant
			/// </summary>
			Variant,
			/// <summary>
			/// Timestamp
			/// </summary>
			Timestamp,
			/// <summary>
			/// Double
			/// </summary>
			Double,
			/// <summary>
			/// Auto Increment
			/// </summary>
			AutoIncrement
		};



		/// <summary>
		/// Reads the header data from the Shapefile and dBase file streams.
		/// </summary>
		/// <param name="shpReader">Contains the streamed Shapefile data</param>
		/// <param name="dbfReader">Contains the streamed database file attributes</param>
		/// <returns>Returns a Header class instance containing the retrieved header data</returns>
		public static Header ReadHeader(BinaryReader shpReader, BinaryReader dbfReader)
		{
			Header shpHeader = new Header();

			if (swap(shpReader.ReadInt32()) != 9994)
				throw new Exception(SR.GetString("Exception_CorruptShapefileIncorrectFileCode"));
			shpReader.ReadInt32();
			shpReader.ReadInt32();
			shpReader.ReadInt32();
			shpReader.ReadInt32();
			shpReader.ReadInt32();
			swap(shpReader.ReadInt32());
			shpReader.ReadInt32();
			shpHeader.ShapeType = (ShapefileRow.RowType)shpReader.ReadInt32();

			Point absMin = new Point(), absMax = new Point();

			absMin.X = shpReader.ReadDouble();
			absMin.Y = shpReader.ReadDouble();
			absMax.X = shpReader.ReadDouble();
			absMax.Y = shpReader.ReadDouble();
			shpReader.ReadDouble();
			shpReader.ReadDouble();
			shpReader.ReadDouble();
			shpReader.ReadDouble();

			shpHeader.Bounds = new Rect(
				absMin.X,
				absMin.Y,
				absMax.X - absMin.X,
				absMax.Y - absMin.Y);

			if (dbfReader != null)
			{
				if (dbfReader.ReadByte() != 3)
					throw new Exception(SR.GetString("Exception_CorruptDbfFileWrongVersion"));
				dbfReader.ReadByte();
				dbfReader.ReadByte();
				dbfReader.ReadByte();
				dbfReader.ReadUInt32();
				dbfReader.ReadUInt16();
				ushort recordLength = dbfReader.ReadUInt16();
				dbfReader.ReadBytes(2);
				dbfReader.ReadBytes(1);
				dbfReader.ReadBytes(1);
				dbfReader.ReadBytes(4);
				dbfReader.ReadBytes(8);
				dbfReader.ReadBytes(1);
				dbfReader.ReadBytes(1);
				dbfReader.ReadBytes(2);

				for (int i = 0; i < recordLength - 1; )
				{
					// holder for the new field
					XBaseField aField = new XBaseField();
					// decode the name
					aField.Name = System.Text.Encoding.UTF8.GetString(dbfReader.ReadBytes(11), 0, 10).Replace("\0", "");
					// decode the datatype
					aField.Type = dbfBaseDataTypes[System.Text.Encoding.UTF8.GetString(dbfReader.ReadBytes(1), 0, 1)[0]];
					// [reserved] bytes
					dbfReader.ReadBytes(4);
					// length of the field
					aField.Length = dbfReader.ReadByte();
					// more reserved bytes
					dbfReader.ReadBytes(15);

                    shpHeader.dbfBaseFields.Add(aField);
					// increment length
					i += aField.Length;
				}
				if (dbfReader.ReadByte() != 13)
					throw new Exception(SR.GetString("Exception_CorruptDbfFileMissingFieldDescriptor"));
			}
			return shpHeader;
		}
		/// <summary>
		/// Reads the next row of data from the Shapefile and dBase file streams.
		/// </summary>
		/// <param name="shpReader">Contains the streamed Shapefile data</param>
		/// <param name="dbfReader">Contains the streamed database file attributes</param>
		/// <returns>Returns a ShapefileRow class instance containing the retrieved row logical data, with Attributes populated</returns>
		public static ShapefileRow ReadShape(Header shapeHeader, BinaryReader shpReader, BinaryReader dbfReader)
		{
			shpReader.ReadInt32();
			shpReader.ReadInt32();
			ShapefileRow.RowType shapeType = (ShapefileRow.RowType)shpReader.ReadInt32();
			ShapefileRow row = null;

			switch (shapeType)
			{
				case ShapefileRow.RowType.Point:
					row = ReadSymbol(shpReader);
					break;

				case ShapefileRow.RowType.PolyLine:
					row = ReadPath(shpReader);
					break;

				case ShapefileRow.RowType.Polygon:
					row = ReadSurface(shpReader);
					break;

				case ShapefileRow.RowType.PolyLineZ:
					row = ReadPathZ(shpReader);
					break;

				case ShapefileRow.RowType.PolygonZ:
					row = ReadSurfaceZ(shpReader);
					break;
			}

			if (row == null)
				throw new Exception(string.Format(SR.GetString("Exception_CorruptShapefileFailToRead"), shapeType.ToString()));

			if (dbfReader != null)
			{
				dbfReader.ReadBytes(1);

				foreach (XBaseField base_field in shapeHeader.dbfBaseFields)
				{
					byte[] b = dbfReader.ReadBytes(base_field.Length);
					string str_value = System.Text.Encoding.UTF8.GetString(b, 0, base_field.Length);
					switch (base_field.Type)
					{
						case XBaseDataType.Number:
							double d;
							if (double.TryParse(str_value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out d))
							{
								// note that you need to explicitly box a struct for the KeyValuePair
								row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, d));
							}
							break;

						case XBaseDataType.FloatingPoint:
							float f;
							if (float.TryParse(str_value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out f))
							{
								// note that you need to explicitly box a struct for the KeyValuePair
								row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, f));
							}
							break;
						case XBaseDataType.Character:
							row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, str_value.Trim()));
							break;

						case XBaseDataType.Date:
							DateTime dt;
							if (DateTime.TryParseExact(str_value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
								|| DateTime.TryParse(str_value, out dt))
							{
								// note that you need to explicitly box a struct for the KeyValuePair
								row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, dt));
							}

							break;
						case XBaseDataType.Logical:
							string l = str_value.Trim().ToUpperInvariant();
							if (l == "T" || l == "Y" || l == "F" || l == "N")
							{
								row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, l == "T" || l == "Y"));
							}
							break;

						case XBaseDataType.Integer:
							row.Attributes.Add(new KeyValuePair<string, object>(base_field.Name, BitConverter.ToInt32(b, 0)));
							break;
						default:
							throw new Exception(SR.GetString("Exception_UnrecognizedFieldType"));
					}
				}
			}
			return row;
		}

		static int swap(int i)
		{
			int z = (int)(((i & 255) << 24) | ((i & 65280) << 8) | ((i & 16711680) >> 8) | (((uint)i) & 4278190080) >> 24);
			return z;
		}

		#region Symbol Reading Operations
		private static ShapefileRow ReadSymbol(BinaryReader shpReader)
		{
			Point Origin = new Point()
			{
				X = shpReader.ReadDouble(),
				Y = shpReader.ReadDouble()
			};
			return new ShapefileRow()
			{
				Type = ShapefileRow.RowType.Point,
				Origin = Origin
			};
		}
		#endregion

		#region Path Reading Operations
		private static ShapefileRow ReadPathZ(BinaryReader shpReader)
		{
			int n_parts, n_points;
			ShapefileRow row = ReadPath(shpReader, out n_parts, out n_points);

			shpReader.ReadDouble();
			shpReader.ReadDouble();
			for (int pt = 0; pt < n_points; pt++)
			{
				shpReader.ReadDouble();
			}

			// skipping measurement values
			shpReader.ReadDouble();
			shpReader.ReadDouble();
			for (int pt = 0; pt < n_points; pt++)
			{
				shpReader.ReadDouble();
			}

			return row;
		}

		private static ShapefileRow ReadPath(BinaryReader shpReader, out int numParts, out int numPoints)
		{
			Point point = new Point();

			Point rectMin = new Point()
			{
				X = shpReader.ReadDouble(),
				Y = shpReader.ReadDouble()
			};
			Point rectMax = new Point()
			{
				X = shpReader.ReadDouble(),
				Y = shpReader.ReadDouble()
			};

			Rect bounds = new Rect(
				rectMin.X,
				rectMin.Y,
				rectMax.X - rectMin.X,
				rectMax.Y - rectMin.Y);

			numParts = shpReader.ReadInt32();
			numPoints = shpReader.ReadInt32();
			CheckPartCounts(shpReader, numParts, numPoints, ShapefileRow.RowType.PolyLine);

			int[] Part = new int[numParts];
			for (int idx = 0; idx < numParts; idx++)
			{
				Part[idx] = shpReader.ReadInt32();
				if (Part[idx] < (idx > 0 ? Part[idx - 1] : 0) || Part[idx] > numPoints)
					throw CorruptShape(ShapefileRow.RowType.PolyLine);
			}

			MapPolylineCollection newRow = new MapPolylineCollection();
			for (int i = 0; i < numParts; i++)
			{
				int lastPoint = (i < numParts - 1 ? Part[i + 1] : numPoints) - Part[i];

				MapPolyline newPolyline = new MapPolyline();

				newPolyline.Capacity = lastPoint - 1;

				for (int j = 0; j < lastPoint; j++)
				{
					point.X = shpReader.ReadDouble();
					point.Y = shpReader.ReadDouble();

					newPolyline.Add(point);
				}

				if (newPolyline.Count > 0)
					newRow.Add(newPolyline);
			}

			return new ShapefileRow()
			{
				Type = ShapefileRow.RowType.PolyLine,
				PointCollections = newRow,
				Bounds = bounds
			};
		}

		private static ShapefileRow ReadPath(BinaryReader shpReader)
		{
			int n_parts, n_points;
			return ReadPath(shpReader, out n_parts, out n_points);
		}

		private static Exception CorruptShape(ShapefileRow.RowType type)
		{
			return new Exception(string.Format(SR.GetString("Exception_CorruptShapefileFailToRead"), type.ToString()));
		}

		private static void CheckPartCounts(BinaryReader shpReader, int numParts, int numPoints, ShapefileRow.RowType type)
		{
			if (numParts < 0 || numPoints < 0)
				throw CorruptShape(type);
			if (shpReader.BaseStream.CanSeek)
			{
				long remaining = shpReader.BaseStream.Length - shpReader.BaseStream.Position;
				if ((long)numParts * 4 + (long)numPoints * 16 > remaining)
					throw CorruptShape(type);
			}
		}
		#endregion

		#region Surface Reading Operations
		private static ShapefileRow ReadSurfaceZ(BinaryReader shpReader)
		{
			int n_parts, n_points;
			ShapefileRow aRow = ReadSurface(shpReader, out n_parts, out n_points);

			shpReader.ReadDouble();
			shpReader.ReadDouble();
			for (int pt = 0; pt < n_points; pt++)
			{
				shpReader.ReadDouble();
			}

			// skipping measurement values
			shpReader.ReadDouble();
			shpReader.ReadDouble();
			for (int pt = 0; pt < n_points; pt++)
			{
				shpReader.ReadDouble();
			}

			return aRow;
		}

		private static ShapefileRow ReadSurface(BinaryReader shpReader)
		{
			int n_parts, n_points;
			return ReadSurface(shpReader, out n_parts, out n_points);
		}

		private static ShapefileRow ReadSurface(BinaryReader shpReader, out int numParts, out int numPoints)
		{
			Point min = new Point()
			{
				X = shpReader.ReadDouble(),
				Y = shpReader.ReadDouble()
			};
			Point max = new Point()
			{
				X = shpReader.ReadDouble(),
				Y = shpReader.ReadDouble()
			};
			Rect bounds = new Rect(
				min.X,
				min.Y,
				max.X - min.X,
				max.Y - min.Y);

			Point point = new Point();
			numParts = shpReader.ReadInt32();
			numPoints = shpReader.ReadInt32();
			CheckPartCounts(shpReader, numParts, numPoints, ShapefileRow.RowType.Polygon);

			int[] Part = new int[numParts];
			for (int idx = 0; idx < numParts; idx++)
			{
				Part[idx] = shpReader.ReadInt32();
				if (Part[idx] < (idx > 0 ? Part[idx - 1] : 0) || Part[idx] > numPoints)
					throw CorruptShape(ShapefileRow.RowType.Polygon);
			}

			MapPolylineCollection newRow = new MapPolylineCollection();
			for (int i = 0; i < numParts; i++)
			{
				// grab the count of points for the poly by taking the starting index
				// of the next part and subtracting it's index. If this is the last element
				// take the number of points instead.
				int lastPoint = (i < numParts - 1 ? Part[i + 1] : numPoints) - Part[i];

				MapPolyline newPolyline = new MapPolyline();
				newPolyline.Capacity = lastPoint;

				point.X = shpReader.ReadDouble();
				point.Y = shpReader.ReadDouble();
				for (int j = 1; j < lastPoint; j++)
				{
					point.X = shpReader.ReadDouble();
					point.Y = shpReader.ReadDouble();

					newPolyline.Add(point);
				}

				if (newPolyline.Count > 1)
					newRow.Add(newPolyline);
			}

			return new ShapefileRow()
			{
				Type = ShapefileRow.RowType.Polygon,
				PointCollections = newRow,
				Bounds = bounds
			};
		}
		#endregion
	}

}
