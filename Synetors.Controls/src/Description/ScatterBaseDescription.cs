/*
 * Holds the settings shared by scatter series descriptions as plain values. Each property pairs a
 * backing field with a setter that stores the value and then calls MarkDirty with the property's
 * own name. Those names are the same keys that ScatterBaseDescriptionMetadata.FillMetadata fills,
 * where each key gets its type and, for string-backed choices, its permitted names. Type returns
 * "ScatterBase", the key that metadata is registered under. Its Register call adds no constructor,
 * so only subclasses such as ScatterSeriesDescription can be created through the context.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Runtime;
using System.Runtime.CompilerServices;
using Synetors.Controls.Skins;
//----------------------------------------------------------------------
// ScatterBaseDescription
//----------------------------------------------------------------------
namespace Synetors.Controls.Description
{
	/// <summary>
	/// Abstract, so it is created only through subclasses. Each subclass overrides Type with its
	/// own key and adds its metadata entries on top of the ones filled for this class.
	/// </summary>
	[DontHide()]
	[DontObfuscate]
	public abstract class ScatterBaseDescription : MarkerSeriesDescription
	{
		/// <summary>
		/// Holds an axis by reference. Its metadata entry is a DataRef to an XAxis with name
		/// binding set to true, and the Y field below works the same way with a YAxis.
		/// </summary>
		private string _xAxisRef;
		private string _yAxisRef;
		private string _xMemberPath;
		private string _yMemberPath;
		private string _highlightedXMemberPath;
		private string _highlightedYMemberPath;
		private string _xMemberAsLegendLabel;
		private string _yMemberAsLegendLabel;
		private string _xMemberAsLegendUnit;
		private string _yMemberAsLegendUnit;
		/// <summary>
		/// Stored as a string. The metadata lists its allowed names, from None through
		/// WeightedAverage, but the setter stores whatever string it is given.
		/// </summary>
		private string _trendLineType;
		private string _trendLineBrush;
		private string _actualTrendLineBrush;
		private double _trendLineThickness;
		/// <summary>
		/// Only the array reference is tracked. Editing elements in place never reaches MarkDirty,
		/// so MarkDirty runs only when an array is assigned.
		/// </summary>
		private double[] _trendLineDashArray;
		private int _trendLinePeriod;
		/// <summary>
		/// Its allowed names are None, Omit, Fade, OmitAndShift and FadeAndShift.
		/// ScatterPolygonSeriesDescription uses the same list for its own field of this name.
		/// </summary>
		private string _markerCollisionAvoidance;
		private int _trendLineZIndex;
		private int _maximumMarkers;
		/// <summary>
		/// ItemSearchMode and ActualItemSearchMode share one list of allowed names, which starts at
		/// Auto and ends at None.
		/// </summary>
		private string _itemSearchMode;
		private int _itemSearchThreshold;
		private string _actualItemSearchMode;
		private bool _isCustomScatterStyleAllowed;
		private bool _isCustomScatterMarkerStyleAllowed;
		/// <summary>
		/// Backs AssigningScatterStyleRef, which the metadata declares as an event reference with
		/// AssigningScatterStyleEventArgs as its arguments. The marker field below follows the same
		/// pattern with AssigningScatterMarkerStyleEventArgs.
		/// </summary>
		private string _assigningScatterStyle;
		private string _assigningScatterMarkerStyle;
 		/// <summary>
 		/// Returns the key used by ScatterBaseDescriptionMetadata.Register, which links an instance
 		/// to the metadata filled for this class.
 		/// </summary>
 		public override string Type
		{
			get { return "ScatterBase"; }
		}

		/// <summary>
		/// The constructor does nothing, so every string field starts null, every numeric field
		/// starts at zero and both flags start false until a setter runs.
		/// </summary>
		public ScatterBaseDescription()
		{
		}

 		// XAxisRef
 		[ClientName("xAxisRef")]
 		public string XAxisRef
 		{
 			get { return this._xAxisRef; }
 			set
 			{
 				// Every setter here stores the value first and then calls MarkDirty, with no
 				// equality check. Assigning the same value again still marks the property dirty.
 				this._xAxisRef = value;
 				// The string passed is the same text as the property's key in FillMetadata, and it
 				// equals its ClientName apart from the case of the first letter.
 				this.MarkDirty("XAxisRef");
 			}
 		}
 		// YAxisRef
 		[ClientName("yAxisRef")]
 		public string YAxisRef
 		{
 			get { return this._yAxisRef; }
 			set
 			{
 				this._yAxisRef = value;
 				this.MarkDirty("YAxisRef");
 			}
 		}
 		// XMemberPath
 		[ClientName("xMemberPath")]
 		public string XMemberPath
 		{
 			get { return this._xMemberPath; }
 			set
 			{
 				this._xMemberPath = value;
 				this.MarkDirty("XMemberPath");
 			}
 		}
 		// YMemberPath
 		[ClientName("yMemberPath")]
 		public string YMemberPath
 		{
 			get { return this._yMemberPath; }
 			set
 			{
 				this._yMemberPath = value;
 				this.MarkDirty("YMemberPath");
 			}
 		}
 		// HighlightedXMemberPath
 		[ClientName("highlightedXMemberPath")]
 		public string HighlightedXMemberPath
 		{
 			get { return this._highlightedXMemberPath; }
 			set
 			{
 				this._highlightedXMemberPath = value;
 				this.MarkDirty("HighlightedXMemberPath");
 			}
 		}
 		// HighlightedYMemberPath
 		[ClientName("highlightedYMemberPath")]
 		public string HighlightedYMemberPath
 		{
 			get { return this._highlightedYMemberPath; }
 			set
 			{
 				this._highlightedYMemberPath = value;
 				this.MarkDirty("HighlightedYMemberPath");
 			}
 		}
 		// XMemberAsLegendLabel
 		[ClientName("xMemberAsLegendLabel")]
 		public string XMemberAsLegendLabel
 		{
 			get { return this._xMemberAsLegendLabel; }
 			set
 			{
 				this._xMemberAsLegendLabel = value;
 				this.MarkDirty("XMemberAsLegendLabel");
 			}
 		}
 		// YMemberAsLegendLabel
 		[ClientName("yMemberAsLegendLabel")]
 		public string YMemberAsLegendLabel
 		{
 			get { return this._yMemberAsLegendLabel; }
 			set
 			{
 				this._yMemberAsLegendLabel = value;
 				this.MarkDirty("YMemberAsLegendLabel");
 			}
 		}
 		// XMemberAsLegendUnit
 		[ClientName("xMemberAsLegendUnit")]
 		public string XMemberAsLegendUnit
 		{
 			get { return this._xMemberAsLegendUnit; }
 			set
 			{
 				this._xMemberAsLegendUnit = value;
 				this.MarkDirty("XMemberAsLegendUnit");
 			}
 		}
 		// YMemberAsLegendUnit
 		[ClientName("yMemberAsLegendUnit")]
 		public string YMemberAsLegendUnit
 		{
 			get { return this._yMemberAsLegendUnit; }
 			set
 			{
 				this._yMemberAsLegendUnit = value;
 				this.MarkDirty("YMemberAsLegendUnit");
 			}
 		}
 		// TrendLineType
 		[ClientName("trendLineType")]
 		public string TrendLineType
 		{
 			get { return this._trendLineType; }
 			set
 			{
 				this._trendLineType = value;
 				this.MarkDirty("TrendLineType");
 			}
 		}
 		// TrendLineBrush
 		[ClientName("trendLineBrush")]
 		public string TrendLineBrush
 		{
 			get { return this._trendLineBrush; }
 			set
 			{
 				this._trendLineBrush = value;
 				this.MarkDirty("TrendLineBrush");
 			}
 		}
 		// ActualTrendLineBrush
 		[ClientName("actualTrendLineBrush")]
 		public string ActualTrendLineBrush
 		{
 			get { return this._actualTrendLineBrush; }
 			set
 			{
 				this._actualTrendLineBrush = value;
 				this.MarkDirty("ActualTrendLineBrush");
 			}
 		}
 		// TrendLineThickness
 		[ClientName("trendLineThickness")]
 		public double TrendLineThickness
 		{
 			get { return this._trendLineThickness; }
 			set
 			{
 				// No range is enforced: setting -2 stores -2 and marks TrendLineThickness dirty.
 				// The int properties below, such as TrendLinePeriod and MaximumMarkers, behave the
 				// same way.
 				this._trendLineThickness = value;
 				this.MarkDirty("TrendLineThickness");
 			}
 		}
 		// TrendLineDashArray
 		[ClientName("trendLineDashArray")]
 		public double[] TrendLineDashArray
 		{
 			get { return this._trendLineDashArray; }
 			set
 			{
 				this._trendLineDashArray = value;
 				this.MarkDirty("TrendLineDashArray");
 			}
 		}
 		// TrendLinePeriod
 		[ClientName("trendLinePeriod")]
 		public int TrendLinePeriod
 		{
 			get { return this._trendLinePeriod; }
 			set
 			{
 				this._trendLinePeriod = value;
 				this.MarkDirty("TrendLinePeriod");
 			}
 		}
 		// MarkerCollisionAvoidance
 		[ClientName("markerCollisionAvoidance")]
 		public string MarkerCollisionAvoidance
 		{
 			get { return this._markerCollisionAvoidance; }
 			set
 			{
 				this._markerCollisionAvoidance = value;
 				this.MarkDirty("MarkerCollisionAvoidance");
 			}
 		}
 		// TrendLineZIndex
 		[ClientName("trendLineZIndex")]
 		public int TrendLineZIndex
 		{
 			get { return this._trendLineZIndex; }
 			set
 			{
 				this._trendLineZIndex = value;
 				this.MarkDirty("TrendLineZIndex");
 			}
 		}
 		// MaximumMarkers
 		[ClientName("maximumMarkers")]
 		public int MaximumMarkers
 		{
 			get { return this._maximumMarkers; }
 			set
 			{
 				this._maximumMarkers = value;
 				this.MarkDirty("MaximumMarkers");
 			}
 		}
 		// ItemSearchMode
 		[ClientName("itemSearchMode")]
 		public string ItemSearchMode
 		{
 			get { return this._itemSearchMode; }
 			set
 			{
 				this._itemSearchMode = value;
 				this.MarkDirty("ItemSearchMode");
 			}
 		}
 		// ItemSearchThreshold
 		[ClientName("itemSearchThreshold")]
 		public int ItemSearchThreshold
 		{
 			get { return this._itemSearchThreshold; }
 			set
 			{
 				this._itemSearchThreshold = value;
 				this.MarkDirty("ItemSearchThreshold");
 			}
 		}
 		// ActualItemSearchMode
 		[ClientName("actualItemSearchMode")]
 		public string ActualItemSearchMode
 		{
 			get { return this._actualItemSearchMode; }
 			set
 			{
 				this._actualItemSearchMode = value;
 				this.MarkDirty("ActualItemSearchMode");
 			}
 		}
 		// IsCustomScatterStyleAllowed
 		[ClientName("isCustomScatterStyleAllowed")]
 		public bool IsCustomScatterStyleAllowed
 		{
 			get { return this._isCustomScatterStyleAllowed; }
 			set
 			{
 				this._isCustomScatterStyleAllowed = value;
 				this.MarkDirty("IsCustomScatterStyleAllowed");
 			}
 		}
 		// IsCustomScatterMarkerStyleAllowed
 		[ClientName("isCustomScatterMarkerStyleAllowed")]
 		public bool IsCustomScatterMarkerStyleAllowed
 		{
 			get { return this._isCustomScatterMarkerStyleAllowed; }
 			set
 			{
 				this._isCustomScatterMarkerStyleAllowed = value;
 				this.MarkDirty("IsCustomScatterMarkerStyleAllowed");
 			}
 		}
 		// AssigningScatterStyleRef
		[NativeProperty]
 		[ClientName("assigningScatterStyleRef")]
 		public string AssigningScatterStyleRef
 		{
 			// Returns _assigningScatterStyle. The NativeProperty attribute and the Ref suffix in
 			// the client name set these two properties apart from the others in this class.
 			get { return this._assigningScatterStyle; }
 			set
 			{
 				this._assigningScatterStyle = value;
 				this.MarkDirty("AssigningScatterStyleRef");
 			}
 		}
 		// AssigningScatterMarkerStyleRef
		[NativeProperty]
 		[ClientName("assigningScatterMarkerStyleRef")]
 		public string AssigningScatterMarkerStyleRef
 		{
 			get { return this._assigningScatterMarkerStyle; }
 			set
 			{
 				this._assigningScatterMarkerStyle = value;
 				this.MarkDirty("AssigningScatterMarkerStyleRef");
 			}
 		}
	}
}
// ScatterBaseDescription Ends
