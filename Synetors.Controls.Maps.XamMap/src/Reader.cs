using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Synetors.Controls.Maps
{
	///<summary>
	/// Represents a reader of map data, to the map layer
	///</summary>
	public abstract class Reader : DependencyObject
	{
		/// <summary>
		/// The target layer to be populated by the reader
		/// </summary>
		public virtual MapLayer Layer { get; protected set; }
		
		public virtual CoordinateSystem CoordinateSystem { get; set; }


		/// <summary>Identifies the <see cref="DataMapping"/> dependency property.</summary>
		/// <see cref="DataMapping"/>
		public static readonly DependencyProperty DataMappingProperty = DependencyProperty.Register(
			"DataMapping", typeof(DataMapping), typeof(Reader), new PropertyMetadata(null, null)
		);

		///<summary>
		/// Gets and sets the data mapping for the reader
		///</summary>
		public DataMapping DataMapping { get { return (DataMapping)GetValue(DataMappingProperty); } set { SetValue(DataMappingProperty, value); } }


		public Reader()
		{
			// Each reader gets its own DataMapping, because the dependency property default is
			// null.
			DataMapping = new DataMapping();
		}

		/// <summary>
		/// A null source system means pt is already longitude/latitude and goes straight to the map
		/// projection.
		/// </summary>
		protected virtual Point ProjectToMap( Point pt, Projection dst, CoordinateSystem src )
		{
			if (null != src)
			{
				pt = src.Unproject(pt);
			}
			return dst.ProjectToMap(pt);
		}
		/// <summary>
		/// The rectangle's corners are projected one by one and the bounds are taken over those
		/// four points only.
		/// </summary>
		protected virtual Rect ProjectToMap( Rect rc, Projection dst, CoordinateSystem src )
		{
			return PointCollectionUtil.GetBounds(new List<Point>
			{
				ProjectToMap(new Point(rc.X, rc.Y), dst, src),
				ProjectToMap(new Point(rc.X, rc.Bottom), dst, src),
				ProjectToMap(new Point(rc.Right, rc.Bottom), dst, src),
				ProjectToMap(new Point(rc.Right, rc.Y), dst, src)
			});
		}
		
		/// <summary>
		/// Does nothing here; derived readers override it to fill the layer.
		/// </summary>
		public virtual void ImportAsync(MapLayer layer)
		{
		}
	}


	///<summary>
	/// Represents a reader which can read data from a shape file, into an Observable Collection of the resulting shapes
	///</summary>
	public class ShapefileEnumerable : ObservableCollection<object>
	{
		private System.Net.WebClient shpClient;
		private System.IO.BinaryReader shpReader;
		private System.Net.WebClient dbfClient;
		private System.IO.BinaryReader dbfReader;

		string source;
		///<summary>
		/// Gets and sets the source of the shape file.
		///</summary>
		public string Source
		{
			// Source carries no extension; ".shp" and ".dbf" are appended to form the two download
			// addresses.
			get
			{
				return source;
			}
			set
			{
				source = value;

				// Changing the source discards earlier shapes and any half-finished readers before
				// both downloads start again.
				Clear();
				shpReader = null;
				dbfReader = null;

				if (null != shpClient)
				{
					// Detaching the handler keeps a late completion from the previous source from
					// filling this collection.
					shpClient.OpenReadCompleted -= OpenReadCompleted;
				}
				shpClient = new System.Net.WebClient();
				shpClient.OpenReadCompleted += OpenReadCompleted;
				shpClient.OpenReadAsync(new System.Uri(this.Source + ".shp", System.UriKind.RelativeOrAbsolute));

				if (null != dbfClient)
				{
					dbfClient.OpenReadCompleted -= OpenReadCompleted;
				}
				dbfClient = new System.Net.WebClient();
				dbfClient.OpenReadCompleted += OpenReadCompleted;
				dbfClient.OpenReadAsync(new System.Uri(this.Source + ".dbf", System.UriKind.RelativeOrAbsolute));
			}
		}

		// read the open completed, when both streams are completed, start reading from the shape file
		private void OpenReadCompleted(object sender, System.Net.OpenReadCompletedEventArgs e)
		{
			var client = sender as System.Net.WebClient;

			// On an error, any reader already opened is closed. The failed stream never gets a
			// reader, so nothing is parsed and the collection stays empty for this source.
			if (null != e.Error)
			{
				// handle error
				if (null != shpReader)
				{
					shpReader.Close();
					shpReader = null;
					shpClient = null;
				}
				if (null != dbfReader)
				{
					dbfReader.Close();
					dbfReader = null;
					dbfClient = null;
				}
				return;
			}

			// The clients are compared by identity to tell which of the two files has arrived.
			if (client == shpClient)
			{
				shpReader = new System.IO.BinaryReader(e.Result);
			}
			if (client == dbfClient)
			{
				dbfReader = new System.IO.BinaryReader(e.Result);
			}

			// Parsing waits until both files are open, because each shape is read together with
			// its attribute record.
			if (null != shpReader && null != dbfReader)
			{
				var header = ShapeFileUtil.ReadHeader(shpReader, dbfReader);
				// Shapes are read until the .shp stream is exhausted; the .dbf reader advances in
				// step inside ReadShape.
				while (shpReader.BaseStream.Position < shpReader.BaseStream.Length)
				{
					var shape = ShapeFileUtil.ReadShape(header, shpReader, dbfReader);

					Add(shape);
				}

				// The readers are nulled after closing, so another completion cannot start a
				// second pass over closed streams.
				shpReader.Close();
				shpReader = null;
				shpClient = null;

				dbfReader.Close();
				dbfReader = null;
				dbfClient = null;
			}
		}
	}
}
