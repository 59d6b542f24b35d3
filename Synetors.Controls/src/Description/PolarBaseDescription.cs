/*
 * Holds the settings shared by polar series descriptions. These are member paths for angle and
 * radius values and their highlighted forms, references to the angle and radius axes, trend line
 * options, item search options, legend label and unit strings, style flags and two event
 * references. Each property is a plain field behind a setter that reports the change through
 * MarkDirty. The metadata class builds one table from the MarkerSeries table plus an entry per
 * property and registers it under PolarBase. On each new context it also registers the metadata
 * for the two event argument types the event references use.
 */
using System;
using System.Collections.Generic;
using Synetors;
using Synetors.Shared;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{

    /// <summary>
    /// Abstract, so the metadata class registers its table under PolarBase without a factory; the
    /// concrete polar series register their own.
    /// </summary>
    [System.Runtime.CompilerServices.DontHideAttribute()]
	[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public abstract class PolarBaseDescription : MarkerSeriesDescription
	{
		#region Members
		/// <summary>
		/// Backing fields for the properties below. Each getter returns its field unchanged, and
		/// each field is set only through its setter, which also calls MarkDirty.
		/// </summary>
		string _angleMemberPath;
		string _radiusMemberPath;
		string _highlightedRadiusMemberPath;
		string _highlightedAngleMemberPath;
		string _angleAxisRef;
		string _radiusAxisRef;
		bool _useCartesianInterpolation;
		int _maximumMarkers;
		string _trendLineType;
		string _trendLineBrush;
		string _actualTrendLineBrush;
		double _trendLineThickness;
		double[] _trendLineDashArray;
		int _trendLinePeriod;
		int _trendLineZIndex;
		bool _clipSeriesToBounds;
		string _actualItemSearchMode;
		string _itemSearchMode;
		int _itemSearchThreshold;
		bool _isCustomPolarStyleAllowed;
		bool _isCustomPolarMarkerStyleAllowed;
		string _radiusMemberAsLegendLabel;
		string _angleMemberAsLegendLabel;
		string _radiusMemberAsLegendUnit;
		string _angleMemberAsLegendUnit;
		/// <summary>
		/// These two back the AssigningPolarStyleRef and AssigningPolarMarkerStyleRef properties,
		/// whose names differ from the field names.
		/// </summary>
		string _assigningPolarStyle;
		string _assigningPolarMarkerStyle;
		#endregion Members

		#region Type

		/// <summary>
		/// Derived descriptions override this so that each reports the name it is registered under.
		/// </summary>
		public override string Type { get { return "PolarBase"; } }
		#endregion // Type

		#region Constructor
		public PolarBaseDescription()
		{
		}

		#endregion //Constructor

		#region Properties
		#region AngleMemberPath

		[System.Runtime.CompilerServices.ClientNameAttribute("angleMemberPath")]
		public string AngleMemberPath
		{
			get
			{
				return _angleMemberPath;
			}
			// Every setter in this class follows the same pattern: store the value, then pass the
			// property's own name to MarkDirty. There is no check for an unchanged value.
			set
			{
				_angleMemberPath = value;
				MarkDirty("AngleMemberPath");
			}
		}


		#endregion //AngleMemberPath

		#region RadiusMemberPath

		[System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberPath")]
		public string RadiusMemberPath
		{
			get
			{
				return _radiusMemberPath;
			}
			set
			{
				_radiusMemberPath = value;
				MarkDirty("RadiusMemberPath");
			}
		}


		#endregion //RadiusMemberPath

		#region HighlightedRadiusMemberPath

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedRadiusMemberPath")]
		public string HighlightedRadiusMemberPath
		{
			get
			{
				return _highlightedRadiusMemberPath;
			}
			set
			{
				_highlightedRadiusMemberPath = value;
				MarkDirty("HighlightedRadiusMemberPath");
			}
		}


		#endregion //HighlightedRadiusMemberPath

		#region HighlightedAngleMemberPath

		[System.Runtime.CompilerServices.ClientNameAttribute("highlightedAngleMemberPath")]
		public string HighlightedAngleMemberPath
		{
			get
			{
				return _highlightedAngleMemberPath;
			}
			set
			{
				_highlightedAngleMemberPath = value;
				MarkDirty("HighlightedAngleMemberPath");
			}
		}


		#endregion //HighlightedAngleMemberPath

		#region AngleAxisRef

		/// <summary>
		/// Holds a reference to an angle axis as a string; the metadata tags it as a data reference
		/// with a name binding flag.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("angleAxisRef")]
		public string AngleAxisRef
		{
			get
			{
				return _angleAxisRef;
			}
			set
			{
				_angleAxisRef = value;
				MarkDirty("AngleAxisRef");
			}
		}


		#endregion //AngleAxisRef

		#region RadiusAxisRef

		/// <summary>
		/// Works like AngleAxisRef, but for the radius axis.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("radiusAxisRef")]
		public string RadiusAxisRef
		{
			get
			{
				return _radiusAxisRef;
			}
			set
			{
				_radiusAxisRef = value;
				MarkDirty("RadiusAxisRef");
			}
		}


		#endregion //RadiusAxisRef

		#region UseCartesianInterpolation

		[System.Runtime.CompilerServices.ClientNameAttribute("useCartesianInterpolation")]
		public bool UseCartesianInterpolation
		{
			get
			{
				return _useCartesianInterpolation;
			}
			set
			{
				_useCartesianInterpolation = value;
				MarkDirty("UseCartesianInterpolation");
			}
		}


		#endregion //UseCartesianInterpolation

		#region MaximumMarkers

		/// <summary>
		/// Tagged Number:int in the metadata; the setter enforces no range, so zero or negative
		/// values pass through.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("maximumMarkers")]
		public int MaximumMarkers
		{
			get
			{
				return _maximumMarkers;
			}
			set
			{
				_maximumMarkers = value;
				MarkDirty("MaximumMarkers");
			}
		}


		#endregion //MaximumMarkers

		#region TrendLineType

		/// <summary>
		/// A plain string that the metadata ties to the TrendLineType names list, from None through
		/// WeightedAverage.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineType")]
		public string TrendLineType
		{
			get
			{
				return _trendLineType;
			}
			set
			{
				_trendLineType = value;
				MarkDirty("TrendLineType");
			}
		}


		#endregion //TrendLineType

		#region TrendLineBrush

		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineBrush")]
		public string TrendLineBrush
		{
			get
			{
				return _trendLineBrush;
			}
			set
			{
				_trendLineBrush = value;
				MarkDirty("TrendLineBrush");
			}
		}


		#endregion //TrendLineBrush

		#region ActualTrendLineBrush

		[System.Runtime.CompilerServices.ClientNameAttribute("actualTrendLineBrush")]
		public string ActualTrendLineBrush
		{
			get
			{
				return _actualTrendLineBrush;
			}
			set
			{
				_actualTrendLineBrush = value;
				MarkDirty("ActualTrendLineBrush");
			}
		}


		#endregion //ActualTrendLineBrush

		#region TrendLineThickness

		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineThickness")]
		public double TrendLineThickness
		{
			get
			{
				return _trendLineThickness;
			}
			set
			{
				_trendLineThickness = value;
				MarkDirty("TrendLineThickness");
			}
		}


		#endregion //TrendLineThickness

		#region TrendLineDashArray

		/// <summary>
		/// The setter keeps the array reference it is given, so later changes to the array's
		/// elements do not go through MarkDirty.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineDashArray")]
		public double[] TrendLineDashArray
		{
			get
			{
				return _trendLineDashArray;
			}
			set
			{
				_trendLineDashArray = value;
				MarkDirty("TrendLineDashArray");
			}
		}


		#endregion //TrendLineDashArray

		#region TrendLinePeriod

		[System.Runtime.CompilerServices.ClientNameAttribute("trendLinePeriod")]
		public int TrendLinePeriod
		{
			get
			{
				return _trendLinePeriod;
			}
			set
			{
				_trendLinePeriod = value;
				MarkDirty("TrendLinePeriod");
			}
		}


		#endregion //TrendLinePeriod

		#region TrendLineZIndex

		[System.Runtime.CompilerServices.ClientNameAttribute("trendLineZIndex")]
		public int TrendLineZIndex
		{
			get
			{
				return _trendLineZIndex;
			}
			set
			{
				_trendLineZIndex = value;
				MarkDirty("TrendLineZIndex");
			}
		}


		#endregion //TrendLineZIndex

		#region ClipSeriesToBounds

		[System.Runtime.CompilerServices.ClientNameAttribute("clipSeriesToBounds")]
		public bool ClipSeriesToBounds
		{
			get
			{
				return _clipSeriesToBounds;
			}
			set
			{
				_clipSeriesToBounds = value;
				MarkDirty("ClipSeriesToBounds");
			}
		}


		#endregion //ClipSeriesToBounds

		#region ActualItemSearchMode

		/// <summary>
		/// Settable like ItemSearchMode, and tagged in the metadata with the same
		/// ScatterItemSearchMode names.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("actualItemSearchMode")]
		public string ActualItemSearchMode
		{
			get
			{
				return _actualItemSearchMode;
			}
			set
			{
				_actualItemSearchMode = value;
				MarkDirty("ActualItemSearchMode");
			}
		}


		#endregion //ActualItemSearchMode

		#region ItemSearchMode

		[System.Runtime.CompilerServices.ClientNameAttribute("itemSearchMode")]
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


		#endregion //ItemSearchMode

		#region ItemSearchThreshold

		/// <summary>
		/// Tagged Number:int like the other integer settings; any int value is stored.
		/// </summary>
		[System.Runtime.CompilerServices.ClientNameAttribute("itemSearchThreshold")]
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


		#endregion //ItemSearchThreshold

		#region IsCustomPolarStyleAllowed

		[System.Runtime.CompilerServices.ClientNameAttribute("isCustomPolarStyleAllowed")]
		public bool IsCustomPolarStyleAllowed
		{
			get
			{
				return _isCustomPolarStyleAllowed;
			}
			set
			{
				_isCustomPolarStyleAllowed = value;
				MarkDirty("IsCustomPolarStyleAllowed");
			}
		}


		#endregion //IsCustomPolarStyleAllowed

		#region IsCustomPolarMarkerStyleAllowed

		[System.Runtime.CompilerServices.ClientNameAttribute("isCustomPolarMarkerStyleAllowed")]
		public bool IsCustomPolarMarkerStyleAllowed
		{
			get
			{
				return _isCustomPolarMarkerStyleAllowed;
			}
			set
			{
				_isCustomPolarMarkerStyleAllowed = value;
				MarkDirty("IsCustomPolarMarkerStyleAllowed");
			}
		}


		#endregion //IsCustomPolarMarkerStyleAllowed

		#region RadiusMemberAsLegendLabel

		[System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberAsLegendLabel")]
		public string RadiusMemberAsLegendLabel
		{
			get
			{
				return _radiusMemberAsLegendLabel;
			}
			set
			{
				_radiusMemberAsLegendLabel = value;
				MarkDirty("RadiusMemberAsLegendLabel");
			}
		}


		#endregion //RadiusMemberAsLegendLabel

		#region AngleMemberAsLegendLabel

		[System.Runtime.CompilerServices.ClientNameAttribute("angleMemberAsLegendLabel")]
		public string AngleMemberAsLegendLabel
		{
			get
			{
				return _angleMemberAsLegendLabel;
			}
			set
			{
				_angleMemberAsLegendLabel = value;
				MarkDirty("AngleMemberAsLegendLabel");
			}
		}


		#endregion //AngleMemberAsLegendLabel

		#region RadiusMemberAsLegendUnit

		[System.Runtime.CompilerServices.ClientNameAttribute("radiusMemberAsLegendUnit")]
		public string RadiusMemberAsLegendUnit
		{
			get
			{
				return _radiusMemberAsLegendUnit;
			}
			set
			{
				_radiusMemberAsLegendUnit = value;
				MarkDirty("RadiusMemberAsLegendUnit");
			}
		}


		#endregion //RadiusMemberAsLegendUnit

		#region AngleMemberAsLegendUnit

		[System.Runtime.CompilerServices.ClientNameAttribute("angleMemberAsLegendUnit")]
		public string AngleMemberAsLegendUnit
		{
			get
			{
				return _angleMemberAsLegendUnit;
			}
			set
			{
				_angleMemberAsLegendUnit = value;
				MarkDirty("AngleMemberAsLegendUnit");
			}
		}


		#endregion //AngleMemberAsLegendUnit

		#region AssigningPolarStyleRef

		/// <summary>
		/// Unlike the other properties, this one carries NativePropertyAttribute. The metadata
		/// describes it as an event reference with AssigningPolarStyleEventArgs as its argument
		/// type.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		[System.Runtime.CompilerServices.ClientNameAttribute("assigningPolarStyleRef")]
		public string AssigningPolarStyleRef
		{
			get
			{
				return _assigningPolarStyle;
			}
			set
			{
				_assigningPolarStyle = value;
				MarkDirty("AssigningPolarStyleRef");
			}
		}


		#endregion //AssigningPolarStyleRef

		#region AssigningPolarMarkerStyleRef

		/// <summary>
		/// Paired with AssigningPolarStyleRef; its metadata names
		/// AssigningPolarMarkerStyleEventArgs as the argument type.
		/// </summary>
		[System.Runtime.CompilerServices.NativePropertyAttribute()]
		[System.Runtime.CompilerServices.ClientNameAttribute("assigningPolarMarkerStyleRef")]
		public string AssigningPolarMarkerStyleRef
		{
			get
			{
				return _assigningPolarMarkerStyle;
			}
			set
			{
				_assigningPolarMarkerStyle = value;
				MarkDirty("AssigningPolarMarkerStyleRef");
			}
		}


		#endregion //AssigningPolarMarkerStyleRef


		#endregion //Properties
	}

	/// <summary>
	/// Supplies the PolarBase metadata table and registers the event argument types that its event
	/// references name.
	/// </summary>
	public class PolarBaseDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;
		/// <summary>
		/// Builds the shared table on first use. Then, per context, it returns early if the context
		/// already has the table; otherwise it marks the table seen and registers the two event
		/// argument description types, so that happens once per context rather than on every call.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) { return; }
			context.MarkSeen(_metadata);

			// These run only after MarkSeen. If they lead back into this method for the same
			// context, the HasMetadata check returns early instead of repeating the work.
			AssigningPolarStyleEventArgsDescriptionMetadata.Register(context);
			AssigningPolarMarkerStyleEventArgsDescriptionMetadata.Register(context);

		}
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{

			MarkerSeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["AngleMemberPath"] = "String";

			metadata["RadiusMemberPath"] = "String";

			metadata["HighlightedRadiusMemberPath"] = "String";

			metadata["HighlightedAngleMemberPath"] = "String";

			// The value is stored exactly as written, and the paired @nameBinding key is set to
			// the string true.
			metadata["AngleAxisRef"] = "(w:AngleAxis,p:AngleAxis)DataRef::object";
			metadata["AngleAxisRef@nameBinding"] = "true";

			metadata["RadiusAxisRef"] = "(w:RadiusAxis,p:RadiusAxis)DataRef::object";
			metadata["RadiusAxisRef@nameBinding"] = "true";

			metadata["UseCartesianInterpolation"] = "Boolean";

			metadata["MaximumMarkers"] = "Number:int";

			metadata["TrendLineType"] = "ExportedType:string:TrendLineType";
			// Fourteen names, separated by semicolons. The TrendLineType property setter does not
			// reject a value outside this list.
			metadata["TrendLineType@names"] = "None;LinearFit;QuadraticFit;CubicFit;QuarticFit;QuinticFit;LogarithmicFit;ExponentialFit;PowerLawFit;SimpleAverage;ExponentialAverage;ModifiedAverage;CumulativeAverage;WeightedAverage";

			metadata["TrendLineBrush"] = "Brush";

			metadata["ActualTrendLineBrush"] = "Brush";

			metadata["TrendLineThickness"] = "Number:double";

			// The dash array is tagged as a double collection, matching the double[] property
			// type.
			metadata["TrendLineDashArray"] = "DoubleCollection:double";

			metadata["TrendLinePeriod"] = "Number:int";

			metadata["TrendLineZIndex"] = "Number:int";

			metadata["ClipSeriesToBounds"] = "Boolean";

			// Both search mode keys get the same seven names, Auto through None.
			metadata["ActualItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
			metadata["ActualItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";

			metadata["ItemSearchMode"] = "ExportedType:string:ScatterItemSearchMode";
			metadata["ItemSearchMode@names"] = "Auto;ClosestVisiblePoint;ClosestPoint;ClosestVisiblePointOnClosestLine;ClosestPointOnClosestLine;TopVisiblePoint;None";

			metadata["ItemSearchThreshold"] = "Number:int";

			metadata["IsCustomPolarStyleAllowed"] = "Boolean";

			metadata["IsCustomPolarMarkerStyleAllowed"] = "Boolean";

			metadata["RadiusMemberAsLegendLabel"] = "String";

			metadata["AngleMemberAsLegendLabel"] = "String";

			metadata["RadiusMemberAsLegendUnit"] = "String";

			metadata["AngleMemberAsLegendUnit"] = "String";

			// Each event reference entry names the handler type and a client event name. Its @args
			// key names the argument description type that EnsureMetadata registers.
			metadata["AssigningPolarStyleRef"] = "EventRef:AssigningPolarStyleEventHandler:assigningPolarStyle";
			metadata["AssigningPolarStyleRef@args"] = "AssigningPolarStyleEventArgs";

			metadata["AssigningPolarMarkerStyleRef"] = "EventRef:AssigningPolarMarkerStyleEventHandler:assigningPolarMarkerStyle";
			metadata["AssigningPolarMarkerStyleRef@args"] = "AssigningPolarMarkerStyleEventArgs";

		}
		/// <summary>
		/// Registers MarkerSeries metadata first, then this table under PolarBase. No factory is
		/// registered here, matching the abstract class.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			MarkerSeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.Register("PolarBase", _metadata);
		}
	}
}
