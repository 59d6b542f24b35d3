/*
 * Holds the styling settings of a grid definition as plain values: strings, ints, doubles, one
 * bool and one array. They cover backgrounds, borders, bar drawing, text, alignment, opacity,
 * fonts and the names of event handlers. Every setter stores the value first and then calls
 * MarkDirty with the property's own PascalCase name. That call is how the base Description learns
 * which values a caller assigned, as opposed to the type defaults the fields start with. No setter
 * validates, converts or compares, so assigning the same value twice marks it dirty both times.
 * Each property also carries a camelCase ClientName, and derived types override Type.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Synetors.Controls.Editors;
using Synetors.Windows.Editors;

using Synetors.Controls.Grids;
using Synetors.Controls.Grids.Primitives;
using Synetors.Controls.Grids.Primitives.CellValuePresenters;

using Synetors.Windows;
using Synetors.Windows.Controls;
using Synetors.Windows.Controls.Events;
using Synetors.Windows.Helpers;
using Synetors.Windows.Resources;
using Synetors.Windows.Serialization;

using System.Runtime.CompilerServices;
using System.Windows.Media;

using System.Windows.Automation;
using System.Windows.Automation.Peers;

using Synetors;
using Synetors.Services;
using Synetors.Controls;
using Synetors.Editors;

using Synetors.Windows.DataPresenter;

using Synetors.Serialization;
using Synetors.Controls.Description;
using DoNotObfuscate = System.Runtime.CompilerServices.DontObfuscateAttribute;
using Synetors.Documents.RichText;
using Synetors.Controls.Layouts;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Shared styling description for grid definitions; derived types override Type to give their
	/// own registration name.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public abstract class DefinitionBaseDescription : Description
	{
		/// <summary>
		/// Type is virtual and has no setter. Code that holds only a DefinitionBaseDescription
		/// reference still gets the derived override's value, because the call is resolved on the
		/// runtime type.
		/// </summary>
		public virtual string Type
		{
			// Reached only for a derived instance that does not override Type, since this class is
			// abstract.
			get { return "DefinitionBase"; }
		}

		/// <summary>
		/// The constructor body is empty and no setter runs during construction, so MarkDirty is
		/// not called for any property. Each field keeps its initializer or type default: null
		/// strings, 0 ints, 0.0 doubles and false.
		/// </summary>
		public DefinitionBaseDescription() { }

		[ClientName("background")]
		public string Background
		{
			get { return _background; }
			// The field is written before MarkDirty, so anything that reads Background during that
			// call sees the new value. Assigning null is stored as given and is still marked
			// dirty.
			set { _background = value; MarkDirty("Background"); }
		}
		/// <summary>
		/// Brush-typed values are kept as strings here; the metadata entry "Brush" tells the
		/// serializer how to read them.
		/// </summary>
		private string _background = null;

		/// <summary>
		/// The setter keeps the array reference it is given. Replacing an element of that array
		/// later changes what this property returns but calls no MarkDirty. Only assigning a new
		/// array marks "ConditionalStyles".
		/// </summary>
		[ClientName("conditionalStyles")]
		public GridConditionalStyleDescription[] ConditionalStyles
		{
			get { return _conditionalStyles; }
			set { _conditionalStyles = value; MarkDirty("ConditionalStyles"); }
		}
		private GridConditionalStyleDescription[] _conditionalStyles = null;

		/// <summary>
		/// Border, ActivationBorder and ErrorBorder each pair one string with four int side widths.
		/// Setting the string leaves the widths untouched, and setting a width leaves the string
		/// untouched.
		/// </summary>
		[ClientName("border")]
		public string Border
		{
			get { return _border; }
			set { _border = value; MarkDirty("Border"); }
		}
		private string _border = null;

		/// <summary>
		/// The activation border has its own string and its own four widths, independent of the
		/// plain border's values.
		/// </summary>
		[ClientName("activationBorder")]
		public string ActivationBorder
		{
			get { return _activationBorder; }
			set { _activationBorder = value; MarkDirty("ActivationBorder"); }
		}
		private string _activationBorder = null;

		/// <summary>
		/// The error border is a third independent group, with its own string and four widths
		/// below.
		/// </summary>
		[ClientName("errorBorder")]
		public string ErrorBorder
		{
			get { return _errorBorder; }
			set { _errorBorder = value; MarkDirty("ErrorBorder"); }
		}
		private string _errorBorder = null;

		/// <summary>
		/// Actual* properties sit beside their plain counterparts and are typed the same way in the
		/// metadata.
		/// </summary>
		[ClientName("actualBorder")]
		public string ActualBorder
		{
			// ActualBorder has a separate field and dirty key. Setting Border does not update
			// ActualBorder, and setting ActualBorder does not update Border.
			get { return _actualBorder; }
			set { _actualBorder = value; MarkDirty("ActualBorder"); }
		}
		private string _actualBorder = null;

		/// <summary>
		/// Each side width is set and marked on its own. For example, BorderLeftWidth = 2 stores 2
		/// and marks only "BorderLeftWidth", while the top, right and bottom widths stay 0 and
		/// unmarked. No range check is applied, so negative values are stored as given.
		/// </summary>
		[ClientName("borderLeftWidth")]
		public int BorderLeftWidth
		{
			get { return _borderLeftWidth; }
			set { _borderLeftWidth = value; MarkDirty("BorderLeftWidth"); }
		}
		/// <summary>
		/// Int fields without an initializer start at 0, and 0 is also the value of an unset width.
		/// </summary>
		private int _borderLeftWidth;

		[ClientName("borderTopWidth")]
		public int BorderTopWidth
		{
			get { return _borderTopWidth; }
			set { _borderTopWidth = value; MarkDirty("BorderTopWidth"); }
		}
		private int _borderTopWidth;

		[ClientName("borderRightWidth")]
		public int BorderRightWidth
		{
			get { return _borderRightWidth; }
			set { _borderRightWidth = value; MarkDirty("BorderRightWidth"); }
		}
		private int _borderRightWidth;

		[ClientName("borderBottomWidth")]
		public int BorderBottomWidth
		{
			get { return _borderBottomWidth; }
			set { _borderBottomWidth = value; MarkDirty("BorderBottomWidth"); }
		}
		private int _borderBottomWidth;

		/// <summary>
		/// The four activation widths do not share storage with the plain border widths. Setting
		/// ActivationBorderLeftWidth = 3 leaves BorderLeftWidth unchanged.
		/// </summary>
		[ClientName("activationBorderLeftWidth")]
		public int ActivationBorderLeftWidth
		{
			get { return _activationBorderLeftWidth; }
			set { _activationBorderLeftWidth = value; MarkDirty("ActivationBorderLeftWidth"); }
		}
		private int _activationBorderLeftWidth;

		[ClientName("activationBorderTopWidth")]
		public int ActivationBorderTopWidth
		{
			get { return _activationBorderTopWidth; }
			set { _activationBorderTopWidth = value; MarkDirty("ActivationBorderTopWidth"); }
		}
		private int _activationBorderTopWidth;

		[ClientName("activationBorderRightWidth")]
		public int ActivationBorderRightWidth
		{
			get { return _activationBorderRightWidth; }
			set { _activationBorderRightWidth = value; MarkDirty("ActivationBorderRightWidth"); }
		}
		private int _activationBorderRightWidth;

		[ClientName("activationBorderBottomWidth")]
		public int ActivationBorderBottomWidth
		{
			get { return _activationBorderBottomWidth; }
			set { _activationBorderBottomWidth = value; MarkDirty("ActivationBorderBottomWidth"); }
		}
		private int _activationBorderBottomWidth;

		/// <summary>
		/// The error widths follow the same per-side pattern, with each one stored and marked under
		/// its own key.
		/// </summary>
		[ClientName("errorBorderLeftWidth")]
		public int ErrorBorderLeftWidth
		{
			get { return _errorBorderLeftWidth; }
			set { _errorBorderLeftWidth = value; MarkDirty("ErrorBorderLeftWidth"); }
		}
		private int _errorBorderLeftWidth;

		[ClientName("errorBorderTopWidth")]
		public int ErrorBorderTopWidth
		{
			get { return _errorBorderTopWidth; }
			set { _errorBorderTopWidth = value; MarkDirty("ErrorBorderTopWidth"); }
		}
		private int _errorBorderTopWidth;

		[ClientName("errorBorderRightWidth")]
		public int ErrorBorderRightWidth
		{
			get { return _errorBorderRightWidth; }
			set { _errorBorderRightWidth = value; MarkDirty("ErrorBorderRightWidth"); }
		}
		private int _errorBorderRightWidth;

		[ClientName("errorBorderBottomWidth")]
		public int ErrorBorderBottomWidth
		{
			get { return _errorBorderBottomWidth; }
			set { _errorBorderBottomWidth = value; MarkDirty("ErrorBorderBottomWidth"); }
		}
		private int _errorBorderBottomWidth;

		/// <summary>
		/// ActualBackground is kept apart from Background. Setting either one leaves the other's
		/// value and dirty state alone.
		/// </summary>
		[ClientName("actualBackground")]
		public string ActualBackground
		{
			get { return _actualBackground; }
			set { _actualBackground = value; MarkDirty("ActualBackground"); }
		}
		private string _actualBackground = null;

		[ClientName("actualActivationBorder")]
		public string ActualActivationBorder
		{
			get { return _actualActivationBorder; }
			set { _actualActivationBorder = value; MarkDirty("ActualActivationBorder"); }
		}
		private string _actualActivationBorder = null;

		[ClientName("actualErrorBorder")]
		public string ActualErrorBorder
		{
			get { return _actualErrorBorder; }
			set { _actualErrorBorder = value; MarkDirty("ActualErrorBorder"); }
		}
		private string _actualErrorBorder = null;

		/// <summary>
		/// The sticky-row, pinned-row and last-sticky-row backgrounds each have a plain property
		/// and an Actual property. That makes six independent strings, each with its own dirty key.
		/// </summary>
		[ClientName("stickyRowBackground")]
		public string StickyRowBackground
		{
			get { return _stickyRowBackground; }
			set { _stickyRowBackground = value; MarkDirty("StickyRowBackground"); }
		}
		private string _stickyRowBackground = null;

		[ClientName("actualStickyRowBackground")]
		public string ActualStickyRowBackground
		{
			get { return _actualStickyRowBackground; }
			set { _actualStickyRowBackground = value; MarkDirty("ActualStickyRowBackground"); }
		}
		private string _actualStickyRowBackground = null;

		[ClientName("pinnedRowBackground")]
		public string PinnedRowBackground
		{
			get { return _pinnedRowBackground; }
			set { _pinnedRowBackground = value; MarkDirty("PinnedRowBackground"); }
		}
		private string _pinnedRowBackground = null;

		[ClientName("actualPinnedRowBackground")]
		public string ActualPinnedRowBackground
		{
			get { return _actualPinnedRowBackground; }
			set { _actualPinnedRowBackground = value; MarkDirty("ActualPinnedRowBackground"); }
		}
		private string _actualPinnedRowBackground = null;

		[ClientName("lastStickyRowBackground")]
		public string LastStickyRowBackground
		{
			get { return _lastStickyRowBackground; }
			set { _lastStickyRowBackground = value; MarkDirty("LastStickyRowBackground"); }
		}
		private string _lastStickyRowBackground = null;

		[ClientName("actualLastStickyRowBackground")]
		public string ActualLastStickyRowBackground
		{
			get { return _actualLastStickyRowBackground; }
			set { _actualLastStickyRowBackground = value; MarkDirty("ActualLastStickyRowBackground"); }
		}
		private string _actualLastStickyRowBackground = null;

		/// <summary>
		/// The double is stored without clamping, so 1.5 or NaN is kept exactly as assigned.
		/// </summary>
		[ClientName("contentOpacity")]
		public double ContentOpacity
		{
			get { return _contentOpacity; }
			set { _contentOpacity = value; MarkDirty("ContentOpacity"); }
		}
		/// <summary>
		/// Opacity starts at 0.0 when unset; only the dirty mark shows whether a caller chose that
		/// value.
		/// </summary>
		private double _contentOpacity;

		/// <summary>
		/// The setter stores the string and marks "HorizontalAlignment" and nothing else;
		/// VerticalAlignment is not affected.
		/// </summary>
		[ClientName("horizontalAlignment")]
		public string HorizontalAlignment
		{
			get { return _horizontalAlignment; }
			set { _horizontalAlignment = value; MarkDirty("HorizontalAlignment"); }
		}
		/// <summary>
		/// The alignment strings are limited to the names listed in HorizontalAlignment@names and
		/// VerticalAlignment@names.
		/// </summary>
		private string _horizontalAlignment = null;

		/// <summary>
		/// Vertical alignment uses the same store-then-mark pattern, with its own field and key.
		/// </summary>
		[ClientName("verticalAlignment")]
		public string VerticalAlignment
		{
			get { return _verticalAlignment; }
			set { _verticalAlignment = value; MarkDirty("VerticalAlignment"); }
		}
		private string _verticalAlignment = null;

		/// <summary>
		/// LineBreakMode and ActualLineBreakMode are two separate strings. Assigning one does not
		/// copy its value into the other.
		/// </summary>
		[ClientName("lineBreakMode")]
		public string LineBreakMode
		{
			get { return _lineBreakMode; }
			set { _lineBreakMode = value; MarkDirty("LineBreakMode"); }
		}
		private string _lineBreakMode = null;

		[ClientName("actualLineBreakMode")]
		public string ActualLineBreakMode
		{
			get { return _actualLineBreakMode; }
			set { _actualLineBreakMode = value; MarkDirty("ActualLineBreakMode"); }
		}
		private string _actualLineBreakMode = null;

		/// <summary>
		/// TextColor and ActualTextColor are separate strings, each marked under its own name.
		/// </summary>
		[ClientName("textColor")]
		public string TextColor
		{
			get { return _textColor; }
			set { _textColor = value; MarkDirty("TextColor"); }
		}
		private string _textColor = null;

		[ClientName("actualTextColor")]
		public string ActualTextColor
		{
			get { return _actualTextColor; }
			set { _actualTextColor = value; MarkDirty("ActualTextColor"); }
		}
		private string _actualTextColor = null;

		/// <summary>
		/// IsBarSupported defaults to false. None of the bar setters below read it, so the bar
		/// values are stored and marked whether or not it is true.
		/// </summary>
		[ClientName("isBarSupported")]
		public bool IsBarSupported
		{
			get { return _isBarSupported; }
			set { _isBarSupported = value; MarkDirty("IsBarSupported"); }
		}
		private bool _isBarSupported = false;

		/// <summary>
		/// BarBackground and its Actual counterpart are independent strings.
		/// </summary>
		[ClientName("barBackground")]
		public string BarBackground
		{
			get { return _barBackground; }
			set { _barBackground = value; MarkDirty("BarBackground"); }
		}
		private string _barBackground = null;

		[ClientName("actualBarBackground")]
		public string ActualBarBackground
		{
			get { return _actualBarBackground; }
			set { _actualBarBackground = value; MarkDirty("ActualBarBackground"); }
		}
		private string _actualBarBackground = null;

		/// <summary>
		/// BarOutline is paired with ActualBarOutline in the same way as the bar background.
		/// </summary>
		[ClientName("barOutline")]
		public string BarOutline
		{
			get { return _barOutline; }
			set { _barOutline = value; MarkDirty("BarOutline"); }
		}
		private string _barOutline = null;

		[ClientName("actualBarOutline")]
		public string ActualBarOutline
		{
			get { return _actualBarOutline; }
			set { _actualBarOutline = value; MarkDirty("ActualBarOutline"); }
		}
		private string _actualBarOutline = null;

		/// <summary>
		/// The stroke thickness is an int that starts at 0 with no range check.
		/// ActualBarStrokeThickness has its own field.
		/// </summary>
		[ClientName("barStrokeThickness")]
		public int BarStrokeThickness
		{
			get { return _barStrokeThickness; }
			set { _barStrokeThickness = value; MarkDirty("BarStrokeThickness"); }
		}
		private int _barStrokeThickness;

		[ClientName("actualBarStrokeThickness")]
		public int ActualBarStrokeThickness
		{
			get { return _actualBarStrokeThickness; }
			set { _actualBarStrokeThickness = value; MarkDirty("ActualBarStrokeThickness"); }
		}
		private int _actualBarStrokeThickness;

		/// <summary>
		/// BarCornerRadius and ActualBarCornerRadius are independent ints that both start at 0.
		/// </summary>
		[ClientName("barCornerRadius")]
		public int BarCornerRadius
		{
			get { return _barCornerRadius; }
			set { _barCornerRadius = value; MarkDirty("BarCornerRadius"); }
		}
		private int _barCornerRadius;

		[ClientName("actualBarCornerRadius")]
		public int ActualBarCornerRadius
		{
			get { return _actualBarCornerRadius; }
			set { _actualBarCornerRadius = value; MarkDirty("ActualBarCornerRadius"); }
		}
		private int _actualBarCornerRadius;

		/// <summary>
		/// PinnedRowOpacity starts at 0.0 like ContentOpacity. Its Actual counterpart below is a
		/// separate double.
		/// </summary>
		[ClientName("pinnedRowOpacity")]
		public double PinnedRowOpacity
		{
			get { return _pinnedRowOpacity; }
			set { _pinnedRowOpacity = value; MarkDirty("PinnedRowOpacity"); }
		}
		private double _pinnedRowOpacity;

		[ClientName("actualPinnedRowOpacity")]
		public double ActualPinnedRowOpacity
		{
			get { return _actualPinnedRowOpacity; }
			set { _actualPinnedRowOpacity = value; MarkDirty("ActualPinnedRowOpacity"); }
		}
		private double _actualPinnedRowOpacity;

		/// <summary>
		/// Font properties are routed through a different transform on each platform, as listed in
		/// their metadata.
		/// </summary>
		[NativeProperty]
		[ClientName("fontFamily")]
		public string FontFamily
		{
			get { return _fontFamily; }
			set { _fontFamily = value; MarkDirty("FontFamily"); }
		}
		private string _fontFamily = null;

		/// <summary>
		/// FontSize is a double and is marked NativeProperty like the other font properties. It
		/// starts at 0.0 until assigned.
		/// </summary>
		[NativeProperty]
		[ClientName("fontSize")]
		public double FontSize
		{
			get { return _fontSize; }
			set { _fontSize = value; MarkDirty("FontSize"); }
		}
		private double _fontSize;

		/// <summary>
		/// FontStyle is stored as a string with no parsing in this class.
		/// </summary>
		[NativeProperty]
		[ClientName("fontStyle")]
		public string FontStyle
		{
			get { return _fontStyle; }
			set { _fontStyle = value; MarkDirty("FontStyle"); }
		}
		private string _fontStyle = null;

		/// <summary>
		/// FontWeight is stored as a string and marked under "FontWeight".
		/// </summary>
		[NativeProperty]
		[ClientName("fontWeight")]
		public string FontWeight
		{
			get { return _fontWeight; }
			set { _fontWeight = value; MarkDirty("FontWeight"); }
		}
		private string _fontWeight = null;

		/// <summary>
		/// The stored value names an event handler; its metadata marks it as an EventRef with
		/// DataBindingEventArgs.
		/// </summary>
		[NativeProperty]
		[ClientName("dataBindingRef")]
		public string DataBindingRef
		{
			get { return _dataBinding; }
			// The dirty key is "DataBindingRef" although the backing field is named _dataBinding;
			// the metadata key must match the property name.
			set { _dataBinding = value; MarkDirty("DataBindingRef"); }
		}
		/// <summary>
		/// The backing field for DataBindingRef; the getter and the setter use only this field.
		/// </summary>
		private string _dataBinding = null;

		/// <summary>
		/// DataBoundRef stores a handler name in _dataBound but marks the dirty key "DataBoundRef",
		/// the property's name rather than the field's.
		/// </summary>
		[NativeProperty]
		[ClientName("dataBoundRef")]
		public string DataBoundRef
		{
			get { return _dataBound; }
			set { _dataBound = value; MarkDirty("DataBoundRef"); }
		}
		private string _dataBound = null;

		/// <summary>
		/// CellStyleKeyRequestedRef follows the same split, with the field _cellStyleKeyRequested
		/// and the dirty key "CellStyleKeyRequestedRef". Null is stored and marked like any other
		/// value.
		/// </summary>
		[NativeProperty]
		[ClientName("cellStyleKeyRequestedRef")]
		public string CellStyleKeyRequestedRef
		{
			get { return _cellStyleKeyRequested; }
			set { _cellStyleKeyRequested = value; MarkDirty("CellStyleKeyRequestedRef"); }
		}
		private string _cellStyleKeyRequested = null;
	}
}
