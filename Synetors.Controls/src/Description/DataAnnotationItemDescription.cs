/*
 * Holds the values for one annotation item. These are a data index, start, end and center labels
 * for X and Y, and the shape's start, end and center coordinates. The shape's brush, outline and
 * thickness complete the set. Each setter stores into its backing field and then calls MarkDirty
 * with the property name, which matches the key in DataAnnotationItemDescriptionMetadata.
 */
using System;
using Synetors.Controls.Charts;
using System.Windows;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	[DontObfuscate()]
	[DontHide()]
	public class DataAnnotationItemDescription : Description
	{
		/// <summary>
		/// An int here, matching Number:int in the item metadata, whereas
		/// DataAnnotationInfoDescription keeps its DataIndex as a double.
		/// </summary>
		private int _dataIndex;
		private string _startLabelX;
		private string _startLabelY;
		private string _endLabelX;
		private string _endLabelY;
		/// <summary>
		/// The center labels are declared Y before X, and so are their metadata entries; lookups go
		/// by name, so the order has no effect.
		/// </summary>
		private string _centerLabelY;
		private string _centerLabelX;
		/// <summary>
		/// Coordinates are plain doubles; nothing checks that start, center and end are ordered or
		/// consistent.
		/// </summary>
		private double _shapeStartX;
		private double _shapeStartY;
		private double _shapeEndX;
		private double _shapeEndY;
		private double _shapeCenterX;
		private double _shapeCenterY;
		/// <summary>
		/// Brush and outline are strings here but typed Brush in the metadata.
		/// </summary>
		private string _shapeBrush;
		private string _shapeOutline;
		private double _shapeThickness;
		/// <summary>
		/// Matches the key that DataAnnotationItemDescriptionMetadata.Register uses for both the
		/// constructor and the metadata.
		/// </summary>
		public virtual string Type
		{
			get
			{
				return "DataAnnotationItem";
			}
		}

		[ClientName("dataIndex")]
		public int DataIndex
		{
			get
			{
				return this._dataIndex;
			}
			set
			{
				this._dataIndex = value;
				// Called on every set, so assigning an unchanged value still marks DataIndex
				// dirty.
				this.MarkDirty("DataIndex");
			}
		}

		[ClientName("startLabelX")]
		public string StartLabelX
		{
			get
			{
				return this._startLabelX;
			}
			set
			{
				this._startLabelX = value;
				this.MarkDirty("StartLabelX");
			}
		}

		[ClientName("startLabelY")]
		public string StartLabelY
		{
			get
			{
				return this._startLabelY;
			}
			set
			{
				this._startLabelY = value;
				this.MarkDirty("StartLabelY");
			}
		}

		[ClientName("endLabelX")]
		public string EndLabelX
		{
			get
			{
				return this._endLabelX;
			}
			set
			{
				this._endLabelX = value;
				this.MarkDirty("EndLabelX");
			}
		}

		[ClientName("endLabelY")]
		public string EndLabelY
		{
			get
			{
				return this._endLabelY;
			}
			set
			{
				this._endLabelY = value;
				this.MarkDirty("EndLabelY");
			}
		}

		[ClientName("centerLabelY")]
		public string CenterLabelY
		{
			get
			{
				return this._centerLabelY;
			}
			set
			{
				this._centerLabelY = value;
				this.MarkDirty("CenterLabelY");
			}
		}

		[ClientName("centerLabelX")]
		public string CenterLabelX
		{
			get
			{
				return this._centerLabelX;
			}
			set
			{
				this._centerLabelX = value;
				this.MarkDirty("CenterLabelX");
			}
		}

		[ClientName("shapeStartX")]
		public double ShapeStartX
		{
			get
			{
				return this._shapeStartX;
			}
			set
			{
				this._shapeStartX = value;
				this.MarkDirty("ShapeStartX");
			}
		}

		[ClientName("shapeStartY")]
		public double ShapeStartY
		{
			get
			{
				return this._shapeStartY;
			}
			set
			{
				this._shapeStartY = value;
				this.MarkDirty("ShapeStartY");
			}
		}

		[ClientName("shapeEndX")]
		public double ShapeEndX
		{
			get
			{
				return this._shapeEndX;
			}
			set
			{
				this._shapeEndX = value;
				this.MarkDirty("ShapeEndX");
			}
		}

		[ClientName("shapeEndY")]
		public double ShapeEndY
		{
			get
			{
				return this._shapeEndY;
			}
			set
			{
				this._shapeEndY = value;
				this.MarkDirty("ShapeEndY");
			}
		}

		[ClientName("shapeCenterX")]
		public double ShapeCenterX
		{
			get
			{
				return this._shapeCenterX;
			}
			set
			{
				this._shapeCenterX = value;
				this.MarkDirty("ShapeCenterX");
			}
		}

		[ClientName("shapeCenterY")]
		public double ShapeCenterY
		{
			get
			{
				return this._shapeCenterY;
			}
			set
			{
				this._shapeCenterY = value;
				this.MarkDirty("ShapeCenterY");
			}
		}

		[ClientName("shapeBrush")]
		public string ShapeBrush
		{
			get
			{
				return this._shapeBrush;
			}
			set
			{
				this._shapeBrush = value;
				this.MarkDirty("ShapeBrush");
			}
		}

		[ClientName("shapeOutline")]
		public string ShapeOutline
		{
			get
			{
				return this._shapeOutline;
			}
			set
			{
				this._shapeOutline = value;
				this.MarkDirty("ShapeOutline");
			}
		}

		/// <summary>
		/// Zero or negative thickness is stored as given; the setter does no validation.
		/// </summary>
		[ClientName("shapeThickness")]
		public double ShapeThickness
		{
			get
			{
				return this._shapeThickness;
			}
			set
			{
				this._shapeThickness = value;
				this.MarkDirty("ShapeThickness");
			}
		}
	}
}
