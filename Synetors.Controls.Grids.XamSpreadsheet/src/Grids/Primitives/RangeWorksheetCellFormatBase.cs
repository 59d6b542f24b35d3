/*
 * Presents the formatting of a range as one IWorksheetCellFormat whose values come from a cache
 * that is refreshed only when needed. Every read, including reads of the nested font object's
 * properties, goes through GetField. While the dirty flag is set, GetField asks the derived class
 * for a resolved format, falling back to the EmptyFormat singleton, and copies every value into
 * private fields. Writes never touch those fields: each setter wraps the matching proxy call in a
 * delegate and passes it, with a CellFormatValue tag, to the derived SetField. Dirty re-arms the
 * cache and raises one all-properties notification, and the Color-typed interface members convert
 * through the derived Workbook.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Synetors.Documents.Excel;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Grids.Primitives
{
	/// <summary>
	/// An abstract implementation of <see cref="IWorksheetCellFormat"/> that caches the resolved formatting of a range.
	/// </summary>
	internal abstract class RangeWorksheetCellFormatBase : PropertyChangeNotifierExtended, IWorksheetCellFormat
	{
		/// <summary>
		/// Starts true so that the first read of any property resolves the format. Only GetField
		/// clears it and only Dirty sets it again.
		/// </summary>
		private bool _isDirty = true;

		/// <summary>
		/// Cached resolved values. They are assigned only in SetFormattingImpl, so between two
		/// resolutions they keep showing the old state even after a setter has run.
		/// </summary>
		private HorizontalCellAlignment _alignment;
		private WorkbookColorInfo _bottomBorderColorInfo;
		private CellBorderLineStyle _bottomBorderStyle;
		private WorkbookColorInfo _diagonalBorderColorInfo;
		private DiagonalBorders _diagonalBorders;
		private CellBorderLineStyle _diagonalBorderStyle;
		private CellFill _fill;
		/// <summary>
		/// Holds the font-level cache. It shares this object's dirty flag, and SetFormattingImpl
		/// fills it, so one resolution refreshes both format and font.
		/// </summary>
		private RangeWorksheetCellFormatFont _font;
		private string _formatString;
		private int _indent;
		private WorkbookColorInfo _leftBorderColorInfo;
		private CellBorderLineStyle _leftBorderStyle;
		private ExcelDefaultableBoolean _locked;
		private WorkbookColorInfo _rightBorderColorInfo;
		private CellBorderLineStyle _rightBorderStyle;
		private int _rotation;
		private ExcelDefaultableBoolean _shrinkToFit;
		private WorkbookStyle _style;
		private WorkbookColorInfo _topBorderColorInfo;
		private CellBorderLineStyle _topBorderStyle;
		private VerticalCellAlignment _verticalAlignment;
		private ExcelDefaultableBoolean _wrapText;

		#region Constructor

		internal RangeWorksheetCellFormatBase()
		{
			// The font must exist before any property read, because SetFormattingImpl dereferences
			// it on the first resolution.
			_font = new RangeWorksheetCellFormatFont( this );
		}

		#endregion // Constructor

		#region Properties

		#region Public IWorksheetCellFormat Properties

		#region Alignment

		/// <summary>
		/// Gets or sets the horizontal alignment of the text.
		/// </summary>
		public HorizontalCellAlignment Alignment
		{
			// Reading through GetField with a ref to the backing field lets the refresh happen
			// first, so the returned value is the one just copied from the resolved format.
			get { return GetField( ref _alignment ); }
			// The delegate is applied to a WorksheetCellFormatProxy by the derived SetField. When
			// the proxy's owner is a RowColumnBase, the change is flagged SetFromRowColumn;
			// otherwise it uses None. Every other setter in this class repeats this pattern with
			// its own proxy method and CellFormatValue tag.
			set { SetField( delegate( WorksheetCellFormatProxy f, HorizontalCellAlignment v ) { f.SetAlignment( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Alignment ); }
		}

		#endregion // Alignment

		#region BottomBorderColorInfo

		/// <summary>
		/// Gets or sets the <see cref="WorkbookColorInfo"/> of this format.
		/// </summary>
		/// <seealso cref="IWorksheetCellFormat.BottomBorderColor"/>
		public WorkbookColorInfo BottomBorderColorInfo
		{
			get { return GetField( ref _bottomBorderColorInfo ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.SetBottomBorderColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.BottomBorderColor ); }
		}

		#endregion // BottomBorderColorInfo

		#region BottomBorderStyle

		/// <summary>
		/// Gets or sets the border style for the cell's bottom border.
		/// </summary>
		public CellBorderLineStyle BottomBorderStyle
		{
			get { return GetField( ref _bottomBorderStyle ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellBorderLineStyle v ) { f.SetBottomBorderStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.BottomBorderStyle ); }
		}

		#endregion // BottomBorderStyle

		#region DiagonalBorderColorInfo

		/// <summary>
		/// Gets or sets the <see cref="WorkbookColorInfo"/> of this format.
		/// </summary>
		/// <seealso cref="IWorksheetCellFormat.DiagonalBorderColor"/>
		public WorkbookColorInfo DiagonalBorderColorInfo
		{
			get { return GetField( ref _diagonalBorderColorInfo ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.SetDiagonalBorderColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.DiagonalBorderColor ); }
		}

		#endregion // DiagonalBorderColorInfo

		#region DiagonalBorders

		/// <summary>
		/// Gets or sets the borders that should be displayed when creting diagonal lines through the cell's content.
		/// </summary>
		public DiagonalBorders DiagonalBorders
		{
			get { return GetField( ref _diagonalBorders ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, DiagonalBorders v ) { f.SetDiagonalBorders( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.DiagonalBorders ); }
		}

		#endregion // DiagonalBorders

		#region DiagonalBorderStyle

		/// <summary>
		/// Gets or sets the border style for the cell's diagonal borders.
		/// </summary>
		public CellBorderLineStyle DiagonalBorderStyle
		{
			get { return GetField( ref _diagonalBorderStyle ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellBorderLineStyle v ) { f.SetDiagonalBorderStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.DiagonalBorderStyle ); }
		}

		#endregion // DiagonalBorderStyle

		#region Fill

		/// <summary>
		/// Gets or sets the interior pattern and colors of the cell.
		/// </summary>
		/// <remarks>
		/// <seealso cref="IWorksheetCellFormat.FillPattern"/>
		/// <seealso cref="IWorksheetCellFormat.FillPatternForegroundColor"/>
		/// <seealso cref="IWorksheetCellFormat.FillPatternBackgroundColor"/>
		/// </remarks>
		public CellFill Fill
		{
			get { return GetField( ref _fill ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellFill v ) { f.SetFill( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Fill ); }
		}

		#endregion // Fill

		#region Font

		/// <summary>
		/// Gets the collection of Excel font properties associated with this format.
		/// </summary>
		public IWorkbookFont Font
		{
			// Returns the same font instance every time. Its getters and setters route back into
			// this format's GetField and SetField rather than holding separate state.
			get { return _font; }
		}

		#endregion // Font

		#region FormatOptions

		/// <summary>
		/// Implemented explicitly, so it is reachable only through the interface.
		/// </summary>
		WorksheetCellFormatOptions IWorksheetCellFormat.FormatOptions
		{
			get
			{
				// Always reports All, whatever the resolved format contains.
				return WorksheetCellFormatOptions.All;
			}

			// The option set is fixed here, so any assignment throws NotSupportedException.
			set { throw new NotSupportedException(); }
		}

		#endregion // FormatOptions

		#region FormatString

		/// <summary>
		/// Gets or sets the cell's format string. 
		/// </summary>
		public string FormatString
		{
			get { return GetField( ref _formatString ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, string v ) { f.SetFormatString( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FormatString ); }
		}

		#endregion // FormatString

		#region Indent

		/// <summary>
		/// Gets or sets the indent level of the cell's content.
		/// </summary>
		public int Indent
		{
			get { return GetField( ref _indent ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, int v ) { f.SetIndent( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Indent ); }
		}

		#endregion // Indent

		#region IsDirty

		/// <summary>
		/// Lets callers tell whether the next property read will trigger a resolution.
		/// </summary>
		internal bool IsDirty
		{
			get { return _isDirty; }
		}

		#endregion // IsDirty

		#region LeftBorderColorInfo

		/// <summary>
		/// Gets or sets the <see cref="WorkbookColorInfo"/> of this format.
		/// </summary>
		/// <seealso cref="IWorksheetCellFormat.LeftBorderColor"/>
		public WorkbookColorInfo LeftBorderColorInfo
		{
			get { return GetField( ref _leftBorderColorInfo ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.SetLeftBorderColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.LeftBorderColor ); }
		}

		#endregion // LeftBorderColorInfo

		#region LeftBorderStyle

		/// <summary>
		/// Gets or sets the border style for the cell's left border.
		/// </summary>
		public CellBorderLineStyle LeftBorderStyle
		{
			get { return GetField( ref _leftBorderStyle ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellBorderLineStyle v ) { f.SetLeftBorderStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.LeftBorderStyle ); }
		}

		#endregion // LeftBorderStyle

		#region Locked

		/// <summary>
		/// Gets or sets whether the cell may be edited when protection is turned on in a worksheet.
		/// </summary>
		public ExcelDefaultableBoolean Locked
		{
			get { return GetField( ref _locked ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.SetLocked( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Locked ); }
		}

		#endregion // Locked

		#region RightBorderColorInfo

		/// <summary>
		/// Gets or sets the <see cref="WorkbookColorInfo"/> of this format.
		/// </summary>
		/// <seealso cref="IWorksheetCellFormat.RightBorderColor"/>
		public WorkbookColorInfo RightBorderColorInfo
		{
			get { return GetField( ref _rightBorderColorInfo ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.SetRightBorderColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.RightBorderColor ); }
		}

		#endregion // RightBorderColorInfo

		#region RightBorderStyle

		/// <summary>
		/// Gets or sets the border style for the cell's right border.
		/// </summary>
		public CellBorderLineStyle RightBorderStyle
		{
			get { return GetField( ref _rightBorderStyle ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellBorderLineStyle v ) { f.SetRightBorderStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.RightBorderStyle ); }
		}

		#endregion // RightBorderStyle

		#region Rotation

		/// <summary>
		/// Gets or sets the rotation direction and rotation of the text within the cell.
		/// </summary>
		public int Rotation
		{
			get { return GetField( ref _rotation ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, int v ) { f.SetRotation( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Rotation ); }
		}

		#endregion // Rotation

		#region ShrinkToFit

		/// <summary>
		/// Gets or sets whether the text in the specified cell should be shrunk to fit the column width.
		/// </summary>
		public ExcelDefaultableBoolean ShrinkToFit
		{
			get { return GetField( ref _shrinkToFit ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.SetShrinkToFit( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.ShrinkToFit ); }
		}

		#endregion // ShrinkToFit

		#region Style

		/// <summary>
		/// Gets or sets the specified cell's style.
		/// </summary>
		public WorkbookStyle Style
		{
			get { return GetField( ref _style ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookStyle v ) { f.SetStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.Style ); }
		}

		#endregion // Style

		#region TopBorderColorInfo

		/// <summary>
		/// Gets or sets the <see cref="WorkbookColorInfo"/> of this format.
		/// </summary>
		/// <seealso cref="IWorksheetCellFormat.TopBorderColor"/>
		public WorkbookColorInfo TopBorderColorInfo
		{
			get { return GetField( ref _topBorderColorInfo ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.SetTopBorderColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.TopBorderColor ); }
		}

		#endregion // TopBorderColorInfo

		#region TopBorderStyle

		/// <summary>
		/// Gets or sets the border style for the cell's top border.
		/// </summary>
		public CellBorderLineStyle TopBorderStyle
		{
			get { return GetField( ref _topBorderStyle ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, CellBorderLineStyle v ) { f.SetTopBorderStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.TopBorderStyle ); }
		}

		#endregion // TopBorderStyle

		#region VerticalAlignment

		/// <summary>
		/// Gets or sets the vertical alignment of the text.
		/// </summary>
		/// <value>
		/// The vertical alignment.
		/// </value>
		public VerticalCellAlignment VerticalAlignment
		{
			get { return GetField( ref _verticalAlignment ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, VerticalCellAlignment v ) { f.SetVerticalAlignment( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.VerticalAlignment ); }
		}

		#endregion // VerticalAlignment

		#region WrapText

		/// <summary>
		/// Gets or sets the cell content can wrap in the cell.
		/// </summary>
		public ExcelDefaultableBoolean WrapText
		{
			get { return GetField( ref _wrapText ); }
			set { SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.SetWrapText( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.WrapText ); }
		}

		#endregion // WrapText

		#endregion // Public IWorksheetCellFormat Properties

		#region Private/Internal Properties

		#region Workbook

		/// <summary>
		/// Supplies the workbook that ToColor passes along when converting color infos into Color
		/// values; EmptyFormat returns null here.
		/// </summary>
		internal abstract Workbook Workbook { get; }

		#endregion // Workbook

		#endregion // Private/Internal Properties

		#endregion // Properties

		#region Methods

		#region Public IWorksheetCellFormat Methods

		#region SetBorders

		/// <summary>
		/// Applies the given borders, border color and border style to this format.
		/// </summary>
		public abstract void SetBorders( SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle );

		#endregion // SetBorders

		#region SetFormatting

		/// <summary>
		/// Applies all formatting from the source IWorksheetCellFormat to this RangeCellFormat.
		/// </summary>
		/// <param name="source"></param>
		public void SetFormatting( IWorksheetCellFormat source )
		{
			// Routes a whole-format copy through the same SetField path as single properties. It
			// is tagged AllProperties, and the proxy's own SetFormatting does the copying.
			SetField( delegate( WorksheetCellFormatProxy f, IWorksheetCellFormat v ) { f.SetFormatting( v ); }, source, CellFormatValue.AllProperties ); 
		}

		#endregion // SetFormatting

		#endregion // Public IWorksheetCellFormat Methods

		#region Internal/Private Methods

		#region Dirty

		/// <summary>
		/// Only the transition from clean to dirty does anything. Repeated calls while already
		/// dirty raise no further notifications. A call with false marks the cache silently, and
		/// later calls with true stay silent until some read has resolved the format again.
		/// </summary>
		internal void Dirty( bool sendChangeNotification = true )
		{
			if ( !_isDirty )
			{
				_isDirty = true;

				if ( sendChangeNotification )
					SendChangeNotification();
			}
		}

		#endregion // Dirty

		#region SendChangeNotification

		internal void SendChangeNotification()
		{
			// An empty property name is the INotifyPropertyChanged convention for "all properties
			// changed". Listeners therefore re-read everything, and that re-read triggers the
			// pending resolution.
			OnPropertyChanged( string.Empty );
		}

		#endregion // SendChangeNotification

		/// <summary>
		/// Refreshes all cached values at once, then returns the requested one. The font object
		/// also calls this method for its own fields.
		/// </summary>
		private T GetField<T>( ref T member )
		{
			if ( _isDirty )
			{
				// The flag is cleared before resolving so that getters reached during the copy do
				// not start another resolution. For EmptyFormat, which resolves to itself,
				// SetFormattingImpl reads this.Alignment, which calls GetField again, finds the
				// flag cleared, and returns the field instead of recursing. If resolution throws,
				// the flag stays cleared and later reads return the cached values without
				// retrying.
				_isDirty = false;

				// A null resolved format falls back to the singleton, whose values are all type
				// defaults. For example, Indent and Rotation become 0 and FormatString becomes
				// null.
				IWorksheetCellFormat resolvedFormat = GetResolvedFormat() ?? EmptyFormat.Instance;
				SetFormattingImpl( resolvedFormat );
			}

			return member;
		}
		/// <summary>
		/// May return null; GetField handles that by substituting EmptyFormat.Instance.
		/// </summary>
		protected abstract IWorksheetCellFormat GetResolvedFormat();

		/// <summary>
		/// Receives the proxy action, the new value and a tag for the affected property; applying
		/// it is left to the derived class. This class's cached fields are private, so a derived
		/// class can refresh them only by calling Dirty so that the next read resolves again.
		/// </summary>
		protected abstract void SetField<T>( Action<WorksheetCellFormatProxy, T> setter, T value, CellFormatValue property );

		private void SetFormattingImpl( IWorksheetCellFormat source )
		{
			// From GetField the source is never null because of the fallback; the check guards any
			// other caller.
			CoreUtilities.ValidateNotNull( source, "source" );

			// Copies all 21 format-level values. Each read from the source may itself resolve that
			// source first.
			_alignment = source.Alignment;
			_bottomBorderColorInfo = source.BottomBorderColorInfo;
			_bottomBorderStyle = source.BottomBorderStyle;
			_diagonalBorderColorInfo = source.DiagonalBorderColorInfo;
			_diagonalBorders = source.DiagonalBorders;
			_diagonalBorderStyle = source.DiagonalBorderStyle;
			_fill = source.Fill;
			_formatString = source.FormatString;
			_indent = source.Indent;
			_leftBorderColorInfo = source.LeftBorderColorInfo;
			_leftBorderStyle = source.LeftBorderStyle;
			_locked = source.Locked;
			_rightBorderColorInfo = source.RightBorderColorInfo;
			_rightBorderStyle = source.RightBorderStyle;
			_rotation = source.Rotation;
			_shrinkToFit = source.ShrinkToFit;
			_style = source.Style;
			_topBorderColorInfo = source.TopBorderColorInfo;
			_topBorderStyle = source.TopBorderStyle;
			_verticalAlignment = source.VerticalAlignment;
			_wrapText = source.WrapText;

			// Font values are copied in the same pass, so after one resolution the format and its
			// font reflect the same source.
			_font.SetFontFormattingImpl( source.Font );
		}

		private Color ToColor( WorkbookColorInfo colorInfo )
		{
			// Uses the resolved color info and the derived workbook. For EmptyFormat the workbook
			// passed is null.
			return WorkbookFontSnapshot.ToColor( colorInfo, this.Workbook );
		}

		internal static WorkbookColorInfo ToColorInfo( Color color )
		{
			// The color goes through Utilities.RemoveAlphaChannel before it is converted.
			color = Utilities.RemoveAlphaChannel( color );
			// Static, so the nested font class reuses it for its own Color setter.
			return Utilities.ToColorInfo( color );
		}

		#endregion // Internal/Private Methods

		#endregion // Methods

		#region IWorksheetCellFormat Members

		#region BottomBorderColor

		/// <summary>
		/// Reads through BottomBorderColorInfo, so the cache is refreshed first if it is dirty.
		/// Writes convert the Color and go through that property's setter, and so through SetField.
		/// The left, right, top and diagonal color members follow the same pattern.
		/// </summary>
		Color IWorksheetCellFormat.BottomBorderColor
		{
			get { return this.ToColor( this.BottomBorderColorInfo ); }
			set { this.BottomBorderColorInfo = ToColorInfo( value ); }
		}

		#endregion // BottomBorderColor

		#region DiagonalBorderColor

		Color IWorksheetCellFormat.DiagonalBorderColor
		{
			get { return this.ToColor( this.DiagonalBorderColorInfo ); }
			set { this.DiagonalBorderColorInfo = ToColorInfo( value ); }
		}

		#endregion // DiagonalBorderColor

		#region DoesReverseColorsForSolidFill

		/// <summary>
		/// Constant true. It is passed to every fill helper below, so fill colors are handled under
		/// the reversed-color treatment for solid fills.
		/// </summary>
		private bool DoesReverseColorsForSolidFill
		{
			get { return true; }
		}

		#endregion // DoesReverseColorsForSolidFill

		#region FillPattern

		FillPatternStyle IWorksheetCellFormat.FillPattern
		{
			// The pattern is not stored separately; it is derived on each read from the cached
			// Fill.
			get { return WorksheetCellFormatData.GetFillPattern( this.Fill, this ); }
			// Builds a new CellFill from the current Fill and the requested pattern, then assigns
			// it through Fill. The change therefore reaches SetField tagged CellFormatValue.Fill
			// rather than as a separate pattern value.
			set { this.Fill = WorksheetCellFormatData.UpdateFillPattern( this.Fill, value, this, this.DoesReverseColorsForSolidFill ); }
		}

		#endregion // FillPattern

		#region FillPatternBackgroundColor

		Color IWorksheetCellFormat.FillPatternBackgroundColor
		{
			// The true argument selects the background color, in contrast with false in the
			// foreground member. The resulting color info is converted through ToColor with the
			// derived workbook.
			get { return this.ToColor( WorksheetCellFormatData.GetFileFormatFillPatternColor( this.Fill, true, false, this, DoesReverseColorsForSolidFill ) ); }
			// Produces an updated CellFill carrying the new background color and writes it back
			// through Fill, so the other fill settings present in the current Fill are carried
			// into the new one.
			set { this.Fill = WorksheetCellFormatData.UpdatedFillPatternColor( this.Fill, value, true, DoesReverseColorsForSolidFill ); }
		}

		#endregion // FillPatternBackgroundColor

		#region FillPatternForegroundColor

		Color IWorksheetCellFormat.FillPatternForegroundColor
		{
			// Same as the background member, but with false selecting the foreground color.
			get { return this.ToColor( WorksheetCellFormatData.GetFileFormatFillPatternColor( this.Fill, false, false, this, DoesReverseColorsForSolidFill ) ); }
			set { this.Fill = WorksheetCellFormatData.UpdatedFillPatternColor( this.Fill, value, false, DoesReverseColorsForSolidFill ); }
		}

		#endregion // FillPatternForegroundColor

		#region LeftBorderColor

		Color IWorksheetCellFormat.LeftBorderColor
		{
			get { return this.ToColor( this.LeftBorderColorInfo ); }
			set { this.LeftBorderColorInfo = ToColorInfo( value ); }
		}

		#endregion // LeftBorderColor

		#region RightBorderColor

		Color IWorksheetCellFormat.RightBorderColor
		{
			get { return this.ToColor( this.RightBorderColorInfo ); }
			set { this.RightBorderColorInfo = ToColorInfo( value ); }
		}

		#endregion // RightBorderColor

		#region TopBorderColor

		Color IWorksheetCellFormat.TopBorderColor
		{
			get { return this.ToColor( this.TopBorderColorInfo ); }
			set { this.TopBorderColorInfo = ToColorInfo( value ); }
		}

		#endregion // TopBorderColor

		#endregion // IWorksheetCellFormat Members

		/// <summary>
		/// Stands in when a range has no resolved format. It resolves to itself, and its fields are
		/// never assigned except from themselves, so every value it reports is the type default.
		/// </summary>
		internal class EmptyFormat : RangeWorksheetCellFormatBase
		{
			/// <summary>
			/// A single shared instance. Its first read resolves it against itself and clears its
			/// dirty flag; later reads go straight to the fields.
			/// </summary>
			internal static readonly IWorksheetCellFormat Instance = new EmptyFormat();

			private EmptyFormat()
			{}

			internal override Workbook Workbook
			{
				// Color conversions on this format receive no workbook.
				get { return null; }
			}

			protected override IWorksheetCellFormat GetResolvedFormat()
			{
				// Returning itself rather than null keeps GetField from substituting
				// EmptyFormat.Instance for the singleton itself.
				return this;
			}

			public override void SetBorders( SpreadsheetCellRangeBorders borders, WorkbookColorInfo borderColor, CellBorderLineStyle borderStyle )
			{
				// The empty format is read-only, so border changes are rejected.
				throw new NotSupportedException();
			}

			protected override void SetField<T>( Action<WorksheetCellFormatProxy, T> setter, T value, CellFormatValue property )
			{
				// Rejecting here blocks every write path, including each property setter,
				// SetFormatting and the font setters. All of them funnel into SetField.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Exposes the font part of the range format. Its fields are cached and refreshed by the
		/// owning format, which also performs its writes.
		/// </summary>
		private class RangeWorksheetCellFormatFont : PropertyChangeNotifier, IWorkbookFont
		{
			private ExcelDefaultableBoolean _bold;
			private WorkbookColorInfo _colorInfo;
			private int _height;
			private ExcelDefaultableBoolean _italic;
			private string _name;
			private ExcelDefaultableBoolean _strikeout;
			private FontSuperscriptSubscriptStyle _superscriptSubscriptStyle;
			private FontUnderlineStyle _underlineStyle;
			/// <summary>
			/// The owning format. Supplies the dirty flag, the resolution logic, SetField and the
			/// workbook used for color conversion.
			/// </summary>
			private RangeWorksheetCellFormatBase _format;

			internal RangeWorksheetCellFormatFont( RangeWorksheetCellFormatBase format )
			{
				// A font without an owner could neither resolve nor apply changes, so construction
				// fails fast.
				CoreUtilities.ValidateNotNull( format );

				_format = format;
			}

			#region Color

			/// <summary>
			/// Converts through the owner's ToColor, which needs the owner's workbook, after
			/// reading ColorInfo through the shared cache.
			/// </summary>
			Color IWorkbookFont.Color
			{
				get { return _format.ToColor( this.ColorInfo ); }
				set { this.ColorInfo = RangeWorksheetCellFormatBase.ToColorInfo( value ); }
			}

			#endregion // Color

			#region Bold

			public ExcelDefaultableBoolean Bold
			{
				// Calls the owner's GetField, so reading a font property can refresh the whole
				// format, not just the font fields.
				get { return _format.GetField( ref _bold ); }
				// Applies the change to the proxy's FontInternal and tags it as a font property.
				// The Owner check and options follow the same pattern as the format-level setters.
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.FontInternal.SetBold( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontBold ); }
			}

			#endregion // Bold

			#region ColorInfo

			public WorkbookColorInfo ColorInfo
			{
				get { return _format.GetField( ref _colorInfo ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, WorkbookColorInfo v ) { f.FontInternal.SetColorInfo( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontColor ); }
			}

			#endregion // ColorInfo

			#region Height

			public int Height
			{
				get { return _format.GetField( ref _height ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, int v ) { f.FontInternal.SetHeight( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontHeight ); }
			}

			#endregion // Height

			#region Italic

			public ExcelDefaultableBoolean Italic
			{
				get { return _format.GetField( ref _italic ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.FontInternal.SetItalic( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontItalic ); }
			}

			#endregion // Italic

			#region Name

			public string Name
			{
				get { return _format.GetField( ref _name ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, string v ) { f.FontInternal.SetName( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontName ); }
			}

			#endregion // Name

			#region Strikeout

			public ExcelDefaultableBoolean Strikeout
			{
				get { return _format.GetField( ref _strikeout ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, ExcelDefaultableBoolean v ) { f.FontInternal.SetStrikeout( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontStrikeout ); }
			}

			#endregion // Strikeout

			#region SuperscriptSubscriptStyle

			public FontSuperscriptSubscriptStyle SuperscriptSubscriptStyle
			{
				get { return _format.GetField( ref _superscriptSubscriptStyle ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, FontSuperscriptSubscriptStyle v ) { f.FontInternal.SetSuperscriptSubscriptStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontSuperscriptSubscriptStyle ); }
			}

			#endregion // SuperscriptSubscriptStyle

			#region UnderlineStyle

			public FontUnderlineStyle UnderlineStyle
			{
				get { return _format.GetField( ref _underlineStyle ); }
				set { _format.SetField( delegate( WorksheetCellFormatProxy f, FontUnderlineStyle v ) { f.FontInternal.SetUnderlineStyle( v, true, ( f.Owner is RowColumnBase ) ? CellFormatValueChangedOptions.SetFromRowColumn : CellFormatValueChangedOptions.None ); }, value, CellFormatValue.FontUnderlineStyle ); }
			}

			#endregion // UnderlineStyle

			#region SetFontFormatting

			public void SetFontFormatting( IWorkbookFont source )
			{
				// Copies an entire font in one SetField call tagged AllFontProperties. Unlike the
				// single-property setters, it goes through the proxy's Font rather than
				// FontInternal.
				_format.SetField( delegate( WorksheetCellFormatProxy f, IWorkbookFont v ) { f.Font.SetFontFormatting( v ); }, source, CellFormatValue.AllFontProperties ); 
			}

			#endregion // SetFontFormatting

			#region SetFontFormattingImpl

			/// <summary>
			/// Called only while the owner is resolving. It writes the eight cached font fields
			/// directly, bypassing SetField, so no proxy is touched and no notification is raised.
			/// </summary>
			internal void SetFontFormattingImpl( IWorkbookFont source )
			{
				CoreUtilities.ValidateNotNull( source, "source" );

				_bold = source.Bold;
				_colorInfo = source.ColorInfo;
				_height = source.Height;
				_italic = source.Italic;
				_name = source.Name;
				_strikeout = source.Strikeout;
				_superscriptSubscriptStyle = source.SuperscriptSubscriptStyle;
				_underlineStyle = source.UnderlineStyle;
			}

			#endregion // SetFontFormattingImpl
		}
	}
}
