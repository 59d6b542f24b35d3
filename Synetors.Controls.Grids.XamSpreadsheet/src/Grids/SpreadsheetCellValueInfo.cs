/*
 * Describes how the value of one cell or merged range is laid out and drawn. It holds the brush
 * and formatted text, the row, column and version the value was read from, the covered cell range,
 * and the columns the value spans or is clipped to. It also holds indents, rotation, alignments
 * and accounting underline data. Eight boolean settings are packed into one byte of flags, behind
 * properties that call GetFlag and SetFlag. The debugger display shows the covered range followed
 * by the value.
 */
using System;
using Synetors.Documents.Excel;
using System.Windows.Media;
using System.Diagnostics;

namespace Synetors.Controls.Grids
{
	[DebuggerDisplay("[{StartRowIndex},{StartColumnIndex}-{EndRowIndex},{EndColumnIndex}] {Value}")]
	internal class SpreadsheetCellValueInfo
	{
		#region ForgroundBrush
		internal Brush ForegroundBrush; 
		#endregion // ForgroundBrush

		#region FormattedText
		internal SpreadsheetText FormattedText; 
		#endregion // FormattedText

		#region RowWithValue
		
		/// <summary>
		/// The row whose value was set
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> this row may have whose value was used to initialize this instance but may be null.</para>
		/// </remarks>
		internal WorksheetRow RowWithValue;
		#endregion // RowWithValue

		#region ColumnIndexForValue
		
		/// <summary>
		/// The column whose value was used when the associated data object was initialize
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> in the case of cell comment indicator, the correct column index may actually be greater than this value</para>
		/// </remarks>
		internal short ColumnIndexForValue;
		#endregion // ColumnIndexForValue

		#region CellValueVersion

		/// <summary>
		/// Reflects the version of the cell when the associated data object was initialized
		/// </summary>
		internal int CellValueVersion;
		#endregion // CellValueVersion	

		#region StartColumnIndex
		/// <summary>
		/// Row indexes here are int while column indexes are short, as with ColumnIndexForValue;
		/// the Start and End pairs give the covered cell range.
		/// </summary>
		internal short StartColumnIndex; 
		#endregion // StartColumnIndex

		#region StartRowIndex
		internal int StartRowIndex;
		#endregion // StartRowIndex

		#region EndColumnIndex
		internal short EndColumnIndex;
		#endregion // EndColumnIndex

		#region EndRowIndex
		internal int EndRowIndex;
		#endregion // EndRowIndex

		#region Value
		internal object Value;
		#endregion // Value

		#region Rotation
		internal short Rotation;
		#endregion // Rotation

		#region ValueStartColumnIndex
		/// <summary>
		/// These are kept apart from StartColumnIndex and EndColumnIndex, so the columns the value
		/// spans can differ from the covered range.
		/// </summary>
		internal short ValueStartColumnIndex;
		#endregion // ValueStartColumnIndex

		#region ValueEndColumnIndex
		internal short ValueEndColumnIndex;
		#endregion // ValueEndColumnIndex

		#region ClipStartColumnIndex
		/// <summary>
		/// Nullable, so each clip bound can be left unset independently of the value span.
		/// </summary>
		internal short? ClipStartColumnIndex;
		#endregion // ClipStartColumnIndex

		#region ClipEndColumnIndex
		internal short? ClipEndColumnIndex;
		#endregion // ClipEndColumnIndex

		#region BottomIndent
		internal short BottomIndent;
		#endregion // BottomIndent

		#region TopIndent
		internal short TopIndent;
		#endregion // TopIndent

		#region LeftIndent
		internal short LeftIndent;
		#endregion // LeftIndent

		#region RightIndent
		internal short RightIndent;
		#endregion // RightIndent

		#region HorizontalAlignment
		internal HorizontalCellAlignment HorizontalAlignment;
		#endregion // HorizontalAlignment

		#region VerticalAlignment
		internal VerticalCellAlignment VerticalAlignment;
		#endregion // VerticalAlignment

