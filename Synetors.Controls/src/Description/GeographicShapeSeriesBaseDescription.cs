using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicShapeSeriesBase'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public abstract class GeographicShapeSeriesBaseDescription : GeographicMapSeriesHostDescription
	{
		/// <summary>
		/// Fields for settings shared by shape and tile series. The int and double fields start at
		/// 0 until they are set.
		/// </summary>
		string _shapeMemberPath;
		bool _isCustomShapeStyleAllowed;
		bool _isCustomShapeMarkerStyleAllowed;
		string _itemSearchMode;
		int _itemSearchThreshold;
		string _fillMemberPath;
		BrushScaleDescription _fillScale;
		bool _fillScaleUseGlobalValues;
		int _itemSearchPointsThreshold;
		ShapeDataSourceDescription _shapefileDataSource;
		double _shapeFilterResolution;
		string _assigningShapeStyle;
		string _assigningShapeMarkerStyle;

		public override string Type { get { return "GeographicShapeSeriesBase"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicShapeSeriesBaseDescription"/> class.
		/// </summary>
		public GeographicShapeSeriesBaseDescription()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the value for 'ShapeMemberPath'.
		/// </summary>
		[ClientName("shapeMemberPath")]
		public string ShapeMemberPath
		{
			get
			{
				return _shapeMemberPath;
			}

			set
			{
				_shapeMemberPath = value;
				MarkDirty("ShapeMemberPath");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'IsCustomShapeStyleAllowed'.
		/// </summary>
		[ClientName("isCustomShapeStyleAllowed")]
		public bool IsCustomShapeStyleAllowed
		{
			get
			{
				return _isCustomShapeStyleAllowed;
			}

			set
			{
				_isCustomShapeStyleAllowed = value;
				MarkDirty("IsCustomShapeStyleAllowed");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'IsCustomShapeMarkerStyleAllowed'.
		/// </summary>
		[ClientName("isCustomShapeMarkerStyleAllowed")]
		public bool IsCustomShapeMarkerStyleAllowed
		{
			get
			{
				return _isCustomShapeMarkerStyleAllowed;
			}

			set
			{
				_isCustomShapeMarkerStyleAllowed = value;
				MarkDirty("IsCustomShapeMarkerStyleAllowed");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'ItemSearchMode'.
		/// </summary>
		[ClientName("itemSearchMode")]
		public string ItemSearchMode
		{
			get
			{
				return _itemSearchMode;
			}

			set
			{
				_itemSearchMode = value;
				MarkDirty("ItemSearchMode");
			}
		}

		/// <summary>
		/// Gets or sets the ItemSearchThreshold value.
		/// </summary>
		[ClientName("itemSearchThreshold")]
		public int ItemSearchThreshold
		{
			get
			{
				return _itemSearchThreshold;
			}

			set
			{
				_itemSearchThreshold = value;
				MarkDirty("ItemSearchThreshold");
			}
		}

		/// <summary>
		/// Gets or sets the FillMemberPath value.
		/// </summary>
		[ClientName("fillMemberPath")]
		public string FillMemberPath
		{
			get
			{
				return _fillMemberPath;
			}

			set
			{
				_fillMemberPath = value;
				MarkDirty("FillMemberPath");
			}
		}

		/// <summary>
		/// Gets or sets the FillScale value.
		/// </summary>
		[ClientName("fillScale")]
		public BrushScaleDescription FillScale
		{
			get
			{
				// A nested description. It may be null, and its metadata is registered by
				// GeographicShapeSeriesBaseDescriptionMetadata.
				return _fillScale;
			}

			set
			{
				_fillScale = value;
				MarkDirty("FillScale");
			}
		}

		/// <summary>
		/// Gets or sets the FillScaleUseGlobalValues value.
		/// </summary>
		[ClientName("fillScaleUseGlobalValues")]
		public bool FillScaleUseGlobalValues
		{
			get
			{
				return _fillScaleUseGlobalValues;
			}

			set
			{
				_fillScaleUseGlobalValues = value;
				MarkDirty("FillScaleUseGlobalValues");
			}
		}

		/// <summary>
		/// Gets or sets the ItemSearchPointsThreshold value.
		/// </summary>
		[ClientName("itemSearchPointsThreshold")]
		public int ItemSearchPointsThreshold
		{
			get
			{
				return _itemSearchPointsThreshold;
			}

			set
			{
				_itemSearchPointsThreshold = value;
				MarkDirty("ItemSearchPointsThreshold");
			}
		}

		/// <summary>
		/// Gets or sets the ShapefileDataSource value.
		/// </summary>
		[ClientName("shapefileDataSource")]
		public ShapeDataSourceDescription ShapefileDataSource
		{
			get
			{
				return _shapefileDataSource;
			}

			set
			{
				_shapefileDataSource = value;
				MarkDirty("ShapefileDataSource");
			}
		}

		/// <summary>
		/// Gets or sets the ShapeFilterResolution value.
		/// </summary>
		[ClientName("shapeFilterResolution")]
		public double ShapeFilterResolution
		{
			get
			{
				return _shapeFilterResolution;
			}

			set
			{
				_shapeFilterResolution = value;
				MarkDirty("ShapeFilterResolution");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'AssigningShapeStyleRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("assigningShapeStyleRef")]
		public string AssigningShapeStyleRef
		{
			get
			{
				// Holds a reference to a handler for the assigningShapeStyle event. The dirty key
				// uses the Ref name, not the name of the field.
				return _assigningShapeStyle;
			}

			set
			{
				_assigningShapeStyle = value;
				MarkDirty("AssigningShapeStyleRef");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'AssigningShapeMarkerStyleRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("assigningShapeMarkerStyleRef")]
		public string AssigningShapeMarkerStyleRef
		{
			get
			{
				return _assigningShapeMarkerStyle;
			}

			set
			{
				_assigningShapeMarkerStyle = value;
				MarkDirty("AssigningShapeMarkerStyleRef");
			}
		}

	}
}
