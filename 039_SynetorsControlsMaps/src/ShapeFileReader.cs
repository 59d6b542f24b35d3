/*
 * Loads a shapefile pair, the .shp geometry and the .dbf attributes, into a MapLayer. When Uri
 * starts with "/", each file is opened from disk or from application resources; any file not found
 * that way is downloaded with WebClient. ImportAsync opens what it can at once and starts
 * downloads for the rest. Each completion handler sets its own flag and calls Import only when
 * both flags are true, so either file may arrive first. Import projects every shape into the map,
 * copies attributes onto elements, and raises Start, Progress and End on the layer before closing
 * the readers and clearing the flags.
 */
using System;
using System.Windows;
using System.Windows.Resources;
using System.Net;
using System.IO;
using System.Collections.Generic;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// Creates a layer from a Shapefile referenced by a Uri.
	/// </summary>
	public class ShapeFileReader : Reader
	{
		#region Fields

		/// <summary>
		/// The download clients are kept so that a later ImportAsync can detach their completion
		/// handlers before starting a new load.
		/// </summary>
		private WebClient shpClient = null;
		private BinaryReader shpReader = null;
		private WebClient dbfClient = null;
		private BinaryReader dbfReader = null;
		/// <summary>
		/// There is one completion flag per file, and Import starts only when both are true;
		/// ImportAsync and the end of Import both clear them.
		/// </summary>
		private bool isDBFReadCompleted = false;
		private bool isSHPReadCompleted = false;

		#region Dependency Properties

		/// <summary>
		/// Identifies the <see cref="ShapeFileReader.Uri"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty UriProperty = DependencyProperty.Register("Uri", typeof(string), typeof(ShapeFileReader), new PropertyMetadata((PropertyChangedCallback)null));

		#endregion

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the Uri associated with this <see cref="ShapeFileReader"/>.
		/// </summary>
		public string Uri
		{
			get { return (string)this.GetValue(UriProperty); }
			set { this.SetValue(UriProperty, value); }
		}

		#endregion

		#region ReaderOverrideMethods

		/// <summary>
		/// Performs the import operation for a MapLayer.
		/// </summary>
		/// <param name="layer">Map layer instance.</param>
		public override void ImportAsync(MapLayer layer)
		{
			// Clearing readers and flags from any earlier import keeps stale state from triggering
			// Import for this layer.
			this.Layer = layer;
			this.shpReader = null;
			this.dbfReader = null;
			this.isSHPReadCompleted = false;
			this.isDBFReadCompleted = false;

			// A null layer is ignored, and no event is raised.
			if (this.Layer == null)
			{
				return;
			}
			if (this.Layer.Map == null)
			{
				// Import needs the map's projection, so a missing map is reported as an Error
				// event here and no reading starts.
				layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Error, new NullReferenceException("Layer's Map property should not be null.")));
				return;
			}

			// Detaching the handlers of clients from an earlier call keeps their late completions
			// from calling Import during this load.
			if (shpClient != null)
			{
				shpClient.OpenReadCompleted -= OpenReadShpCompleted;
			}
			if (dbfClient != null)
			{
				dbfClient.OpenReadCompleted -= OpenReadDbfCompleted;
			}

			if (this.Uri != null && this.Uri.StartsWith("/"))
			{
				// For "/maps/world" the slash is dropped to give "maps/world", and
				// "maps/world.shp" and "maps/world.dbf" are looked for first as files relative to
				// the current directory, then as application resources.
				string baseUri = this.Uri.Substring(1, this.Uri.Length - 1);
				string localPath = Path.GetFullPath(baseUri);
				string localShpUri = localPath + ".shp";
				string localDbfUri = localPath + ".dbf";

				if(File.Exists(localShpUri))
                {
					this.shpReader = new BinaryReader(File.Open(localShpUri, FileMode.Open, FileAccess.Read));
				}
				else
				{
					Uri shpUri = new Uri(baseUri + ".shp", UriKind.Relative);
					StreamResourceInfo ri = Application.GetResourceStream(shpUri);
					if (ri != null && ri.Stream != null)
					{
						this.shpReader = new BinaryReader(ri.Stream);
					}
				}

				if (File.Exists(localDbfUri))
				{
					this.dbfReader = new BinaryReader(File.Open(localDbfUri, FileMode.Open, FileAccess.Read));
				}
				else
				{
					Uri dbfUri = new Uri(baseUri + ".dbf", UriKind.Relative);
					StreamResourceInfo ri = Application.GetResourceStream(dbfUri);

					if (ri != null && ri.Stream != null)
					{
						this.dbfReader = new BinaryReader(ri.Stream);
					}
				}
			}

			// A file that was not found locally is downloaded from Uri plus its extension, while a
			// file already open marks its flag complete at once.
			if (this.dbfReader == null)
			{
				this.dbfClient = new WebClient();
				dbfClient.OpenReadCompleted += OpenReadDbfCompleted;
				this.dbfClient.OpenReadAsync(new System.Uri(this.Uri + ".dbf", UriKind.RelativeOrAbsolute));
			}
			else
			{
				this.isDBFReadCompleted = true;
			}

			// The .shp is handled last, so when both files are local Import runs synchronously
			// here with both flags already set.
			if (this.shpReader == null)
			{
				this.shpClient = new WebClient();

				shpClient.OpenReadCompleted += OpenReadShpCompleted;
				this.shpClient.OpenReadAsync(new System.Uri(this.Uri + ".shp", UriKind.RelativeOrAbsolute));
			}
			else
			{
				this.isSHPReadCompleted = true;
				if (this.isDBFReadCompleted)
				{
					this.Import();
				}
			}
		}

		private void OpenReadShpCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			// A failed .shp download stops the import: any open readers are closed and the layer
			// receives an Error event.
			if (e.Error != null)
			{
				if (this.shpReader != null)
				{
					this.shpReader.Close();
					this.shpReader = null;
					this.shpClient = null;
				}
				if (this.dbfReader != null)
				{
					this.dbfReader.Close();
					this.dbfReader = null;
					this.dbfClient = null;
				}
				this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Error, e.Error));
				return;
			}

			this.shpReader = new BinaryReader(e.Result);
			this.isSHPReadCompleted = true;
			if (this.isDBFReadCompleted)
			{
				this.Import();
			}
		}

		private void OpenReadDbfCompleted(object sender, OpenReadCompletedEventArgs e)
		{
			// A .dbf download error only leaves dbfReader null, and the flag is still set, so
			// Import proceeds with no attribute reader.
			if (e.Error == null)
			{
				this.dbfReader = new BinaryReader(e.Result);
			}

			this.isDBFReadCompleted = true;
			if (this.isSHPReadCompleted)
			{
				this.Import();
			}
		}

		/// <summary>
		/// closes the readers and uses the header information plus data rows in shapereader.dbfBaseFields to create mapelements
		/// </summary>
		private void Import()
		{
			// The using block disposes the .shp reader when the block ends, even if reading
			// throws.
			using (this.shpReader)
			{
				BinaryReader shpFileBinaryReader;
				shpFileBinaryReader = this.shpReader;
				// The read loop uses Position and Length, which non-seekable streams such as
				// downloads do not support, so such a stream is copied into a MemoryStream in
				// 512-byte chunks until Read returns 0.
				if (!this.shpReader.BaseStream.CanSeek)
				{
					// if we cannot seek, copy to memory stream instead.
					MemoryStream memStream = new MemoryStream();
					byte[] buffer = new byte[512]; // arbitrary size
					int count = 1;
					while (count > 0)
					{
						count = this.shpReader.Read(buffer, 0, buffer.Length);
						memStream.Write(buffer, 0, count);
					}
					memStream.Seek(0, SeekOrigin.Begin);
					shpFileBinaryReader = new BinaryReader(memStream);
				}

				this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Start));

				CoordinateSystem targetCoordinateSystem = this.CoordinateSystem;
				Projection mapProjection = this.Layer.Map.MapProjection;

				MapElementCollection elements = new MapElementCollection();

				ShapeFileUtil.Header header = ShapeFileUtil.ReadHeader(shpFileBinaryReader, this.dbfReader);

				// The header's bounds, projected into map coordinates, become the layer's
				// WorldRect before any shape is read.
				this.Layer.WorldRect = ProjectToMap(header.Bounds, mapProjection, targetCoordinateSystem);
				// iterate through file and read each shape into a MapElement
				double percentComplete = 0;
				long currentPosition = shpFileBinaryReader.BaseStream.Position;
				long totalLength = shpFileBinaryReader.BaseStream.Length;
				// Each ReadShape call consumes one record and advances the stream, so the loop
				// ends once the position reaches the length.
				while (currentPosition < totalLength)
				{
					ShapefileRow s = ShapeFileUtil.ReadShape(header, shpFileBinaryReader, dbfReader);
					currentPosition = shpFileBinaryReader.BaseStream.Position;
					MapElement element = null;
					// Only Point, PolyLine and Polygon rows produce elements; every other type,
					// including the Z and M variants, is read and skipped.
					switch (s.Type)
					{
						case ShapefileRow.RowType.Point:
							element = new SymbolElement() { SymbolOrigin = this.ProjectToMap(s.Origin, mapProjection, targetCoordinateSystem) };
							break;
						case ShapefileRow.RowType.PolyLine:
							// Points are projected in place inside the row's polylines, and those
							// same collections are then handed to the element.
							foreach (MapPolyline p in s.PointCollections)
							{
								for (int i = 0; i < p.Count; i++)
								{
									p[i] = ProjectToMap(p[i], mapProjection, targetCoordinateSystem);
								}
							}
							s.Bounds = ProjectToMap(s.Bounds, mapProjection, targetCoordinateSystem);
							element = new PathElement() { Polylines = s.PointCollections, WorldRect = s.Bounds };
							break;
						case ShapefileRow.RowType.Polygon:
							foreach (MapPolyline p in s.PointCollections)
							{
								for (int i = 0; i < p.Count; i++)
								{
									p[i] = this.ProjectToMap(p[i], mapProjection, targetCoordinateSystem);
								}
							}
							s.Bounds = this.ProjectToMap(s.Bounds, mapProjection, targetCoordinateSystem);
							element = new SurfaceElement() { Polylines = s.PointCollections, WorldRect = s.Bounds };
							break;
					}
					if (element != null)
					{
						// add the metadata to the properties
						foreach(KeyValuePair<string, object> rowAndValue in s.Attributes)
						{
							// With no DataMapping, every attribute is copied under its own column
							// name; otherwise only mapped columns are copied, each one to every
							// internal name mapped to it.
							if (this.DataMapping == null || this.DataMapping.Count == 0)
							{
								element.SetProperty(rowAndValue.Key, rowAndValue.Value);
							}
							else
							{
								var internalNames = this.DataMapping.GetInternalNames(rowAndValue.Key);
								if (internalNames != null)
								{
									foreach (string splitName in internalNames)
									{
										element.SetProperty(splitName, rowAndValue.Value);
									}
								}
							}
						}

						elements.Add(element);

						currentPosition = shpFileBinaryReader.BaseStream.Position;
						totalLength = shpFileBinaryReader.BaseStream.Length;
						// Progress fires only when the whole percentage changes: position 2500 of
						// 10000 gives 25, which is reported, while a later 2550 also gives 25 and
						// is not.
						if (Math.Floor(100d * currentPosition / totalLength) != percentComplete)
						{
							percentComplete = Math.Floor(100d * currentPosition / totalLength);
							this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.Progress, percentComplete));
						}
					}
				}
				// The collection is assigned in one step, after all rows are read.
				this.Layer.Elements = elements;

				// Only the MemoryStream copy is closed here, because the original reader is
				// disposed by the using block.
				if(!this.shpReader.BaseStream.CanSeek)
	            {
					shpFileBinaryReader.Close();
	            }
			}
			this.shpClient = null;
			if (this.dbfReader != null)
			{
				this.dbfReader.Close();
				this.dbfReader = null;
				this.dbfClient = null;
			}
			// The flags are cleared before End so that the next ImportAsync starts from a clean
			// state.
			this.isSHPReadCompleted = false;
			this.isDBFReadCompleted = false;
			this.Layer.OnImported(new MapLayerImportEventArgs(MapLayerImportAction.End));
		}
		#endregion
	}
}
