using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicShapeSeries'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class GeographicShapeSeriesDescription : GeographicShapeSeriesBaseDescription
	{
		/// <summary>
		/// Fields for the shape-series settings. Enumerated settings are held as the member name
		/// string, for example "Circle", not as an enum value.
		/// </summary>
		string _shapeStyleSelectorRef;
		string _shapeFill;
		string _shapeStroke;
		double _shapeStrokeThickness;
		double _shapeOpacity;
		string _markerType;
		string _markerOutlineMode;
		string _markerFillMode;
		string _markerTemplateRef;
		string _markerBrush;
		string _markerOutline;
		double _markerThickness;
		string _markerCollisionAvoidance;
		string _actualMarkerTemplateRef;
		string _actualMarkerBrush;
		string _actualMarkerOutline;
		string _styleShape;

		/// <summary>
		/// The name under which the metadata class registers this description and its constructor,
		/// so the two must match.
		/// </summary>
		public override string Type { get { return "GeographicShapeSeries"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeriesDescription"/> class.
		/// </summary>
		public GeographicShapeSeriesDescription()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeStyleSelectorRef'.
		/// </summary>
		[ClientName("shapeStyleSelectorRef")]
		public string ShapeStyleSelectorRef
		{
			get
			{
				return _shapeStyleSelectorRef;
			}

			set
			{
				_shapeStyleSelectorRef = value;
				// Every setter records the property name through MarkDirty, so assigning a value,
				// even an equal one, marks the property as set.
				MarkDirty("ShapeStyleSelectorRef");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeFill'.
		/// </summary>
		[ClientName("shapeFill")]
		public string ShapeFill
		{
			get
			{
				return _shapeFill;
			}

			set
			{
				_shapeFill = value;
				MarkDirty("ShapeFill");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeStroke'.
		/// </summary>
		[ClientName("shapeStroke")]
		public string ShapeStroke
		{
			get
			{
				return _shapeStroke;
			}

			set
			{
				_shapeStroke = value;
				MarkDirty("ShapeStroke");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeStrokeThickness'.
		/// </summary>
		[ClientName("shapeStrokeThickness")]
		public double ShapeStrokeThickness
		{
			get
			{
				return _shapeStrokeThickness;
			}

			set
			{
				_shapeStrokeThickness = value;
				MarkDirty("ShapeStrokeThickness");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeOpacity'.
		/// </summary>
		[ClientName("shapeOpacity")]
		public double ShapeOpacity
		{
			get
			{
				return _shapeOpacity;
			}

			set
			{
				_shapeOpacity = value;
				MarkDirty("ShapeOpacity");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerType'.
		/// </summary>
		[ClientName("markerType")]
		public string MarkerType
		{
			get
			{
				return _markerType;
			}

			set
			{
				_markerType = value;
				MarkDirty("MarkerType");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerOutlineMode'.
		/// </summary>
		[ClientName("markerOutlineMode")]
		public string MarkerOutlineMode
		{
			get
			{
				return _markerOutlineMode;
			}

			set
			{
				_markerOutlineMode = value;
				MarkDirty("MarkerOutlineMode");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerFillMode'.
		/// </summary>
		[ClientName("markerFillMode")]
		public string MarkerFillMode
		{
			get
			{
				return _markerFillMode;
			}

			set
			{
				_markerFillMode = value;
				MarkDirty("MarkerFillMode");
			}
		}

		/// <summary>
		/// Gets or sets the template content to use for each marker.
		/// </summary>
		[ClientName("markerTemplateRef")]
		public string MarkerTemplateRef
		{
			get
			{
				return _markerTemplateRef;
			}

			set
			{
				_markerTemplateRef = value;
				MarkDirty("MarkerTemplateRef");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerBrush'.
		/// </summary>
		[ClientName("markerBrush")]
		public string MarkerBrush
		{
			get
			{
				return _markerBrush;
			}

			set
			{
				_markerBrush = value;
				MarkDirty("MarkerBrush");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerOutline'.
		/// </summary>
		[ClientName("markerOutline")]
		public string MarkerOutline
		{
			get
			{
				return _markerOutline;
			}

			set
			{
				_markerOutline = value;
				MarkDirty("MarkerOutline");
			}
		}

		/// <summary>
		/// Gets or sets the MarkerThickness value.
		/// </summary>
		[ClientName("markerThickness")]
		public double MarkerThickness
		{
			get
			{
				return _markerThickness;
			}

			set
			{
				_markerThickness = value;
				MarkDirty("MarkerThickness");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'MarkerCollisionAvoidance'.
		/// </summary>
		[ClientName("markerCollisionAvoidance")]
		public string MarkerCollisionAvoidance
		{
			get
			{
				return _markerCollisionAvoidance;
			}

			set
			{
				_markerCollisionAvoidance = value;
				MarkDirty("MarkerCollisionAvoidance");
			}
		}

		/// <summary>
		/// Gets or sets the ActualMarkerTemplate value.
		/// </summary>
		[ClientName("actualMarkerTemplateRef")]
		public string ActualMarkerTemplateRef
		{
			get
			{
				return _actualMarkerTemplateRef;
			}

			set
			{
				_actualMarkerTemplateRef = value;
				MarkDirty("ActualMarkerTemplateRef");
			}
		}

		/// <summary>
		/// Gets or sets the ActualMarkerBrush value.
		/// </summary>
		[ClientName("actualMarkerBrush")]
		public string ActualMarkerBrush
		{
			get
			{
				return _actualMarkerBrush;
			}

			set
			{
				_actualMarkerBrush = value;
				MarkDirty("ActualMarkerBrush");
			}
		}

		/// <summary>
		/// Gets or sets the ActualMarkerOutline value.
		/// </summary>
		[ClientName("actualMarkerOutline")]
		public string ActualMarkerOutline
		{
			get
			{
				return _actualMarkerOutline;
			}

			set
			{
				_actualMarkerOutline = value;
				MarkDirty("ActualMarkerOutline");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'StyleShapeRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("styleShapeRef")]
		public string StyleShapeRef
		{
			get
			{
				// The backing field name has no Ref suffix, but the dirty key and the metadata key
				// both use "StyleShapeRef".
				return _styleShape;
			}

			set
			{
				_styleShape = value;
				MarkDirty("StyleShapeRef");
			}
		}

	}
}
