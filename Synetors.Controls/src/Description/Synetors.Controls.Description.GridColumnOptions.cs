/*
 * Registers the "GridColumnOptions" type with a TypeDescriptionContext. The description class
 * holds column-name font settings, padding, section visibility flags, captions, list densities,
 * list colours and two event references. Each setter stores the value and calls MarkDirty with the
 * property's own name, which is also that property's key in the metadata dictionary. Register
 * registers the base type and builds the dictionary once per process. It registers the two
 * event-args types only the first time a context sees that dictionary, and then ties the type name
 * to a constructor and the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Accessibility;
using Synetors;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class GridColumnOptionsDescription : GridColumnOptionsBaseDescription
	{
		#region Private

		/// <summary>
		/// Column-name font settings. The matching properties carry NativeProperty, and their
		/// metadata entries carry per-target mapping lists.
		/// </summary>
		private string _columnNameFontFamily;
		
		private double _columnNameFontSize;
		
		private string _columnNameFontStyle;
		
		private string _columnNameFontWeight;
		
		/// <summary>
		/// Padding is held as plain ints; the setters do no range check, so zero or negative values
		/// are stored and marked dirty as given.
		/// </summary>
		private int _paddingLeft;
		
		private int _paddingTop;
		
		private int _paddingRight;
		
		private int _paddingBottom;
		
		/// <summary>
		/// The section visibility flags start at false, the default for bool fields, until a setter
		/// assigns them.
		/// </summary>
		private bool _headerVisible;
		
		private bool _sortOptionsVisible;
		
		private bool _moveOptionsVisible;
		
		private bool _pinOptionsVisible;
		
		private bool _hideOptionsVisible;
		
		private bool _groupOptionsVisible;
		
		private bool _filterOptionsVisible;
		
		private bool _summaryOptionsVisible;
		
		/// <summary>
		/// Caption texts for the sort, move, pin and filter sections; each stays null until
		/// assigned.
		/// </summary>
		private string _sortHeaderCaption;
		
		private string _sortAscendingCaption;
		
		private string _sortDescendingCaption;
		
		private string _moveHeaderCaption;
		
		private string _moveLeftCaption;
		
		private string _moveRightCaption;
		
		private string _pinHeaderCaption;
		
		private string _pinLeftCaption;
		
		private string _pinRightCaption;
		
		private string _applyFiltersButtonCaption;
		
		private string _cancelFiltersButtonCaption;
		
		private string _clearColumnFiltersCaption;
		
		private string _summaryListDensity;
		
		private string _actualSummaryListDensity;
		
		private string _filterListDensity;
		
		private string _actualFilterListDensity;
		
		private string _filterListPlaceholderText;
		
		/// <summary>
		/// List colours are kept as strings in this class.
		/// </summary>
		private string _summaryListTextColor;
		
		private string _summaryListBackground;
		
		/// <summary>
		/// Backing fields for ApplyButtonClickRef and CancelButtonClickRef; their names drop the
		/// "Ref" suffix.
		/// </summary>
		private string _applyButtonClick;
		
		private string _cancelButtonClick;
		#endregion // Private
		#region Public

		public override string Type { get { return "GridColumnOptions"; } }
		
		/// <summary>
		/// NativeProperty appears on the four font properties and the two event-reference
		/// properties; all other properties carry only ClientName.
		/// </summary>
		[NativeProperty]
		[ClientName("columnNameFontFamily")]
		public string ColumnNameFontFamily
		{
			get
			{
				return _columnNameFontFamily;
			}
			set
			{
				_columnNameFontFamily = value;
				MarkDirty("ColumnNameFontFamily");
			}
		}
		
		[NativeProperty]
		[ClientName("columnNameFontSize")]
		public double ColumnNameFontSize
		{
			get
			{
				return _columnNameFontSize;
			}
			set
			{
				// No validation: zero, negative or NaN sizes are stored and marked dirty like any
				// other double.
				_columnNameFontSize = value;
				MarkDirty("ColumnNameFontSize");
			}
		}
		
		[NativeProperty]
		[ClientName("columnNameFontStyle")]
		public string ColumnNameFontStyle
		{
			get
			{
				return _columnNameFontStyle;
			}
			set
			{
				_columnNameFontStyle = value;
				MarkDirty("ColumnNameFontStyle");
			}
		}
		
		[NativeProperty]
		[ClientName("columnNameFontWeight")]
		public string ColumnNameFontWeight
		{
			get
			{
				return _columnNameFontWeight;
			}
			set
			{
				_columnNameFontWeight = value;
				MarkDirty("ColumnNameFontWeight");
			}
		}
		
		[ClientName("paddingLeft")]
		public int PaddingLeft
		{
			get
			{
				return _paddingLeft;
			}
			set
			{
				_paddingLeft = value;
				MarkDirty("PaddingLeft");
			}
		}
		
		[ClientName("paddingTop")]
		public int PaddingTop
		{
			get
			{
				return _paddingTop;
			}
			set
			{
				_paddingTop = value;
				MarkDirty("PaddingTop");
			}
		}
		
		[ClientName("paddingRight")]
		public int PaddingRight
		{
			get
			{
				return _paddingRight;
			}
			set
			{
				_paddingRight = value;
				MarkDirty("PaddingRight");
			}
		}
		
		[ClientName("paddingBottom")]
		public int PaddingBottom
		{
			get
			{
				return _paddingBottom;
			}
			set
			{
				_paddingBottom = value;
				MarkDirty("PaddingBottom");
			}
		}
		
		/// <summary>
		/// Setting this flag changes no other property; each visibility flag is independent and
		/// marks only its own name dirty.
		/// </summary>
		[ClientName("headerVisible")]
		public bool HeaderVisible
		{
			get
			{
				return _headerVisible;
			}
			set
			{
				_headerVisible = value;
				MarkDirty("HeaderVisible");
			}
		}
		
		[ClientName("sortOptionsVisible")]
		public bool SortOptionsVisible
		{
			get
			{
				return _sortOptionsVisible;
			}
			set
			{
				_sortOptionsVisible = value;
				MarkDirty("SortOptionsVisible");
			}
		}
		
		[ClientName("moveOptionsVisible")]
		public bool MoveOptionsVisible
		{
			get
			{
				return _moveOptionsVisible;
			}
			set
			{
				_moveOptionsVisible = value;
				MarkDirty("MoveOptionsVisible");
			}
		}
		
		[ClientName("pinOptionsVisible")]
		public bool PinOptionsVisible
		{
			get
			{
				return _pinOptionsVisible;
			}
			set
			{
				_pinOptionsVisible = value;
				MarkDirty("PinOptionsVisible");
			}
		}
		
		[ClientName("hideOptionsVisible")]
		public bool HideOptionsVisible
		{
			get
			{
				return _hideOptionsVisible;
			}
			set
			{
				_hideOptionsVisible = value;
				MarkDirty("HideOptionsVisible");
			}
		}
		
		[ClientName("groupOptionsVisible")]
		public bool GroupOptionsVisible
		{
			get
			{
				return _groupOptionsVisible;
			}
			set
			{
				_groupOptionsVisible = value;
				MarkDirty("GroupOptionsVisible");
			}
		}
		
		[ClientName("filterOptionsVisible")]
		public bool FilterOptionsVisible
		{
			get
			{
				return _filterOptionsVisible;
			}
			set
			{
				_filterOptionsVisible = value;
				MarkDirty("FilterOptionsVisible");
			}
		}
		
		[ClientName("summaryOptionsVisible")]
		public bool SummaryOptionsVisible
		{
			get
			{
				return _summaryOptionsVisible;
			}
			set
			{
				_summaryOptionsVisible = value;
				MarkDirty("SummaryOptionsVisible");
			}
		}
		
		[ClientName("sortHeaderCaption")]
		public string SortHeaderCaption
		{
			get
			{
				return _sortHeaderCaption;
			}
			set
			{
				_sortHeaderCaption = value;
				MarkDirty("SortHeaderCaption");
			}
		}
		
		[ClientName("sortAscendingCaption")]
		public string SortAscendingCaption
		{
			get
			{
				return _sortAscendingCaption;
			}
			set
			{
				_sortAscendingCaption = value;
				MarkDirty("SortAscendingCaption");
			}
		}
		
		[ClientName("sortDescendingCaption")]
		public string SortDescendingCaption
		{
			get
			{
				return _sortDescendingCaption;
			}
			set
			{
				_sortDescendingCaption = value;
				MarkDirty("SortDescendingCaption");
			}
		}
		
		[ClientName("moveHeaderCaption")]
		public string MoveHeaderCaption
		{
			get
			{
				return _moveHeaderCaption;
			}
			set
			{
				_moveHeaderCaption = value;
				MarkDirty("MoveHeaderCaption");
			}
		}
		
		[ClientName("moveLeftCaption")]
		public string MoveLeftCaption
		{
			get
			{
				return _moveLeftCaption;
			}
			set
			{
				_moveLeftCaption = value;
				MarkDirty("MoveLeftCaption");
			}
		}
		
		[ClientName("moveRightCaption")]
		public string MoveRightCaption
		{
			get
			{
				return _moveRightCaption;
			}
			set
			{
				_moveRightCaption = value;
				MarkDirty("MoveRightCaption");
			}
		}
		
		[ClientName("pinHeaderCaption")]
		public string PinHeaderCaption
		{
			get
			{
				return _pinHeaderCaption;
			}
			set
			{
				_pinHeaderCaption = value;
				MarkDirty("PinHeaderCaption");
			}
		}
		
		[ClientName("pinLeftCaption")]
		public string PinLeftCaption
		{
			get
			{
				return _pinLeftCaption;
			}
			set
			{
				_pinLeftCaption = value;
				MarkDirty("PinLeftCaption");
			}
		}
		
		[ClientName("pinRightCaption")]
		public string PinRightCaption
		{
			get
			{
				return _pinRightCaption;
			}
			set
			{
				_pinRightCaption = value;
				MarkDirty("PinRightCaption");
			}
		}
		
		[ClientName("applyFiltersButtonCaption")]
		public string ApplyFiltersButtonCaption
		{
			get
			{
				return _applyFiltersButtonCaption;
			}
			set
			{
				_applyFiltersButtonCaption = value;
				MarkDirty("ApplyFiltersButtonCaption");
			}
		}
		
		[ClientName("cancelFiltersButtonCaption")]
		public string CancelFiltersButtonCaption
		{
			get
			{
				return _cancelFiltersButtonCaption;
			}
			set
			{
				_cancelFiltersButtonCaption = value;
				MarkDirty("CancelFiltersButtonCaption");
			}
		}
		
		[ClientName("clearColumnFiltersCaption")]
		public string ClearColumnFiltersCaption
		{
			get
			{
				return _clearColumnFiltersCaption;
			}
			set
			{
				_clearColumnFiltersCaption = value;
				MarkDirty("ClearColumnFiltersCaption");
			}
		}
		
		[ClientName("summaryListDensity")]
		public string SummaryListDensity
		{
			get
			{
				return _summaryListDensity;
			}
			set
			{
				_summaryListDensity = value;
				MarkDirty("SummaryListDensity");
			}
		}
		
		/// <summary>
		/// The Actual value has a public setter like the others, so assigning it also marks it
		/// dirty under its own name.
		/// </summary>
		[ClientName("actualSummaryListDensity")]
		public string ActualSummaryListDensity
		{
			get
			{
				return _actualSummaryListDensity;
			}
			set
			{
				_actualSummaryListDensity = value;
				MarkDirty("ActualSummaryListDensity");
			}
		}
		
		[ClientName("filterListDensity")]
		public string FilterListDensity
		{
			get
			{
				return _filterListDensity;
			}
			set
			{
				_filterListDensity = value;
				MarkDirty("FilterListDensity");
			}
		}
		
		[ClientName("actualFilterListDensity")]
		public string ActualFilterListDensity
		{
			get
			{
				return _actualFilterListDensity;
			}
			set
			{
				_actualFilterListDensity = value;
				MarkDirty("ActualFilterListDensity");
			}
		}
		
		[ClientName("filterListPlaceholderText")]
		public string FilterListPlaceholderText
		{
			get
			{
				return _filterListPlaceholderText;
			}
			set
			{
				_filterListPlaceholderText = value;
				MarkDirty("FilterListPlaceholderText");
			}
		}
		
		/// <summary>
		/// The metadata types this and SummaryListBackground as "Brush", while the value is held
		/// here as a string.
		/// </summary>
		[ClientName("summaryListTextColor")]
		public string SummaryListTextColor
		{
			get
			{
				return _summaryListTextColor;
			}
			set
			{
				_summaryListTextColor = value;
				MarkDirty("SummaryListTextColor");
			}
		}
		
		[ClientName("summaryListBackground")]
		public string SummaryListBackground
		{
			get
			{
				return _summaryListBackground;
			}
			set
			{
				_summaryListBackground = value;
				MarkDirty("SummaryListBackground");
			}
		}
		
		/// <summary>
		/// ClientName keeps the "Ref" suffix, matching the metadata key, while the client event
		/// name inside the EventRef string is "applyButtonClick" without it.
		/// </summary>
		[NativeProperty]
		[ClientName("applyButtonClickRef")]
		public string ApplyButtonClickRef
		{
			get
			{
				return _applyButtonClick;
			}
			set
			{
				// Writes the suffix-less backing field, then marks dirty under the full property
				// name, which is the name the metadata uses.
				_applyButtonClick = value;
				MarkDirty("ApplyButtonClickRef");
			}
		}
		
		[NativeProperty]
		[ClientName("cancelButtonClickRef")]
		public string CancelButtonClickRef
		{
			get
			{
				return _cancelButtonClick;
			}
			set
			{
				_cancelButtonClick = value;
				MarkDirty("CancelButtonClickRef");
			}
		}
		#endregion // Public
	}

	/// <summary>
	/// Builds and registers the property-to-type-string map for GridColumnOptions, layering its
	/// entries on top of the GridColumnOptionsBase map.
	/// </summary>
	public class GridColumnOptionsDescriptionMetadata
	{
		#region Internal

		#region Private

		/// <summary>
		/// Shared by all contexts and filled only on the first EnsureMetadata call; after that the
		/// dictionary is never rebuilt, so later contexts get the same entries.
		/// </summary>
		private static Dictionary<string,string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string,string>();
				FillMetadata(_metadata);
			}
	
			// Once a context reports this dictionary, the event-args registrations below are
			// skipped, so repeated Register calls on one context do not repeat them.
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
			// These calls sit after MarkSeen and the early return, so a context that already
			// reports this dictionary never reaches them again.
			ApplyButtonClickEventArgsDescriptionMetadata.Register(context);
			CancelButtonClickEventArgsDescriptionMetadata.Register(context);
		}

		#endregion // Private
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base entries are added first, so a key assigned again below replaces the inherited
			// string.
			GridColumnOptionsBaseDescriptionMetadata.FillMetadata(metadata);
			
			// The parenthesised prefix is a comma-separated list of tag:target pairs, some ending
			// in a "/...Transform" suffix; the base type "String" follows the closing parenthesis.
			metadata["ColumnNameFontFamily"] = "(w:ColumnNameFontFamily/FontFamilyTransform,s:ColumnNameTextStyle/FontFamilyTransform,xam:ColumnNameFontFamily,wf:ColumnNameFontFamily,web:columnNameTextStyle/FontFamilyTransform)String";
			
			// Same shape as the entry above, but it ends in "Number:double" to match the double
			// property.
			metadata["ColumnNameFontSize"] = "(w:ColumnNameFontSize,s:ColumnNameTextStyle/FontSizeTransform,xam:ColumnNameFontSize,wf:ColumnNameFontSize,web:columnNameTextStyle/FontSizeTransform)Number:double";
			
			// Each tag appears once in the list, and the base type after the parenthesis is
			// "String" because the property is a string.
			metadata["ColumnNameFontStyle"] = "(w:ColumnNameFontStyle/FontStyleTransform,p:ColumnNameFontStyle/FontStyleTransform,wf:ColumnNameTextStyle/FontStyleTransform,s:ColumnNameTextStyle/FontStyleTransform,web:columnNameTextStyle/FontStyleTransform)String";
			
			metadata["ColumnNameFontWeight"] = "(w:ColumnNameFontWeight/FontWeightTransform,p:ColumnNameFontWeight/FontWeightTransform,wf:ColumnNameTextStyle/FontWeightTransform,s:ColumnNameTextStyle/FontWeightTransform,web:columnNameTextStyle/FontWeightTransform)String";
			
			// Padding entries use "Number:int", matching the int properties.
			metadata["PaddingLeft"] = "Number:int";
			
			metadata["PaddingTop"] = "Number:int";
			
			metadata["PaddingRight"] = "Number:int";
			
			metadata["PaddingBottom"] = "Number:int";
			
			// All eight visibility flags are typed "Boolean".
			metadata["HeaderVisible"] = "Boolean";
			
			metadata["SortOptionsVisible"] = "Boolean";
			
			metadata["MoveOptionsVisible"] = "Boolean";
			
			metadata["PinOptionsVisible"] = "Boolean";
			
			metadata["HideOptionsVisible"] = "Boolean";
			
			metadata["GroupOptionsVisible"] = "Boolean";
			
			metadata["FilterOptionsVisible"] = "Boolean";
			
			metadata["SummaryOptionsVisible"] = "Boolean";
			
			metadata["SortHeaderCaption"] = "String";
			
			metadata["SortAscendingCaption"] = "String";
			
			metadata["SortDescendingCaption"] = "String";
			
			metadata["MoveHeaderCaption"] = "String";
			
			metadata["MoveLeftCaption"] = "String";
			
			metadata["MoveRightCaption"] = "String";
			
			metadata["PinHeaderCaption"] = "String";
			
			metadata["PinLeftCaption"] = "String";
			
			metadata["PinRightCaption"] = "String";
			
			metadata["ApplyFiltersButtonCaption"] = "String";
			
			metadata["CancelFiltersButtonCaption"] = "String";
			
			metadata["ClearColumnFiltersCaption"] = "String";
			
			// The type string names ControlDisplayDensity while the value travels as a string; the
			// "@names" key lists five allowed names separated by semicolons.
			metadata["SummaryListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["SummaryListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["ActualSummaryListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["ActualSummaryListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["FilterListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["FilterListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["ActualFilterListDensity"] = "ExportedType:string:ControlDisplayDensity";
			metadata["ActualFilterListDensity@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
			
			metadata["FilterListPlaceholderText"] = "String";
			
			// Both list colour entries are typed "Brush", even though the description stores their
			// values as strings.
			metadata["SummaryListTextColor"] = "Brush";
			
			metadata["SummaryListBackground"] = "Brush";
			
			// The EventRef string has three colon-separated parts: the tag, the handler type name
			// and the client event name. The "@args" key names the event-args type that
			// EnsureMetadata registers.
			metadata["ApplyButtonClickRef"] = "EventRef:ApplyButtonClickEventHandler:applyButtonClick";
			metadata["ApplyButtonClickRef@args"] = "ApplyButtonClickEventArgs";
			
			// Same layout as the apply entry, paired with CancelButtonClickEventArgs, which is
			// also registered in EnsureMetadata.
			metadata["CancelButtonClickRef"] = "EventRef:CancelButtonClickEventHandler:cancelButtonClick";
			metadata["CancelButtonClickRef@args"] = "CancelButtonClickEventArgs";
		}
		#endregion // Internal

		#region Public

		public static void Register(TypeDescriptionContext context)
		{
			// Base registration runs before EnsureMetadata, so the base metadata and constructor
			// are in the context before this type's own.
			GridColumnOptionsBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);

			// The lambda creates a new description each time it is invoked; no instance is cached.
			context.RegisterDescriptionConstructor("GridColumnOptions", () =>
				{
					return new GridColumnOptionsDescription();
				});
			// Passes the same static dictionary instance that EnsureMetadata built, so every
			// context receives one shared map.
			context.Register("GridColumnOptions", _metadata);
		}
		#endregion // Public
	}
}
