using System;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Description system support for type 'GeographicSymbolSeries'
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class GeographicSymbolSeriesDescription : GeographicMarkerSeriesDescription
	{
		/// <summary>
		/// Fields for the symbol-series settings. Enumerated values are held as name strings.
		/// </summary>
		string _latitudeMemberPath;
		string _longitudeMemberPath;
		string _markerCollisionAvoidance;
		bool _isCustomScatterStyleAllowed;
		bool _isCustomScatterMarkerStyleAllowed;
		string _itemSearchMode;
		int _itemSearchThreshold;
		string _assigningScatterStyle;
		string _assigningScatterMarkerStyle;

		public override string Type { get { return "GeographicSymbolSeries"; }}

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicSymbolSeriesDescription"/> class.
		/// </summary>
		public GeographicSymbolSeriesDescription()
			: base()
		{
		}

		/// <summary>
		/// Gets or sets the LatitudeMemberPath value.
		/// </summary>
		[ClientName("latitudeMemberPath")]
		public string LatitudeMemberPath
		{
			get
			{
				return _latitudeMemberPath;
			}

			set
			{
				_latitudeMemberPath = value;
				MarkDirty("LatitudeMemberPath");
			}
		}

		/// <summary>
		/// Gets or sets the LongitudeMemberPath value.
		/// </summary>
		[ClientName("longitudeMemberPath")]
		public string LongitudeMemberPath
		{
			get
			{
				return _longitudeMemberPath;
			}

			set
			{
				_longitudeMemberPath = value;
				MarkDirty("LongitudeMemberPath");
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
		/// Gets or sets the value for 'IsCustomScatterStyleAllowed'.
		/// </summary>
		[ClientName("isCustomScatterStyleAllowed")]
		public bool IsCustomScatterStyleAllowed
		{
			get
			{
				return _isCustomScatterStyleAllowed;
			}

			set
			{
				_isCustomScatterStyleAllowed = value;
				MarkDirty("IsCustomScatterStyleAllowed");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'IsCustomScatterMarkerStyleAllowed'.
		/// </summary>
		[ClientName("isCustomScatterMarkerStyleAllowed")]
		public bool IsCustomScatterMarkerStyleAllowed
		{
			get
			{
				return _isCustomScatterMarkerStyleAllowed;
			}

			set
			{
				_isCustomScatterMarkerStyleAllowed = value;
				MarkDirty("IsCustomScatterMarkerStyleAllowed");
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
		/// Gets or sets the value for 'AssigningScatterStyleRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("assigningScatterStyleRef")]
		public string AssigningScatterStyleRef
		{
			get
			{
				// Holds a reference to a handler for the assigningScatterStyle event. The dirty
				// key uses the Ref name.
				return _assigningScatterStyle;
			}

			set
			{
				_assigningScatterStyle = value;
				MarkDirty("AssigningScatterStyleRef");
			}
		}

		/// <summary>
		/// Gets or sets the value for 'AssigningScatterMarkerStyleRef'.
		/// </summary>
		[NativeProperty]
		[ClientName("assigningScatterMarkerStyleRef")]
		public string AssigningScatterMarkerStyleRef
		{
			get
			{
				return _assigningScatterMarkerStyle;
			}

			set
			{
				_assigningScatterMarkerStyle = value;
				MarkDirty("AssigningScatterMarkerStyleRef");
			}
		}

	}
}