		#region UnderlineInfo
		/// <summary>
		/// An AccountingUnderlineInfo holding the thickness, single or double style, and whether
		/// the underline is clipped to the text area.
		/// </summary>
		internal AccountingUnderlineInfo UnderlineInfo; 
		#endregion // UnderlineInfo

		#region Flags

		#region IsMergedCell

		/// <summary>
		/// Each flag property reads or writes one bit of _flags and leaves the other seven bits
		/// untouched.
		/// </summary>
		internal bool IsMergedCell
		{
			get { return this.GetFlag(InternalFlags.IsMergedCell); }
			set { this.SetFlag(InternalFlags.IsMergedCell, value); }
		}
		#endregion // IsMergedCell

		#region ClipRows

		internal bool ClipRows
		{
			get { return this.GetFlag(InternalFlags.ClipRows); }
			set { this.SetFlag(InternalFlags.ClipRows, value); }
		} 
		#endregion // ClipRows

		#region ShrinkToFit

		internal bool ShrinkToFit
		{
			get { return this.GetFlag(InternalFlags.ShrinkToFit); }
			set { this.SetFlag(InternalFlags.ShrinkToFit, value); }
		}
		#endregion // ShrinkToFit

		#region ComputedWrapText

		internal bool ComputedWrapText
		{
			get { return this.GetFlag(InternalFlags.ComputedWrapText); }
			set { this.SetFlag(InternalFlags.ComputedWrapText, value); }
		}
		#endregion // ComputedWrapText

		#region WrapText

		internal bool WrapText
		{
			get { return this.GetFlag(InternalFlags.WrapText); }
			set { this.SetFlag(InternalFlags.WrapText, value); }
		}
		#endregion // WrapText

		#region HasHyperlink

		internal bool HasHyperlink
		{
			get { return this.GetFlag(InternalFlags.HasHyperlink); }
			set { this.SetFlag(InternalFlags.HasHyperlink, value); }
		}
		#endregion // HasHyperlink

		#region DisplaysHashes

		/// <summary>
		/// Indicates whether the hashes rendering is displayed
		/// </summary>
		internal bool DisplaysHashes
		{
			get { return this.GetFlag(InternalFlags.DisplaysHashes); }
			set { this.SetFlag(InternalFlags.DisplaysHashes, value); }
		}

		#endregion // DisplaysHashes	

		#region IsInvalidDate
		internal bool IsInvalidDateTime
		{
			get { return this.GetFlag(InternalFlags.IsInvalidDateTime); }
			set { this.SetFlag(InternalFlags.IsInvalidDateTime, value); }
		} 
		#endregion // IsInvalidDate

		#region InternalFlags enum

		/// <summary>
		/// Backed by byte and already using all eight bits from 1 to 1 &lt;&lt; 7, so a ninth flag
		/// would need a wider underlying type.
		/// </summary>
		[Flags]
		private enum InternalFlags : byte
		{
			IsMergedCell	= 1,
			ClipRows		= 1 << 1,
			ShrinkToFit		= 1 << 2,
			ComputedWrapText= 1 << 3,
			WrapText		= 1 << 4,
			HasHyperlink	= 1 << 5,
			DisplaysHashes	= 1 << 6,
			IsInvalidDateTime=1 << 7
		}  

		#endregion // InternalFlags enum

		#region OtherFlagMethods

		/// <summary>
		/// True when any bit of the mask is set in _flags; for the single-bit members here, that
		/// means the one named bit.
		/// </summary>
		private bool GetFlag(InternalFlags flag)
		{
			return (InternalFlags)0 != (_flags & flag);
		}

		/// <summary>
		/// Sets with OR and clears with AND-NOT. For example, starting from 0, setting WrapText
		/// gives 16, then setting ShrinkToFit gives 20, and then clearing WrapText leaves 4.
		/// </summary>
		private void SetFlag(InternalFlags flag, bool set)
		{
			if (set)
				_flags |= flag;
			else
				_flags &= ~flag;
		}

		#endregion // OtherFlagMethods

		/// <summary>
		/// Starts at zero, so every flag property reads false on a new instance.
		/// </summary>
		private InternalFlags _flags;

		#endregion // Flags
	}
}
