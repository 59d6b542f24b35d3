/*
 * Static helpers that connect the spreadsheet workbook model to WPF rendering and editing. The
 * helpers turn cell fills, border styles, shape fills and outlines, fonts and formatted strings
 * into frozen brushes, pens, text run properties and flow-document paragraphs, and map edited flow
 * content, brushes and decorations back into workbook values. Solid brushes are kept in per-thread
 * caches that CreateBrush(Color), GetFormatColorBrush and the pattern and gradient builders all
 * draw from, so the same color yields the same frozen brush on a thread. Border comparisons go
 * through one shared ranking table. Both paragraph builders feed CreateRuns through an
 * IRunAdapter, so a single routine splits text at line breaks and applies the formatting of either
 * run kind. The rest are small conversions between units, enums, addresses and the change
 * descriptions used for undo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Text;
using System.Windows.Documents;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using Synetors.Documents.Excel.CalcEngine;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Stateless apart from the lazily built caches below; every member is static and most take all
	/// their inputs as arguments.
	/// </summary>
	internal static class SpreadsheetUtilities
	{
		#region Static Variables

		/// <summary>
		/// Rank of each border line style, indexed by the style's integer value and built once.
		/// GetBorderLineStyle and GetBorderWeight both read it, so a change here changes which
		/// border wins where two cells meet.
		/// </summary>
		private static readonly int[] _cellBorderOrder = CreateCellBoderOrderArray();

		/// <summary>
		/// Lookup from a built-in format string index to its category. GetBuiltInCellFormatCategory
		/// reads it, and any index not present counts as Custom.
		/// </summary>
		private static Dictionary<int, ExcelCellFormatCategory> _builtInCellFormatCategoryTable = CreateBuiltInCellFormatCategoryTable();

		/// <summary>
		/// Shared converter that GetFontName uses to turn a FontFamily into its name string.
		/// </summary>
		private static readonly TypeConverter FontFamilyConverter = new FontFamilyConverter();
		
		#endregion // Static Variables

		#region Constants

		/// <summary>
		/// Marker value meaning that no format index is preferred.
		/// </summary>
		internal const int NoPreferredFormatIndex = -1;

		internal const int MinHeaderIndexForMeasure = 100;

		/// <summary>
		/// Fixed amount of padding added to header measurements.
		/// </summary>
		internal const double ExtraHeaderPadding = 3;

		/// <summary>
		/// Size multiplier for subscript and superscript text.
		/// FormattedFontRunAdapter.GetFontFactor returns it, so a run 20 pixels high is sized 20 ×
		/// 0.66 = 13.2 when raised or lowered.
		/// </summary>
		internal const double SubscriptSuperscriptFontFactor = 0.66;

		#endregion // Constants

		#region Members

		/// <summary>
		/// Thread-static, so each thread has its own dictionary. A field initializer would run only
		/// once and leave other threads with null, which is why GetFormatColorBrush creates the
		/// dictionary on first use.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<string, Brush> _formatColorBrushes;

		/// <summary>
		/// Per-thread cache of frozen solid brushes keyed by color, filled lazily by
		/// CreateBrush(Color) for the same thread-static reason as the field above.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<Color, Brush> _brushes;

		#endregion // Members

		#region Methods

		#region Internal Methods

		/// <summary>
		/// Forwards to the notifier. The useWeakReference flag is passed through unchanged, so the
		/// notifier decides how the listener is held.
		/// </summary>
		internal static void AddListener( ISupportPropertyChangeNotifications notifier, IPropertyChangeListener listener, bool useWeakReference )
		{
			notifier.AddListener( listener, useWeakReference );
		}

		/// <summary>
		/// Returns true only for a non-empty string made entirely of '#'. For example "###" gives
		/// true, while "" and "#1#" give false.
		/// </summary>
		internal static bool AreAllHashes(string displayText)
		{
			if (string.IsNullOrEmpty(displayText))
				return false;

			for (int i = 0, count = displayText.Length; i < count; i++)
				if ('#' != displayText[i])
					return false;

			return true;
		}


		/// <summary>
		/// Each worksheet that is visible but has no selected tab makes the result false. Hidden
		/// sheets are ignored, and a null workbook or one with no sheets gives true.
		/// </summary>
		internal static bool AreAllVisibleSheetsSelected(Workbook wb)
		{
			if (wb != null)
				foreach (var ws in wb.Worksheets)
				{
					var displayOptions = ws.DisplayOptions;

					// If a visible sheet is not selected then return false
					if (!displayOptions.IsTabSelected && ( displayOptions.Visibility == WorksheetVisibility.Visible))
						return false;
				}

			return true;
		}

		/// <summary>
		/// Images and shape groups can always be drawn. Any other shape needs a 2007 type whose
		/// ToString name is found in the predefined shape table, and a shape without such a type
		/// cannot be drawn.
		/// </summary>
		internal static bool CanRenderShape(WorksheetShape shape)
		{
			if (shape is WorksheetImage)
				return true;

			if (shape is WorksheetShapeGroup)
				return true;

			if (shape.Type2007 != null)
				return PredefinedShapes.Instance.GetShape(shape.Type2007.ToString()) != null;

			return false;
		}

		/// <summary>
		/// Steps a font size up or down through a fixed ladder of allowed sizes. Sizes below the
		/// ladder can only grow to its lowest entry, and sizes above it can only shrink to its
		/// highest.
		/// </summary>
		internal static int ChangeFontSize(int currentSize, bool increase)
		{
			// MIN and MAX are the two ends of the ladder. The array below must stay sorted in
			// ascending order, because Array.BinarySearch depends on that.
			const int MIN = 160;
			const int MAX = 1440;

			// Starts as the unchanged size, so every case that does not assign a new value returns
			// the input as it was.
			var value = currentSize;

			// these are the discreet values from excel that we'll use
			int[] sizes = new int[]
				{
					MIN,
					180,
					200,
					220,
					240,
					280,
					320,
					360,
					400,
					440,
					480,
					520,
					560,
					720,
					960,
					MAX,
				};

			// see where the current font size is in that list
			var pos = Array.BinarySearch(sizes, currentSize);

			// if it's not in there then it lies between two existing values
			if (pos < 0)
			{
				// A miss returns the bitwise complement of the insertion point. For example
				// currentSize 250 gives ~5, so pos becomes 5, the index of 280. Increasing then
				// returns 280 and decreasing returns sizes[4] = 240.
				pos = ~pos;

				// An insertion point of 0 means the size is below 160: increasing snaps up to 160
				// and decreasing leaves it alone. An insertion point equal to the length means it
				// is above 1440: decreasing snaps down to 1440 and increasing leaves it alone.
				if (pos == 0)
					value = increase ? sizes[0] : currentSize;
				else if (pos == sizes.Length)
					value = increase ? currentSize : sizes[pos - 1];
				else
					value = increase ? sizes[pos] : sizes[pos - 1];
			}
			else
			{
				// An exact hit moves one step, for example 220 goes to 240 or 200. At the ends
				// (160 going down, 1440 going up) value keeps the current size.
				if (!increase && pos > 0)
					value = sizes[pos - 1];
				else if(increase && pos < sizes.Length - 1)
					value = sizes[pos + 1];
			}

			return value;
		}

		
		/// <summary>
		/// Linear scan that stops at the first range containing the value, with both ends counted
		/// as inside. An empty list returns false.
		/// </summary>
		internal static bool Contains<T>(IList<Range<T>> ranges, T value) where T : struct, IComparable<T>, IEquatable<T>
		{
			for (var i = 0; i < ranges.Count; i++)
				if (ranges[i].ContainsInclusive(value))
					return true;

			return false;
		} 

		/// <summary>
		/// The pixel value is rounded first, with midpoints going away from zero, and only then
		/// multiplied, so the result is always a whole multiple of TWIPS_PER_LOGICAL_PIXEL. For
		/// example 2.5 pixels becomes 3 × TWIPS_PER_LOGICAL_PIXEL.
		/// </summary>
		internal static int ConvertLogicalPixelsToTwips(double pixels)
		{
			return (int)MathUtilities.MidpointRoundingAwayFromZero(pixels) * SpreadsheetControl.TWIPS_PER_LOGICAL_PIXEL;
		}
		/// <summary>
		/// Divides in floating point so that fractional pixels are kept. The overloads for double
		/// and long below work the same way.
		/// </summary>
		internal static double ConvertTwipsToLogicalPixels(int twips)
		{
			return (double)twips / (double)SpreadsheetControl.TWIPS_PER_LOGICAL_PIXEL;
		}
		internal static double ConvertTwipsToLogicalPixels(double twips)
		{
			return twips / (double)SpreadsheetControl.TWIPS_PER_LOGICAL_PIXEL;
		}
		internal static double ConvertTwipsToLogicalPixels(long twips)
		{
			return twips / (double)SpreadsheetControl.TWIPS_PER_LOGICAL_PIXEL;
		}

		/// <summary>
		/// Fills the category lookup. Each index is assigned only once, and indexes that are not
		/// listed fall back to Custom in GetBuiltInCellFormatCategory.
		/// </summary>
		private static Dictionary<int, ExcelCellFormatCategory> CreateBuiltInCellFormatCategoryTable()
		{
			Dictionary<int, ExcelCellFormatCategory> table = new Dictionary<int, ExcelCellFormatCategory>();

			table[0] = ExcelCellFormatCategory.General;
			table[49] = ExcelCellFormatCategory.Text;

			foreach (int value in new int[] { 1, 2, 3, 4, 37, 38, 39, 40 })
			{
				table[value] = ExcelCellFormatCategory.Number;
			}

			foreach (int value in new int[] { 5, 6, 7, 8 })
			{
				table[value] = ExcelCellFormatCategory.Currency;
			}

			foreach (int value in new int[] { 41, 42, 43, 44 })
			{
				table[value] = ExcelCellFormatCategory.Accounting;
			}

			foreach (int value in new int[] { 9, 10 })
			{
				table[value] = ExcelCellFormatCategory.Percentage;
			}

			foreach (int value in new int[] { 11, 48 })
			{
				table[value] = ExcelCellFormatCategory.Scientific;
			}

			foreach (int value in new int[] { 12, 13 })
			{
				table[value] = ExcelCellFormatCategory.Fraction;
			}

			foreach (int value in new int[] { 18, 19, 20, 21, 45, 46, 47 })
			{
				table[value] = ExcelCellFormatCategory.Time;
			}

			foreach (int value in new int[] { 14, 15, 16, 17, 22 })
			{
				table[value] = ExcelCellFormatCategory.Date;
			}

			return table;
		}

		/// <summary>
		/// The array length of 14 is tied to the largest style value stored here. A style whose
		/// integer value is 14 or more would throw on these writes, which is why the readers clamp
		/// such styles first.
		/// </summary>
		private static int[] CreateCellBoderOrderArray()
		{
			int[] boderOrder = new int[14];

			// Higher numbers rank heavier. None ranks lowest at 0 and Double ranks highest at 13,
			// so a double border beats a thick one where they meet.
			boderOrder[(int)CellBorderLineStyle.None] = 0;
			boderOrder[(int)CellBorderLineStyle.Hair] = 1;
			boderOrder[(int)CellBorderLineStyle.DashDotDot] = 2;
			boderOrder[(int)CellBorderLineStyle.DashDot] = 3;
			boderOrder[(int)CellBorderLineStyle.Dotted] = 4;
			boderOrder[(int)CellBorderLineStyle.Dashed] = 5;
			boderOrder[(int)CellBorderLineStyle.Thin] = 6;
			boderOrder[(int)CellBorderLineStyle.MediumDashDotDot] = 7;
			boderOrder[(int)CellBorderLineStyle.SlantedDashDot] = 8;
			boderOrder[(int)CellBorderLineStyle.MediumDashDot] = 9;
			boderOrder[(int)CellBorderLineStyle.MediumDashed] = 10;
			boderOrder[(int)CellBorderLineStyle.Medium] = 11;
			boderOrder[(int)CellBorderLineStyle.Thick] = 12;
			boderOrder[(int)CellBorderLineStyle.Double] = 13;

			return boderOrder;
		}

		/// <summary>
		/// Describes a merged region as a single value cell. The value comes from the region
		/// itself, and the row and column that hold it are the region's top row and first column.
		/// </summary>
		internal static SpreadsheetCellValueInfo CreateCellInfo(WorksheetMergedCellsRegion region)
		{
			var address = region.Address;

			return new SpreadsheetCellValueInfo()
			{
                StartColumnIndex = address.FirstColumnIndex,
                StartRowIndex = address.FirstRowIndex,
                EndColumnIndex = address.LastColumnIndex,
                EndRowIndex = address.LastRowIndex,
				IsMergedCell = true,
				RowWithValue = region.TopRow,
				ColumnIndexForValue = (short)region.FirstColumn,
				Value = region.Value,
			};
		}

		/// <summary>
		/// Single-cell version in which the start and end row and column are the same. The value is
		/// read directly from the row at that column.
		/// </summary>
		internal static SpreadsheetCellValueInfo CreateCellInfo(WorksheetRow row, short columnIndex)
		{
			return new SpreadsheetCellValueInfo()
			{
				StartColumnIndex = columnIndex,
				EndColumnIndex = columnIndex,
				StartRowIndex = row.Index,
				EndRowIndex = row.Index,
				IsMergedCell = false,
				RowWithValue = row,
				ColumnIndexForValue = columnIndex,
				Value = row.GetCellValue(columnIndex),
			};
		}

		/// <summary>
		/// Resolves the font color of the workbook's built-in FollowedHyperlink style and returns a
		/// cached brush for it. A null resolved color gives null from CreateBrush.
		/// </summary>
		public static Brush CreateFollowedHyperlinkBrush(Workbook workbook)
		{
			var style = workbook.Styles.GetBuiltInStyle(BuiltInStyleType.FollowedHyperlink);
			var styleFormat = style.StyleFormatInternal;

			return CreateBrush(workbook, styleFormat.FontColorInfoResolved);
		}

		/// <summary>
		/// The keys are compared ignoring case, so "Red", "RED" and "red" all find the same brush.
		/// Only these eight names are recognised as names; numbered colors are handled in
		/// GetFormatColorBrush.
		/// </summary>
		private static Dictionary<string, Brush> CreateFormatColorBrushes()
		{
			// Sample format strings are in English, so ignoring culture ensures that the color names
			// are matched consistently.
			Dictionary<string, Brush> brushes = new Dictionary<string, Brush>(StringComparer.InvariantCultureIgnoreCase);

			brushes["black"] = Brushes.Black;
			brushes["green"] = Brushes.Green;
			brushes["white"] = Brushes.White;
			brushes["blue"] = Brushes.Blue;
			brushes["magenta"] = Brushes.Magenta;
			brushes["yellow"] = Brushes.Yellow;
			brushes["cyan"] = Brushes.Cyan;
			brushes["red"] = Brushes.Red;

			return brushes;
		}

		/// <summary>
		/// Reverses the four arrow directions. Any other Direction value is returned unchanged.
		/// </summary>
		internal static Direction FlipDirection(Direction direction)
		{
			switch (direction)
			{
                case Direction.Right: return Direction.Left;
                case Direction.Left: return Direction.Right;
                case Direction.Up: return Direction.Down;
                case Direction.Down: return Direction.Up;
				default:
					return direction;
			}
		}

		/// <summary>
		/// Decides which of two touching borders is drawn. Default is ranked as None and any style
		/// past the rank table as Thin. If the other style ranks strictly higher, nearBorderStyle
		/// is overwritten with it and true is returned. On a tie or a lower rank the near style
		/// stays as it is (apart from the normalisation) and false is returned.
		/// </summary>
		internal static bool GetBorderLineStyle(ref CellBorderLineStyle nearBorderStyle, CellBorderLineStyle otherBorderStyle)
		{
			// The normalisation applies only to the local copies. nearBorderStyle is a ref
			// parameter, so the caller still sees Default turned into None even when the result is
			// false.
			if (nearBorderStyle == CellBorderLineStyle.Default)
			{
				nearBorderStyle = CellBorderLineStyle.None;
			}
			else if ((int)nearBorderStyle >= _cellBorderOrder.Length)
			{
				nearBorderStyle = CellBorderLineStyle.Thin;
			}

			if (otherBorderStyle == CellBorderLineStyle.Default)
			{
				otherBorderStyle = CellBorderLineStyle.None;
			}
			else if ((int)otherBorderStyle >= _cellBorderOrder.Length)
			{
				otherBorderStyle = CellBorderLineStyle.Thin;
			}
			// Despite the names, otherIndex holds the near style's rank and nearIndex holds the
			// other style's rank. The comparison below therefore asks whether the other border is
			// heavier. For example near Thin (6) against other Medium (11) replaces near with
			// Medium.
			int otherIndex = _cellBorderOrder[(int)nearBorderStyle];
			int nearIndex = _cellBorderOrder[(int)otherBorderStyle];

			if (nearIndex > otherIndex)
			{
				nearBorderStyle = otherBorderStyle;
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Thickness in whole units: 3 for Thick and Double, 2 for the medium and slanted styles, 0
		/// for None, and 1 for every other style, including Default and the thin dashed ones.
		/// </summary>
		internal static int GetBorderThickness(CellBorderLineStyle style)
		{
			switch (style)
			{
				case CellBorderLineStyle.Thick:
				case CellBorderLineStyle.Double:
					return 3;

				case CellBorderLineStyle.Medium:
				case CellBorderLineStyle.MediumDashed:
				case CellBorderLineStyle.MediumDashDot:
				case CellBorderLineStyle.MediumDashDotDot:
				case CellBorderLineStyle.SlantedDashDot:
					return 2;

				case CellBorderLineStyle.None:
					return 0;

				default:
					return 1;
			}
		}


		/// <summary>
		/// Same normalisation as GetBorderLineStyle, with Default treated as None and out-of-table
		/// styles as Thin. The result is that style's position in the rank table.
		/// </summary>
		internal static int GetBorderWeight(CellBorderLineStyle borderStyle)
		{
			if (borderStyle == CellBorderLineStyle.Default)
			{
				borderStyle = CellBorderLineStyle.None;
			}
			else if ((int)borderStyle >= _cellBorderOrder.Length)
			{
				borderStyle = CellBorderLineStyle.Thin;
			}

			return _cellBorderOrder[(int)borderStyle];
		}

		/// <summary>
		/// Looks the index up in the table, and an index not found there yields Custom. For example
		/// 14 gives Date and 200 gives Custom.
		/// </summary>
		internal static ExcelCellFormatCategory GetBuiltInCellFormatCategory(int formatStringIndex)
		{
			ExcelCellFormatCategory category;

			if (!_builtInCellFormatCategoryTable.TryGetValue(formatStringIndex, out category))
				category = ExcelCellFormatCategory.Custom;

			return category;
		}

		/// <summary>
		/// Maps an undo change kind to a resource key. When no key is chosen, including the Column,
		/// Row and RegionAdded cases with an unlisted property name, the enum's own name is
		/// returned in place of a localized string.
		/// </summary>
		internal static string GetChangeDescription(ExcelChangeAction changeType, string name)
		{
			string resource = null;

			switch (changeType)
			{
				case ExcelChangeAction.CellFormat:
				case ExcelChangeAction.CellFormatValue:
				case ExcelChangeAction.CellFormatValues:
					resource = "Undo_FormatCells";
					break;
				case ExcelChangeAction.MergeException:
				case ExcelChangeAction.MergeCells:
				case ExcelChangeAction.UnmergeCells:
					resource = "Undo_MergeCells";
					break;
				case ExcelChangeAction.Hyperlink:
				case ExcelChangeAction.HyperlinkValue:
				case ExcelChangeAction.SetHyperlink:
				case ExcelChangeAction.RemoveHyperlink:
					resource = "Undo_Hyperlink";
					break;
				case ExcelChangeAction.Reference:
				case ExcelChangeAction.ReferenceValue:
				case ExcelChangeAction.ReferenceValues:
					resource = "Undo_CreateNamedReference";
					break;
				case ExcelChangeAction.TableClear:
					resource = "Undo_ClearTables";
					break;
				case ExcelChangeAction.InsertCells:
					resource = "Undo_InsertCells";
					break;
				case ExcelChangeAction.RemoveCells:
					resource = "Undo_Delete";
					break;
				case ExcelChangeAction.AutoFilter:
				case ExcelChangeAction.AutoFilterValues:
				case ExcelChangeAction.AutoFilterValue:
				case ExcelChangeAction.AutoFilterSetToBlanks:
				case ExcelChangeAction.AutoFilterRestoreFromBlanks:
					resource = "Undo_Filter";
					break;
				case ExcelChangeAction.Sort:
				case ExcelChangeAction.SortClear:
				case ExcelChangeAction.SortCondition:
					resource = "Undo_Sort";
					break;
				case ExcelChangeAction.Style:
				case ExcelChangeAction.StyleValue:
				case ExcelChangeAction.StyleValues:
				case ExcelChangeAction.StyleRemove:
					resource = "Undo_Style";
					break;
				// For column changes the property name chooses the text. Width and Hidden count as
				// a resize and OutlineLevel as grouping.
				case ExcelChangeAction.Column:
					switch (name)
					{
						case "Width":
						case "Hidden":
							resource = "Undo_ResizeColumn";
							break;
						case "OutlineLevel":
							resource = "Undo_Group";
							break;
					}
					break;
				case ExcelChangeAction.Row:
					switch (name)
					{
						case "Height":
						case "Hidden":
							resource = "Undo_ResizeRow";
							break;
						case "OutlineLevel":
							resource = "Undo_Group";
							break;
					}
					break;
				// For this change kind the name tells options reset, view change and tab color
				// apart.
				case ExcelChangeAction.RegionAdded:
					switch(name)
					{
						case "Reset":
							resource = "Undo_ResetOptions";
							break;
						case "View":
							resource = "Undo_View";
							break;
						case "TabColorInfo":
							resource = "Undo_TabColor";
							break;
						
					}
					break;
				case ExcelChangeAction.InsertColumns:
					resource = "Undo_InsertColumns";
					break;
				case ExcelChangeAction.RemoveColumns:
					resource = "Undo_Delete";
					break;
				case ExcelChangeAction.InsertRows:
					resource = "Undo_InsertRows";
					break;
				case ExcelChangeAction.RemoveRows:
					resource = "Undo_Delete";
					break;
				case ExcelChangeAction.PageZoom:
					resource = "Undo_Zoom";
					break;
				case ExcelChangeAction.TableCreate:
					resource = "Undo_CreateTable";
					break;
				case ExcelChangeAction.TableRemove:
					resource = "Undo_RemoveTable";
					break;
			}

			// No resource key was chosen, so the raw enum name is used as a fallback label.
			if (resource == null)
				return changeType.ToString();

			return SpreadsheetUtilities.GetResourceString(resource);
		}

		/// <summary>
		/// Builds the text shown when a cell is edited. Strings, formulas, errors, booleans and
		/// formatted strings are turned directly into text. Numbers go through the cell's value
		/// formatter, so that dates, times and single-percent formats are edited in a readable
		/// form. Anything else numeric falls back to a round-trip number. A null value gives an
		/// empty string.
		/// </summary>
		internal static string GetEditText(object value, Worksheet ws, WorksheetCellFormatData format)
		{
			string result = string.Empty;
			Workbook wb = ws.Workbook;
			// Formulas are written in the workbook's current cell reference mode, and booleans are
			// always written in upper case regardless of culture.
			if (value != null)
				if (value is string)
					result = (string)value;
				else if (value is Formula)
					result = ((Formula)value).ToString(wb.CellReferenceMode);
				else if (value is ErrorValue)
					result = ((ErrorValue)value).ToString();
				else if (value is bool)
					result = (bool)value ? "TRUE" : "FALSE";
				else if (value is FormattedString)
					result = ((FormattedString)value).UnformattedString;
				else if (value != null)
				{
					double numValue;
					// Only values that the workbook can treat as numbers continue. Any other
					// object leaves the result empty.
					if (Utilities.TryGetNumericValue(wb, value, out numValue))
					{
						// The resolved format index picks the formatter. An invalid formatter
						// skips straight to the round-trip fallback at the end.
						ValueFormatter valueFormatter = wb.Formats.GetValueFormatter(format.FormatStringIndexResolved);

						if (valueFormatter.IsValid)
						{
							int sectionIndex = -1;
							// The section index is chosen from the number itself, for example a
							// separate section for negative values. A negative index means no
							// section applies.
							sectionIndex = valueFormatter.GetSectionIndex(numValue);

							if (sectionIndex >= 0)
							{
								var sectionInfo = valueFormatter.GetSectionInfo(sectionIndex);

								DateTime? dtValue = null;
								TimeSpan? timeValue = null;

								// only display dates and times if the values are non-negative
								if (!(sectionInfo.SectionType != ValueFormatter.SectionType.DateOrTime || numValue < 0d))
								{
									// Date parts win. The number is converted to a DateTime, and a
									// result that cannot be represented stays null.
									if (sectionInfo.HasAnyDateParts)
									{
										dtValue = ExcelCalcValue.ExcelDateToDateTime(wb, numValue, true, true);
									}
									else if (sectionInfo.HasAnyTimeParts)
									{
										// the value must also be valid as a date
										DateTime? dv = ExcelCalcValue.ExcelDateToDateTime(wb, numValue, true, true);

										// A pure time format is used only when the number is also
										// a valid date. Values of 1 or more also keep the date, so
										// 1.5 is edited as a full date and time while 0.5 becomes
										// a bare time.
										if (dv.HasValue)
										{
											timeValue = ExcelCalcValue.ExcelDateToTimeOfDay(numValue, true);

											if (timeValue.HasValue && numValue >= 1d)
												dtValue = dv;
										}
									}
								}

								if (dtValue != null)
								{
									// The long general form "G" is used when the format has time
									// parts or the value has a time of day. Otherwise the short
									// date "d" is used, both in the worksheet's culture.
									if (sectionInfo.HasAnyTimeParts || dtValue.Value.TimeOfDay != TimeSpan.Zero)
										result = dtValue.Value.ToString("G", ws.Culture);
									else
										result = dtValue.Value.ToString("d", ws.Culture);
								}
								else if (timeValue.HasValue)
								{
									// The time of day is put into a DateTime built from its ticks,
									// because TimeSpan has no "T" pattern. "T" then gives the
									// culture's long time form.
									result = new DateTime(timeValue.Value.Ticks).ToString("T", ws.Culture);
								}
								else if (sectionInfo.SectionType == ValueFormatter.SectionType.Percent)
								{
									// Only formats with exactly one percent sign are handled here.
									// Others fall through to the round-trip text below.
									if (sectionInfo.PercentCount == 1)
									{
										// A decimal's scale (its count of fractional digits) sits
										// in bits 16 to 23 of its flags word, the fourth int from
										// GetBits. Byte 2 of that int is therefore the scale. For
										// example 0.125 has a scale of 3.
										decimal dec = (decimal)numValue;
										int[] decArray = decimal.GetBits(dec);

										byte[] decBytes = BitConverter.GetBytes((int)decArray[3]);

										int numDecDigits = (int)decBytes[2];

										// Multiplying by 100 uses up two of the fractional digits,
										// so the percent precision is the scale minus 2, but never
										// below 0. For example 0.125 gives "P1", which shows 12.5
										// with the culture's percent sign, and 0.5 gives "P0".
										result = numValue.ToString("P" + Math.Max(numDecDigits - 2, 0), ws.Culture);
									}
								}
							}
						}
						// Anything not already formatted is written with "r" in the worksheet's
						// culture, so the full value can be read back without loss.
						if (String.IsNullOrEmpty(result))
							result = numValue.ToString("r", ws.Culture);
					}
				}
			return result;
		}

		/// <summary>
		/// Creates a new FontFamily on every call; nothing is cached.
		/// </summary>
		internal static FontFamily GetFontFamily(string fontName)
		{
			return new FontFamily(fontName);
		}

		/// <summary>
		/// Turns a color token from a number format into a brush. First the token is matched
		/// against the named colors. Next a "Color" prefix is stripped and the remaining number is
		/// read as a 1-based palette position. Finally the trimmed token is tried against the names
		/// again. Null or empty input gives null, and so does a token that matches nothing.
		/// </summary>
		internal static Brush GetFormatColorBrush(string color, WorkbookColorPalette palette)
		{
			if (String.IsNullOrEmpty(color))
				return null;

			// The dictionary is created on first use by each thread because the field is
			// thread-static.
			if (null == _formatColorBrushes)
				_formatColorBrushes = CreateFormatColorBrushes();

			Brush brush;
			if (!_formatColorBrushes.TryGetValue(color, out brush))
			{
				// The prefix is compared ignoring case and is removed only when something follows
				// it. For example "color10" becomes "10", while "Color" on its own is kept and
				// then fails the name lookup.
				if (color.StartsWith("Color", StringComparison.InvariantCultureIgnoreCase) && color.Length > 5)
					color = color.Substring(5);

				// color[0] cannot fail on an empty string here: the early return rules out empty
				// input, and stripping keeps at least one character.
				if (Char.IsDigit(color[0]))
				{
					int result;
					if ( Int32.TryParse(color, out result) )
					{
						// Accepts 1 to 56 and shifts to the palette's 0-based index, so "Color1"
						// uses palette[0]. Numbers outside that range, or text that does not
						// parse, leave brush null.
						if (result >= 1 && result <= 56)
							brush = CreateBrush(palette[result - 1]);
					}
				}
				else
				{
					// Surrounding whitespace is removed before the second lookup, so " red " still
					// finds the red brush.
					color = color.Trim();
					_formatColorBrushes.TryGetValue(color, out brush);
				}
			}

			return brush;
		}


		/// <summary>
		/// Alignment used for General horizontal alignment. Null and reference values such as
		/// strings go left, booleans and errors are centred, and other value types such as numbers
		/// and dates go right.
		/// </summary>
		internal static HorizontalCellAlignment GetGeneralAlignment(object value, WorksheetCellFormatData format, Workbook workbook)
		{
			if (value != null)
			{
				// This is tested before the value-type branch because bool is also a value type
				// and would otherwise be aligned right.
				if (value is bool || value is ErrorValue)
				{
					return HorizontalCellAlignment.Center;
				}
				else if (value.GetType().IsValueType)
				{
					if (workbook != null)
					{
						int sx = format.FormatStringIndexResolved;

                        // Index 0 is skipped without loading a formatter, and with a null workbook
                        // the right alignment is used without consulting any format.
                        if (sx != 0)
						{
							var vf = workbook.Formats.GetValueFormatter(sx);
							
							if (vf.IsValid)
							{
								// A format whose first section is a text section shows numbers
								// left-aligned, like text.
								if (vf.GetSectionType(0) == ValueFormatter.SectionType.Text)
									return HorizontalCellAlignment.Left;
							}
							
						}
					}
					return HorizontalCellAlignment.Right;
				}
			}
			return HorizontalCellAlignment.Left;
		}

		/// <summary>
		/// Forwards to SR.GetString, passing the format arguments through unchanged.
		/// </summary>
		internal static string GetResourceString(string resourceName, params object[] args)
		{
			return SR.GetString(resourceName, args);
		}

		/// <summary>
		/// Returns the sheets whose tabs are selected, in workbook order. The list is created only
		/// once a second selected sheet turns up, so the usual single selection allocates just a
		/// one-element array, and no selection gives an empty array.
		/// </summary>
		public static Worksheet[] GetSelectedWorksheets(Workbook workbook)
		{
			Worksheet firstSelectedWorksheet = null;

			List<Worksheet> selectedWorksheets = null;

			foreach (Worksheet worksheet in workbook.Worksheets)
			{
				if (worksheet.DisplayOptions.IsTabSelected)
				{
					if (firstSelectedWorksheet == null)
					{
						firstSelectedWorksheet = worksheet;
					}
					else
					{
						// On the second hit the first selected sheet is moved into the new list
						// before the current one, so the order is kept.
						if (selectedWorksheets == null)
						{
							selectedWorksheets = new List<Worksheet>();
							selectedWorksheets.Add(firstSelectedWorksheet);
						}
						selectedWorksheets.Add(worksheet);
					}
				}
			}

			if (selectedWorksheets != null)
				return selectedWorksheets.ToArray();

			if (firstSelectedWorksheet != null)
				return new Worksheet[1] { firstSelectedWorksheet };

			return new Worksheet[0];
		}


        /// <summary>
        /// Returns the resolved fill, or null when the shape cannot have a fill or its fill is the
        /// explicit no-fill value. Callers only need to check for null.
        /// </summary>
        internal static ShapeFill GetShapeFill(WorksheetShape shape)
        {
            var fill = shape.CanHaveFill ? shape.FillResolved : null;

            if (fill is ShapeFillNoFill)
                fill = null;

            return fill;
        }

        /// <summary>
        /// Same pattern as GetShapeFill, applied to the resolved outline.
        /// </summary>
        internal static ShapeOutline GetShapeOutline(WorksheetShape shape)
        {
            var outline = shape.CanHaveOutline ? shape.OutlineResolved : null;

            if (outline is ShapeOutlineNoOutline)
                outline = null;

            return outline;
        }

        /// <summary>
        /// How far the outline extends past the shape's bounds, in twips. Zero is returned for a
        /// null shape, a shape that cannot have an outline, a missing outline, or the shared
        /// no-outline instance.
        /// </summary>
        internal static double GetShapeOutlineOverflowInTwips(WorksheetShape shape)
        {
            var outline = shape != null && shape.CanHaveOutline
                ? shape.Outline
                : null;

            if (outline == null || outline == ShapeOutlineNoOutline.Instance)
                return 0;

            // The outline width is converted from EMU to twips.
            double result = Utilities.EMUToTwips(outline.WidthInternal);

            // For non-image shapes only half of the stroke width counts, the half that lies
            // outside the edge. For images the whole width counts, so a 20-twip outline adds 10
            // twips to a plain shape but 20 to an image.
            if (!(shape is WorksheetImage))
                result /= 2;

            return result;
        }

		/// <summary>
		/// Converts each control range to the worksheet's cached region, one for one and in the
		/// same order. An empty list gives an empty array.
		/// </summary>
		internal static WorksheetRegion[] GetWorksheetRegions(Worksheet worksheet, IList<SpreadsheetCellRange> ranges)
		{
			WorksheetRegion[] regions = new WorksheetRegion[ranges.Count];

			for (int i = 0; i < regions.Length; i++)
			{
				SpreadsheetCellRange range = ranges[i];

				regions[i] = worksheet.GetCachedRegion(range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn);
			}

			return regions;
		}

		/// <summary>
		/// Looks for whitespace in the text from startIndex, stopping at the end of the string if
		/// startIndex plus length runs past it. Null text gives false.
		/// </summary>
		internal static bool HasWhitespace(string text, int startIndex, int length)
		{
			if (null != text)
			{
				int end = Math.Min(text.Length, startIndex + length);
				for (int i = startIndex; i < end; i++)
				{
					var ch = text[i];
					if (Char.IsWhiteSpace(ch))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Finds a line break. A '\r' anywhere after start is returned first, and '\n' is searched
		/// for only when no '\r' follows. -1 means no break was found. StripCarriageReturns and
		/// CreateRuns rely on this to find the next break.
		/// </summary>
		internal static int IndexOfCarriageReturn(string text, int start)
		{
			int newStart = text.IndexOf('\r', start);
			if (newStart < 0)
				newStart = text.IndexOf('\n', start);
			return newStart;
		}

		/// <summary>
		/// Same search, limited to count characters from start.
		/// </summary>
		internal static int IndexOfCarriageReturn(string text, int start, int count)
		{
			int newStart = text.IndexOf('\r', start, count);
			if (newStart < 0)
				newStart = text.IndexOf('\n', start, count);
			return newStart;
		}

		/// <summary>
		/// The accounting double underline counts as double too, so both kinds are handled alike.
		/// </summary>
		internal static bool IsDoubleUnderlineStyle(FontUnderlineStyle underlineStyle)
		{
			return underlineStyle == FontUnderlineStyle.Double || underlineStyle == FontUnderlineStyle.DoubleAccounting;
		}

		/// <summary>
		/// Null, the shared NoColor instance, and a pattern fill whose style is None all count as
		/// empty. A gradient fill never counts as empty.
		/// </summary>
		internal static bool IsEmptyFill(CellFill fill )
		{
			if (fill == null || Object.ReferenceEquals(fill, CellFill.NoColor))
				return true; 

			// The pattern style is checked only after the type test succeeds, so a gradient fill
			// returns false here without the cast.
			return fill is CellFillPattern && ((CellFillPattern)fill).PatternStyle == FillPatternStyle.None;
		}
		
		internal static bool IsHyperlinkText(string newText)
		{
			if (string.IsNullOrEmpty(newText) || char.IsWhiteSpace(newText[0]))
				return false;

			bool isUri = false;

			// A leading double backslash means a share path. It counts as a link when nothing but
			// whitespace follows, or when the rest is a well-formed URI string.
			if (newText.StartsWith(@"\\"))
			{
				string strAfterShare = newText.Length == 2 ? String.Empty : newText.Substring(2);

				isUri = String.IsNullOrWhiteSpace(strAfterShare) || Uri.IsWellFormedUriString(strAfterShare, UriKind.RelativeOrAbsolute);
				
			}
			else
			{
				// The '@' must be at index 1 or later, must not be followed by another '@', and
				// must have no whitespace before it. For example "ab@cd" passes, but "@ab", "a
				// b@c" and "ab@@c" do not.
				int idx;
				// an '@' that is not doubled and has no whitespace before it
				if (newText.Length > 1 && (idx = newText.IndexOf('@', 1)) > 0
					&& (idx == newText.Length - 1 || newText[idx + 1] != '@')
					&& !HasWhitespace(newText, 0, idx))
				{
					isUri = true;
				}
				else
				{
					Uri uri;
					if (Uri.TryCreate(newText, UriKind.RelativeOrAbsolute, out uri))
					{
						// For an absolute URI the text must be longer than the scheme plus its
						// colon, so a scheme with only its colon (5 characters for a 4-letter
						// scheme) fails. Its local path must not start with whitespace, and its
						// scheme must be one UriParser knows.
						if (uri.IsAbsoluteUri)
						{
							// single character followed by ':' is not a uri - our own extension of this logic
							// for cases such as "http:" becomes a valid uri - just don't want to have "www" replaced with "http://www"
							if (newText.Length > uri.Scheme.Length + 1
								&& (string.IsNullOrEmpty(uri.LocalPath) || !char.IsWhiteSpace(uri.LocalPath[0])) // make sure the uri doesn't start with spaces
								&& UriParser.IsKnownScheme(uri.Scheme))
							{
								isUri = true;
							}
						}
						else
						{
							// Trailing spaces are removed and the text is parsed again, so that a
							// trailing space does not change the well-formedness test below.
							var textWithoutTrailingSpaces = newText.TrimEnd();
							if (textWithoutTrailingSpaces != newText)
								Uri.TryCreate(textWithoutTrailingSpaces, UriKind.RelativeOrAbsolute, out uri);

							// uri at least has 5 characters ("http:, "ww.a", "www.", "ftp.a")
							if (textWithoutTrailingSpaces.Length > 4)
							{
								if (uri.IsWellFormedOriginalString())
								{
									// it is a well formed uri - this means it's either starting with "www." or "ftp" 
									if (newText.StartsWith("www.", StringComparison.InvariantCultureIgnoreCase) 
											|| newText.StartsWith("ftp", StringComparison.InvariantCultureIgnoreCase))
									{
										isUri = true;
									}
								}
								else if (textWithoutTrailingSpaces.StartsWith("ftp.")) // not a well formed uri and is starting with "ftp."
								{
									// Because the trimmed text has more than four characters, at
									// least one character follows "ftp.". Indexing afterFtp[0]
									// therefore cannot fail, and a space there rejects the text.
									string afterFtp = textWithoutTrailingSpaces.Substring(4);
									if (!char.IsWhiteSpace(afterFtp[0])) // spaces after ftp do not constitute a uri
										isUri = true;
								} // not a well formed uri and is not starting with ftp. -> we don't accept that like we used to because it could be a string part of uri
								  // specifications like rtsp://, file://, telnet:// but not complete uri so we shouldn't do replaces on it
							}
						}
					}
					else // in this case the first fallback is to check if the uri begins with a https:// string that contains whitespace
					{
						// Uri.TryCreate failed here, for example because of spaces. When "://"
						// appears after at least one character, the text before it is checked as a
						// scheme.
						int index = newText.IndexOf(Uri.SchemeDelimiter);
						if (index > 0) // there is a scheme delimiter and at index is the scheme section
						{
							string scheme = newText.Substring(0, index);
							if (UriParser.IsKnownScheme(scheme))
							{
								// The remainder is trimmed. A known scheme followed by nothing but
								// whitespace counts as a link, and so does an ftp scheme with any
								// remainder.
								string emailPart = string.Empty;
								if (index + Uri.SchemeDelimiter.Length < newText.Length)
								{
									emailPart = newText.Substring(index + Uri.SchemeDelimiter.Length).Trim();
								}
								if (emailPart.Length == 0 || scheme == Uri.UriSchemeFtp)
									isUri = true;
							}
						}
						else if (newText.StartsWith(Uri.UriSchemeMailto + ":", StringComparison.InvariantCultureIgnoreCase) && newText.Length > 7 && // between mailTo and colon there is not a space symbol
							!char.IsWhiteSpace(newText[7]))
						{
							// "mailto:" is 7 characters long, so index 7 is the first character
							// after the colon. A link needs at least one character there, and it
							// must not be whitespace.
							isUri = true;
						}
					}
				}
			}

			return isUri;
		}

		internal static bool IsHyperlinkToolTip(SpreadsheetToolTipType type)
		{
			return type == SpreadsheetToolTipType.Hyperlink || type == SpreadsheetToolTipType.HyperlinkDefault;
		}

		/// <summary>
		/// The result is computed once by reflection and then cached for the whole process; later
		/// calls return the stored value.
		/// </summary>
		internal static bool IsWindowsFormsApp
		{
			get
			{
				if ( !_isWindowsFormsApp.HasValue )
					_isWindowsFormsApp = IsWindowsFormsAppImpl();

				// Once the value has been stored it is never null, so this returns the cached
				// flag.
				return _isWindowsFormsApp.GetValueOrDefault() && _isWindowsFormsApp.HasValue;
			}
		}
		/// <summary>
		/// Null means not computed yet. The field is not thread-static, so every thread shares the
		/// one cached answer.
		/// </summary>
		private static bool? _isWindowsFormsApp = null;

		/// <summary>
		/// Looks among the loaded assemblies for the Windows Forms assembly and reads the static
		/// Application.MessageLoop flag from it. The result is true only when a Windows Forms
		/// message loop is running on the calling thread.
		/// </summary>
		private static bool IsWindowsFormsAppImpl()
		{
			try
			{
				// Reflection-only and dynamic assemblies are skipped. The name is matched up to
				// the comma, so any version of the assembly is accepted.
				foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
				{
					// find the loaded System.Windows.Forms assembly
					if (!assembly.ReflectionOnly && !assembly.IsDynamic && assembly.FullName.StartsWith("System.Windows.Forms,"))
					{
						// get the System.Windows.Forms.Application type
						Type appType = assembly.GetType("System.Windows.Forms.Application");
						// A missing type, a missing property, or a property that is not bool ends
						// the search with false.
						if (appType == null)
							break;

						System.Reflection.PropertyInfo msgLoopProp = appType.GetProperty("MessageLoop");
						if (msgLoopProp == null || msgLoopProp.PropertyType != typeof(bool))
							break;

						// A null target reads the static property.
						bool msgLoopRunning = (bool)msgLoopProp.GetValue(null, null);
						return msgLoopRunning;
					}
				}
			}
			catch
			{
			}
			return false;
		}

		internal static void RemoveListener( ISupportPropertyChangeNotifications notifier, IPropertyChangeListener listener )
		{
			notifier.RemoveListener( listener );
		}

		/// <summary>
		/// Changes the horizontal alignment. When the format belongs to a row or column,
		/// ClearAdjacentLocalValues is passed so that neighbouring local values are cleared as
		/// well; for any other owner no options are passed. Each of the Set methods below follows
		/// this same pattern for one font or cell property.
		/// </summary>
		internal static void SetAlignment(WorksheetCellFormatProxy format, HorizontalCellAlignment newValue)
		{
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.SetAlignment(newValue, true, options);
		}

		internal static void SetBold(WorksheetCellFormatProxy format, ExcelDefaultableBoolean newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.FontInternal.SetBold(newValue, true, options);
        }

		internal static void SetFontSize(WorksheetCellFormatProxy format, int newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

            format.FontInternal.SetHeight( newValue, true, options);
        }

		internal static void SetItalic(WorksheetCellFormatProxy format, ExcelDefaultableBoolean newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.FontInternal.SetItalic(newValue, true, options);
        }

		internal static void SetStrikeThrough(WorksheetCellFormatProxy format, ExcelDefaultableBoolean newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.FontInternal.SetStrikeout(newValue, true, options);
        }

		internal static void SetSuperscriptSubscriptStyle(WorksheetCellFormatProxy format, FontSuperscriptSubscriptStyle newValue)
		{
			CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.FontInternal.SetSuperscriptSubscriptStyle(newValue, true, options);
		}

		internal static void SetUnderline(WorksheetCellFormatProxy format, FontUnderlineStyle newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.FontInternal.SetUnderlineStyle(newValue, true, options);
        }

		internal static void SetVerticalAlignment(WorksheetCellFormatProxy format, VerticalCellAlignment newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.SetVerticalAlignment(newValue, true, options);
        }

		internal static void SetWrapText(WorksheetCellFormatProxy format, ExcelDefaultableBoolean newValue)
        {
            CellFormatValueChangedOptions options = format.Owner is RowColumnBase ? CellFormatValueChangedOptions.ClearAdjacentLocalValues : 0;

			format.SetWrapText(newValue, true, options);
        }

		/// <summary>
		/// Removes line breaks entirely, joining the pieces with nothing between them; "\r\n" is
		/// treated as a single break. For example "a\r\nb" becomes "ab". When the text has no
		/// break, or is null or empty, the same string is returned without building a copy.
		/// </summary>
		internal static string StripCarriageReturns(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				int start = 0;
				int end = text.Length;
				int index;
				StringBuilder sb = null;
				// The builder is created only when the first break is found, which keeps
				// break-free text allocation-free.
				while (start < end && (index = IndexOfCarriageReturn(text, start)) >= 0)
				{
					if (null == sb)
						sb = new StringBuilder();

					// Back-to-back breaks leave nothing between them, so nothing is appended.
					if (index > start)
						sb.Append(text, start, index - start);

					// A '\r' followed by '\n' skips both characters. The index check keeps a '\r'
					// at the very end from reading past the string.
					if (text[index] == '\r' && index < end - 1 && text[index + 1] == '\n')
						index++;

					start = index + 1;
				}

				if (null != sb)
				{
					// Text after the last break is appended here, because the loop only appends
					// the text that comes before each break.
					if (start < end)
						sb.Append(text, start, end - start);

					text = sb.ToString();
				}
			}

			return text;
        }

		/// <summary>
		/// Maps a cell border style to the pen kind used for drawing. Styles with no case here, for
		/// example Double and SlantedDashDot, fall to the default and map to None.
		/// </summary>
		internal static CellBorderPen ToCellBorderPen(CellBorderLineStyle style)
		{
			switch (style)
			{
				case CellBorderLineStyle.None:
					return CellBorderPen.None;

				case CellBorderLineStyle.Hair:
					return CellBorderPen.Hair;

				case CellBorderLineStyle.DashDot:
					return CellBorderPen.DashDot;

				case CellBorderLineStyle.DashDotDot:
					return CellBorderPen.DashDotDot;

				case CellBorderLineStyle.Dashed:
					return CellBorderPen.Dashed;

				case CellBorderLineStyle.Dotted:
					return CellBorderPen.Dotted;

				case CellBorderLineStyle.Medium:
					return CellBorderPen.Medium;

				case CellBorderLineStyle.MediumDashDot:
					return CellBorderPen.MediumDashDot;

				case CellBorderLineStyle.MediumDashDotDot:
					return CellBorderPen.MediumDashDotDot;

				case CellBorderLineStyle.MediumDashed:
					return CellBorderPen.MediumDashed;

				case CellBorderLineStyle.Thick:
					return CellBorderPen.Thick;

				case CellBorderLineStyle.Thin:
					return CellBorderPen.Thin;				

				default:
					return CellBorderPen.None;
			}
		}


		/// <summary>
		/// All maps to both diagonals. Down runs from top-left to bottom-right and Up from
		/// bottom-left to top-right; anything else gives no diagonal.
		/// </summary>
		internal static CellDiagonalBorder ToCellDiagonalBorder(DiagonalBorders diagonalBorders)
		{
			switch (diagonalBorders)
			{
				case DiagonalBorders.All:
					return CellDiagonalBorder.Both;

				case DiagonalBorders.DiagonalDown:
					return CellDiagonalBorder.TopLeftToBottomRight;

				case DiagonalBorders.DiagonalUp:
					return CellDiagonalBorder.BottomLeftToTopRight;

				default:
					return CellDiagonalBorder.None;
			}
		}


		/// <summary>
		/// Only True turns into False; both False and Default turn into True.
		/// </summary>
		internal static ExcelDefaultableBoolean Toggle(ExcelDefaultableBoolean value)
        {
            return value == ExcelDefaultableBoolean.True ? ExcelDefaultableBoolean.False : ExcelDefaultableBoolean.True;
        }

		/// <summary>
		/// Setting the alignment that is already active clears it back to General, and any other
		/// current value switches to the preferred one.
		/// </summary>
		internal static HorizontalCellAlignment Toggle(HorizontalCellAlignment currentValue, HorizontalCellAlignment preferredValue)
		{
			return currentValue == preferredValue ? HorizontalCellAlignment.General : preferredValue;
		}

		/// <summary>
		/// Either single style, plain or accounting, turns the underline off. Any other style,
		/// including a double one, is replaced by a single underline of the requested kind.
		/// </summary>
		internal static FontUnderlineStyle ToggleSingle(FontUnderlineStyle currentValue, bool isAccounting)
		{
			switch (currentValue)
			{
				case FontUnderlineStyle.Single:
				case FontUnderlineStyle.SingleAccounting:
					return FontUnderlineStyle.None;

				default:
					return isAccounting 
						? FontUnderlineStyle.SingleAccounting 
						: FontUnderlineStyle.Single;
			}
		}

		/// <summary>
		/// Mirrors ToggleSingle for double underlines: either double style turns the underline off,
		/// and anything else becomes a double underline of the requested kind.
		/// </summary>
		internal static FontUnderlineStyle ToggleDouble(FontUnderlineStyle currentValue, bool isAccounting)
		{
			switch (currentValue)
			{
				case FontUnderlineStyle.Double:
				case FontUnderlineStyle.DoubleAccounting:
					return FontUnderlineStyle.None;

				default:
					return isAccounting
						? FontUnderlineStyle.DoubleAccounting
						: FontUnderlineStyle.Double;
			}
		}


		/// <summary>
		/// Down is also the fallback for any value outside the four named directions.
		/// </summary>
		internal static Direction ToDirection(SpreadsheetEnterKeyNavigationDirection direction)
		{
			switch(direction)
			{
				case SpreadsheetEnterKeyNavigationDirection.Left:
					return Direction.Left;
				case SpreadsheetEnterKeyNavigationDirection.Right:
					return Direction.Right;
				case SpreadsheetEnterKeyNavigationDirection.Up:
					return Direction.Up;
				case SpreadsheetEnterKeyNavigationDirection.Down:
				default:
					return Direction.Down;
			}
		}

		/// <summary>
		/// Center becomes Middle, and styles not listed, such as Fill or General, fall back to
		/// Bottom.
		/// </summary>
		internal static IGVerticalTextAlignment ToIGVerticalTextAlignment(VerticalCellAlignment alignment)
		{
			switch (alignment)
			{
				case VerticalCellAlignment.Top: return IGVerticalTextAlignment.Top;
				case VerticalCellAlignment.Center: return IGVerticalTextAlignment.Middle;
				case VerticalCellAlignment.Bottom: return IGVerticalTextAlignment.Bottom;
				case VerticalCellAlignment.Justify: return IGVerticalTextAlignment.Justify;
				case VerticalCellAlignment.Distributed: return IGVerticalTextAlignment.Distributed;
				default: return IGVerticalTextAlignment.Bottom;
			}

		}

		/// <summary>
		/// Converts degrees to radians.
		/// </summary>
		/// <param name="angleInDegrees"></param>
		/// <returns></returns>
		internal static double ToRadians(double angleInDegrees)
		{
			return angleInDegrees * Math.PI / 180.0;
		}

		/// <summary>
		/// Row and column indexes are copied directly, with the same order and the same base.
		/// </summary>
		internal static SpreadsheetCell ToSheetCell(WorksheetCellAddress excelCell)
		{
			return new SpreadsheetCell(excelCell.RowIndex, excelCell.ColumnIndex);
		}

		internal static SpreadsheetCellRange ToSheetCellRange(WorksheetRegionAddress excelRange)
		{
			return new SpreadsheetCellRange(excelRange.FirstRowIndex, excelRange.FirstColumnIndex, excelRange.LastRowIndex, excelRange.LastColumnIndex);
		}

		internal static SpreadsheetCellRange[] ToSheetCellRange(IList<WorksheetRegionAddress> excelRanges)
		{
			var ranges = new SpreadsheetCellRange[excelRanges.Count];
			for (int i = 0; i < ranges.Length; i++)
				ranges[i] = ToSheetCellRange(excelRanges[i]);

			return ranges;
		}

		internal static WorksheetCellAddress ToWorksheetCellAddress(SpreadsheetCell cell)
		{
			// The column is narrowed to a short, so the column index must fit in a short.
			return new WorksheetCellAddress(cell.Row, (short)cell.Column);
		}

		internal static WorksheetRegionAddress ToWorksheetRegionAddress(SpreadsheetCellRange range)
		{
			// The worksheet address takes its arguments as first row, last row, first column, last
			// column, which is a different order from the control range's constructor.
			return new WorksheetRegionAddress(range.FirstRow, range.LastRow, (short)range.FirstColumn, (short)range.LastColumn);
		}

		/// <summary>
		/// Saves a GDI bitmap to memory in the preferred format, falling back to its raw format,
		/// and decodes it into a frozen WPF image. On an encoder failure the conversion is retried
		/// once with the raw format, and null is returned when no format works.
		/// </summary>
		internal static ImageSource ConvertToImageSource(System.Drawing.Bitmap bitmap, System.Drawing.Imaging.ImageFormat preferredFormat)
		{
			try
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
				{
					// try to create it vanilla
					if (preferredFormat == null)
						preferredFormat = bitmap.RawFormat;

					// A memory bitmap cannot be encoded under its own in-memory format, so the BMP
					// encoder is used in its place.
					if (System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid == preferredFormat.Guid)
					{
						// if it is an intialized bitmap then let's use the bmp format directly
						preferredFormat = System.Drawing.Imaging.ImageFormat.Bmp;
					}

					// The encoder writes the whole image to the stream before decoding starts,
					// which is why the position is then reset to 0.
					bitmap.Save(stream, preferredFormat);

					stream.Position = 0;

					BitmapImage image = new BitmapImage();

					image.BeginInit();
					// OnLoad decodes the stream during EndInit, so the image stays valid after the
					// using block disposes the stream.
					image.CacheOption = BitmapCacheOption.OnLoad;
					image.StreamSource = stream;
					image.EndInit();

					// Freezing makes the image read-only, so it can be shared across threads and
					// elements.
					image.Freeze();

					return image;
				}
			}
			catch (System.Runtime.InteropServices.ExternalException)
			{
				// When the failing format was already the raw format, or was the Bmp substitute
				// for a memory bitmap, a retry would repeat the same save, so null is returned.
				// This is what limits the recursion to a single retry.
				if (bitmap.RawFormat.Guid == preferredFormat.Guid
					|| (System.Drawing.Imaging.ImageFormat.MemoryBmp.Guid == bitmap.RawFormat.Guid
						&& System.Drawing.Imaging.ImageFormat.Bmp.Guid == preferredFormat.Guid))
					return null;

				return ConvertToImageSource(bitmap, bitmap.RawFormat);
			}
			catch (Exception)
			{
				// Any other failure during save or decode gives null and not an exception.
				return null;
			}
		}

		/// <summary>
		/// Builds an image brush from encoded image bytes. WPF's decoder is tried first, and a
		/// format WPF does not support falls back to GDI decoding through ConvertToImageSource. Any
		/// other error, or a failure of the fallback, gives null.
		/// </summary>
		internal static Brush CreateBrush(byte[] imageData)
		{
			try
			{
				BitmapImage img = new BitmapImage();
				img.BeginInit();
				img.CacheOption = BitmapCacheOption.OnLoad;
				// The image is decoded fully during EndInit because of the OnLoad cache option.
				img.StreamSource = new System.IO.MemoryStream(imageData);
				img.EndInit();

				img.Freeze();

				return new ImageBrush(img);
			}
			catch (NotSupportedException)
			{
				try
				{
					// The GDI path reads the same bytes a second time from a new stream.
					System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(new System.IO.MemoryStream(imageData));
					ImageSource imgSource = ConvertToImageSource(bitmap, bitmap.RawFormat);
					return new ImageBrush(imgSource);
				}
				catch
				{
					return null;
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns one frozen SolidColorBrush per color on each thread. Repeated calls with the
		/// same color give the same instance on that thread, so callers must not try to change the
		/// brush.
		/// </summary>
		internal static Brush CreateBrush(Color color)
		{
			if (null == _brushes)
				_brushes = new Dictionary<Color, Brush>();

			Brush brush;

			if (!_brushes.TryGetValue(color, out brush))
			{
				// The brush is frozen before caching, which makes the shared instance read-only.
				brush = new SolidColorBrush(color);
				brush.Freeze();

				_brushes[color] = brush;
			}

			return brush;
		}

		/// <summary>
		/// The color is resolved against the workbook, converted to a media color and taken from
		/// the brush cache. A null color info gives null.
		/// </summary>
		internal static Brush CreateBrush(Workbook workbook, WorkbookColorInfo colorInfo)
		{
			if (null != colorInfo)
			{
				var resolvedColor = Utilities.ToNative(colorInfo.GetResolvedColorInternal(workbook));
				return CreateBrush(resolvedColor);
			}
			return null;
		}

		/// <summary>
		/// Chooses a builder by fill type: pattern, linear gradient or rectangular gradient. Any
		/// other fill type, or null, gives null.
		/// </summary>
		internal static Brush CreateCellFillBrush(CellFill resolvedCellFill)
		{
			Brush cellFillBrush = null;
			if (resolvedCellFill is CellFillPattern)
			{
				cellFillBrush = CreatePatternBrush(resolvedCellFill as CellFillPattern);
			}
			else if (resolvedCellFill is CellFillLinearGradient)
			{
				cellFillBrush = CreateLinearGradient(resolvedCellFill as CellFillLinearGradient);
			}
			else if (resolvedCellFill is CellFillRectangularGradient)
			{
				cellFillBrush = CreateRectangularGradient(resolvedCellFill as CellFillRectangularGradient);
			}

			// Freeze any brush we create so they can be reused throughout the grid.
			if (cellFillBrush != null && cellFillBrush.CanFreeze && cellFillBrush.IsFrozen == false)
				cellFillBrush.Freeze();

			return cellFillBrush;
		}

		/// <summary>
		/// Builds a pen from a 2×2 checker tile that paints only the top-left and bottom-right unit
		/// squares, so a gridline drawn with it alternates colored and clear pixels. The pen keeps
		/// its default thickness and is not frozen.
		/// </summary>
		internal static Pen CreateCustomGridlinePen(Brush brush)
		{
			Pen pen = new Pen();
			DrawingBrush customGridlineBrush = new DrawingBrush();
			customGridlineBrush.AlignmentX = AlignmentX.Left;
			customGridlineBrush.AlignmentY = AlignmentY.Top;
			customGridlineBrush.TileMode = TileMode.Tile;
			customGridlineBrush.Stretch = Stretch.None;
			// Absolute units make each tile exactly 2 units square regardless of the size of the
			// line being drawn.
			customGridlineBrush.Viewport = new Rect(0, 0, 2, 2);
			customGridlineBrush.ViewportUnits = BrushMappingMode.Absolute;
			GeometryGroup gridlineGeometry = new GeometryGroup();
			gridlineGeometry.Children.Add(new RectangleGeometry(new Rect(0, 0, 1, 1)));
			gridlineGeometry.Children.Add(new RectangleGeometry(new Rect(1, 1, 1, 1)));
			customGridlineBrush.Drawing = new GeometryDrawing(brush, null, gridlineGeometry);
			pen.Brush = customGridlineBrush;
			return pen;
		}
		/// <summary>
		/// The style is sealed, so it cannot be changed and can be shared.
		/// </summary>
		internal static Style CreateEmptyStyle()
		{
			Style s = new Style();
			s.Seal();
			return s;
		}

        /// <summary>
        /// Lays out header text on a single line, left-aligned and without wrapping, using the
        /// given run properties. The glyph-based text is preferred, and a string text source is the
        /// fallback when that returns null.
        /// </summary>
        internal static SpreadsheetText CreateHeaderFormattedText(string headerText, IGTextRunProperties props)
        {
            // try to create a text source to format the text
            // setup the paragraph properties
            IGTextParagraphProperties paraProps = new IGTextParagraphProperties(
                FlowDirection.LeftToRight,
                props,
                TextWrapping.NoWrap,
                IGTextAlignment.Left);

            // try to create formatted text from the glyph run informatino
            IGFormattedText fmtText = GlyphRunFormattedText.Create(
                headerText, props, paraProps);

            // if it returned null then try using the root primitive string
            if (fmtText == null)
            {
                var textSource = new StringTextSource(headerText, 0, headerText.Length, props);

                fmtText = new SingleLineFormattedText(
                    textSource,
                    props,
                    paraProps,
                    0d);
            }

            return new SpreadsheetText(fmtText, props);
        }

        /// <summary>
        /// Places the gradient's end point on a circle of radius √2/2 around the center (0.5, 0.5),
        /// in the direction of the fill angle, and the start point opposite it. Both points are
        /// rounded to two decimals and clamped into the unit square. For example angle 0 gives
        /// start (0, 0.5) and end (1, 0.5), a left-to-right gradient. Angle 45 gives start (0, 0)
        /// and end (1, 1), a top-left to bottom-right gradient.
        /// </summary>
        internal static Brush CreateLinearGradient(CellFillLinearGradient fill)
		{
			LinearGradientBrush brush = new LinearGradientBrush();

			foreach (var stop in fill.Stops)
			{
				var color = stop.ColorInfo.GetResolvedColor();
				// The resolved color is rebuilt channel by channel as a media Color, keeping its
				// alpha.
				var color2 = Color.FromArgb(color.A, color.R, color.G, color.B);
				brush.GradientStops.Add(new GradientStop(color2, stop.Offset));
			}

			Double angle = SpreadsheetUtilities.ToRadians(fill.Angle);

			// A radius of about 0.7071 reaches the corners of the unit square along the diagonals,
			// so a 45-degree gradient runs from corner to corner.
			double radius = 0.5 * Math.Sqrt(2.0);
			Double left = Math.Round(0.5 + radius * Math.Cos(angle), 2, MidpointRounding.AwayFromZero);
			Double top = Math.Round(0.5 + radius * Math.Sin(angle), 2, MidpointRounding.AwayFromZero);
			// Adding π points to the opposite side of the circle, which gives the gradient's start
			// point.
			angle += Math.PI;

			Double right = Math.Round(0.5 + radius * Math.Cos(angle), 2, MidpointRounding.AwayFromZero);
			Double bottom = Math.Round(0.5 + radius * Math.Sin(angle), 2, MidpointRounding.AwayFromZero);
			
			// On an axis the raw points reach about 1.21 or -0.21, and clamping pulls them back
			// onto the edge of the square.
			left = Synetors.CoreUtilities.Clamp(left, 0, 1);
			top = Synetors.CoreUtilities.Clamp(top, 0, 1);
			right = Synetors.CoreUtilities.Clamp(right, 0, 1);
			bottom = Synetors.CoreUtilities.Clamp(bottom, 0, 1);
			brush.StartPoint = new Point(right, bottom);
			brush.EndPoint = new Point(left, top);
			return brush;
		}


		/// <summary>
		/// Builds a brush for a pattern fill. Solid returns the cached background brush and None
		/// returns null. Every other style is a tiled DrawingBrush whose small grid of unit squares
		/// is painted in the pattern or background color. Styles with no case give null.
		/// </summary>
		internal static Brush CreatePatternBrush(CellFillPattern fill)
		{
			Brush backBrush = CreateBrush(fill.BackgroundColorInfo.GetResolvedColor());

			// This first switch handles only the two styles that need no tile. The pattern brush
			// below is resolved only for real patterns.
			switch (fill.PatternStyle)
			{
				case FillPatternStyle.Solid:
					return backBrush;

				case FillPatternStyle.None:
					return null;
			}

			Brush patternBrush = CreateBrush(fill.PatternColorInfo.GetResolvedColor());

			DrawingBrush brush = new DrawingBrush();
            DrawingGroup dg = new DrawingGroup();

			brush.AlignmentX = AlignmentX.Left;
			brush.AlignmentY = AlignmentY.Top;
			brush.TileMode = TileMode.Tile;
			brush.Stretch = Stretch.None;
			// The viewport is in absolute units, so each tile cell is one unit at its natural
			// size, and tiling repeats the cells from the top-left corner.
			brush.ViewportUnits = BrushMappingMode.Absolute;

			switch (fill.PatternStyle)
			{
				// A 4×2 tile with the pattern color on 3 + 1 + 2 = 6 of its 8 cells, so 75%
				// coverage.
				case FillPatternStyle.Gray75percent:
					{
						brush.Viewport = new Rect(0, 0, 4, 2);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 3, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 1, 2, 1))));

						break;
					}
				// A 2×2 checkerboard with pattern on 2 of its 4 cells.
				case FillPatternStyle.Gray50percent:
					{
						brush.Viewport = new Rect(0, 0, 2, 2);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 1, 1, 1))));

						break;
					}
				// A 4×2 tile with pattern on 2 of its 8 cells, so 25%.
				case FillPatternStyle.Gray25percent:
					{
						brush.Viewport = new Rect(0, 0, 4, 2);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 0, 3, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						break;
					}
				// A 4×4 tile with pattern on 2 of its 16 cells, so 12.5%.
				case FillPatternStyle.Gray12percent:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 0, 3, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 4, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 3, 4, 1))));

						break;
					}
				// An 8×4 tile with pattern on 2 of its 32 cells, so 6.25%.
				case FillPatternStyle.Gray6percent:
					{
						brush.Viewport = new Rect(0, 0, 8, 4);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 0, 7, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 8, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 2, 4, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(4, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(5, 2, 3, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 3, 8, 1))));

						break;
					}
				// A 4-wide, 1-high tile: a 2-unit pattern band between 1-unit background columns.
				case FillPatternStyle.VerticalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 1);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 0, 1, 1))));

						break;
					}
				// A 1-wide, 4-high tile: one background band 2 units high, with 1-unit pattern
				// rows above and below it.
				case FillPatternStyle.HorizontalStripe:
					{
						brush.Viewport = new Rect(0, 0, 1, 4);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 2))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						break;
					}
				// In this and the diagonal cases that follow, the pattern cells move one column
				// per row across a 4×4 tile, so the tiles join up into slanted lines.
				case FillPatternStyle.ReverseDiagonalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 3, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 3, 1, 1))));


						break;
					}
				case FillPatternStyle.DiagonalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 3, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(3, 3, 1, 1))));

						break;
					}
				case FillPatternStyle.DiagonalCrosshatch:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 3, 2, 1))));


						break;
					}
				case FillPatternStyle.ThickDiagonalCrosshatch:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 1, 4, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 4, 1))));

						break;
					}
				case FillPatternStyle.ThinHorizontalStripe:
					{
						brush.Viewport = new Rect(0, 0, 1, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 3))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						break;
					}
				case FillPatternStyle.ThinVerticalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 1);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						break;
					}
				case FillPatternStyle.ThinReverseDiagonalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 3, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 2, 3, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 3, 2, 1))));

						break;
					}
				case FillPatternStyle.ThinDiagonalStripe:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 3, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(3, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 3, 3, 1))));

						break;
					}
				case FillPatternStyle.ThinHorizontalCrosshatch:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 0, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 1, 2, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 2, 2, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 3, 4, 1))));

						break;
					}
				case FillPatternStyle.ThinDiagonalCrosshatch:
					{
						brush.Viewport = new Rect(0, 0, 4, 4);

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 0, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 1, 3, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(3, 1, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(0, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(1, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(2, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(3, 2, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(0, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(patternBrush, null, new RectangleGeometry(
							new Rect(1, 3, 1, 1))));

						dg.Children.Add(new GeometryDrawing(backBrush, null, new RectangleGeometry(
							new Rect(2, 3, 2, 1))));

						break;
					}
				// A style without a tile layout gives no brush at all, rather than a blank tiled
				// brush.
				default:
					return null;
			}
			// The drawing is attached only after all cells have been added.
			brush.Drawing = dg;

			return brush;

		}

		/// <summary>
		/// Text properties are resolved before the runs are read. Each run then becomes one or more
		/// WPF runs, with its line breaks turned into LineBreak elements.
		/// </summary>
		internal static Paragraph CreateParagraph(IGFormattedTextDocument document, Workbook workbook)
		{
			Paragraph p = new Paragraph();

			// Resolving first makes each run's TextSettings hold the values that the adapter
			// reads.
			document.ResolveTextProperties();
			string unformattedText = document.Text.ToString();

			document.ForEachRun(0, document.Length, igRun =>
			{
				CreateRuns(
					p, 
					unformattedText, 
					igRun, 
					null, // workbook brush factory not relevant for ig runs
					IGFormattedTextRunRunAdapter.Instance,
					workbook);
			});

			return p;
		}

		/// <summary>
		/// Builds one paragraph from a formatted string by passing each formatting run through
		/// CreateRuns. The workbook argument is null, so run colors are resolved through the brush
		/// factory against each run's own workbook.
		/// </summary>
		internal static Paragraph CreateParagraph(FormattedString fs, IWorkbookBrushFactory brushFactory)
		{
			string unformattedText = fs.UnformattedString;
			Paragraph paragraph = new Paragraph();

			foreach (var formattedFont in fs.GetFormattingRuns())
			{
				CreateRuns(
					paragraph, 
					unformattedText, 
					formattedFont,
					brushFactory,
					FormattedFontRunAdapter.Instance,
					null);
			}
			return paragraph;
		}

		/// <summary>
		/// Draws a rectangular gradient in the unit square. The inner rectangle from Left/Top to
		/// Right/Bottom is filled with one color, and up to four trapezoids join its edges to the
		/// outer edges of the square. Each trapezoid carries a linear gradient whose first stop
		/// lies at the inner edge and whose last stop lies at the outer edge.
		/// </summary>
		internal static Brush CreateRectangularGradient(CellFillRectangularGradient fill)
		{
			const double Extension = .01;

			// The background of this fill is made up of multiple shapes. Their edges are extended a little
			// so that no blank space appears between them.
			DrawingBrush brush = new DrawingBrush();
			// An absolute 0 to 1 viewbox lets all the geometry below be written in fractions of
			// the cell, which the brush then stretches over the area being painted.
			brush.Viewbox = new Rect(0, 0, 1, 1);
			brush.ViewboxUnits = BrushMappingMode.Absolute;

			DrawingGroup drawingGroup = new DrawingGroup();
			// One stop collection is shared by all four edge gradients, so each edge uses the same
			// color sequence.
			GradientStopCollection gsc = new GradientStopCollection();

			foreach (var stop in fill.Stops)
			{
				var color = stop.ColorInfo.GetResolvedColor();
				color = Color.FromArgb(color.A, color.R, color.G, color.B);
				gsc.Add(new GradientStop(color, stop.Offset));
			}

			// Bottom and right are clamped to no less than top and left, so an inverted fill does
			// not turn the trapezoids inside out.
			double height = Math.Abs(fill.Bottom - fill.Top);
			double width = Math.Abs(fill.Right - fill.Left);
			double top = fill.Top;
			double bottom = Math.Max(top, fill.Bottom);
			double left = fill.Left;
			double right = Math.Max(left, fill.Right);

			// A solid inner rectangle is drawn only when it has a positive width and height.
			// Otherwise the edge shapes meet without one.
			if (width > 0 && height > 0)
			{
				// TFS37805 for a rectangular gradient fill the fill area start after the expected fill position.
				// what we are going to do here is that we are going to calculate IsSingleColor inner rectangle area
				// and fill it with single color fill brush
				var stops = fill.Stops.OrderBy(s => s.Offset).ToArray();

				// Indexing stops[1] needs at least two stops in the fill.
				var firstStop = stops[0];

				Color color;
				// When only one stop has the lowest offset, that stop's color fills the inner
				// rectangle.
				if (stops[1].Offset != firstStop.Offset)
				{
					// if first two points are not same then it means we can have a single color inner rectangle
					// so fill color doesn't matter
					color = fill.Stops.OrderBy(s => s.Offset).First().ColorInfo.GetResolvedColor();
				}
				else
				{
					// otherwise we are going to calculate it by using array of stops data
					var colors = new List<Color>();
					// The loop gathers every stop that shares the lowest offset. The stops are
					// sorted, so it can stop at the first different offset.
					for (int i = 0, count = stops.Length; i < count; i++)
					{
						var stop = stops[i];
						if (stop.Offset != firstStop.Offset)
							break;

						colors.Add(stop.ColorInfo.GetResolvedColor());
					}

					// calculate the Average color.
					byte colorR = (byte)(colors.Sum(c => c.R) / colors.Count);
					// Each channel is an integer mean of the gathered colors, and alpha is forced
					// to 255. For example red (255,0,0) and blue (0,0,255) at the same offset give
					// (127,0,127).
					byte colorG = (byte)(colors.Sum(c => c.G) / colors.Count);
					byte colorB = (byte)(colors.Sum(c => c.B) / colors.Count);
					color = Color.FromArgb(255, colorR, colorG, colorB);
				}

				// The inner color also goes through the brush cache, so it comes back frozen.
				Brush brush2 = CreateBrush(color);
				drawingGroup.Children.Add(new GeometryDrawing(brush2, null, new RectangleGeometry(
					new Rect(left, top, width, height))));
			}
			// first rectangle on the left side
			if (left > 0)
			{
				// The left trapezoid runs from the square's left edge to the inner rectangle. It
				// is drawn only when the inner rectangle does not touch that edge.
				PathGeometry pgLeft = new PathGeometry();
				PathFigure pfLeft = new PathFigure();
				pfLeft.IsClosed = true;
				
				// The outer points are extended so that the shapes overlap each other.
				pfLeft.StartPoint = new Point(0, 0 - Extension);
				
				// The inner points are extended so that no gap appears next to the inner rectangle.
				pfLeft.Segments.Add(new LineSegment(new Point(left + Extension, top), false));
				pfLeft.Segments.Add(new LineSegment(new Point(left + Extension, bottom), false));
				
				pfLeft.Segments.Add(new LineSegment(new Point(0, 1 + Extension), false));

				pgLeft.Figures.Add(pfLeft);

				// The gradient axis runs from the right of the shape's bounds (the inner side) to
				// the left (the outer side), so offset 0 is at the inner rectangle.
				LinearGradientBrush lgb = new LinearGradientBrush(gsc,
														  new Point(1, 0.5),
														  new Point(0, 0.5));
				drawingGroup.Children.Add(new GeometryDrawing(lgb, null, pgLeft));
			}

			// top rectangle
			if (top > 0)
			{

				// The top trapezoid is the same construction as the left one, turned so that the
				// gradient runs upward from the inner rectangle to the top edge.
				PathGeometry pgTop = new PathGeometry();
				PathFigure pfTop = new PathFigure();
				pfTop.IsClosed = true;

				// The outer points are extended so that the shapes overlap each other.
				pfTop.StartPoint = new Point(0 - Extension, 0);
				
				// The inner points are extended so that no gap appears next to the inner rectangle.
				pfTop.Segments.Add(new LineSegment(new Point(left, top + Extension), false));
				pfTop.Segments.Add(new LineSegment(new Point(right, top + Extension), false));
				
				pfTop.Segments.Add(new LineSegment(new Point(1 + Extension, 0), false));

				pgTop.Figures.Add(pfTop);

				// From the bottom of the shape's bounds (inner) to the top (outer).
				LinearGradientBrush lgb = new LinearGradientBrush(gsc,
														  new Point(0.5, 1),
														  new Point(0.5, 0));
				drawingGroup.Children.Add(new GeometryDrawing(lgb, null, pgTop));
			}

			// horizontal rectangle (two triangles) at the right side
			if (right < 1)
			{
				// The right trapezoid is built only when the inner rectangle stops short of the
				// right edge. Its gradient runs outward to the right.
				PathGeometry pgRight = new PathGeometry();
				PathFigure pfRight = new PathFigure();
				pfRight.IsClosed = true;

				// The outer points are extended so that the shapes overlap each other.
				pfRight.StartPoint = new Point(1, 0 - Extension);
				
				// The inner points are extended so that no gap appears next to the inner rectangle.
				pfRight.Segments.Add(new LineSegment(new Point(right - Extension, top), false));
				pfRight.Segments.Add(new LineSegment(new Point(right - Extension, bottom), false));
				
				pfRight.Segments.Add(new LineSegment(new Point(1, 1 + Extension), false));

				pgRight.Figures.Add(pfRight);

				LinearGradientBrush lgb = new LinearGradientBrush(gsc,
														  new Point(0, 0.5),
														  new Point(1, 0.5));
				drawingGroup.Children.Add(new GeometryDrawing(lgb, null, pgRight));
			}

			// bottom rectangle
			if (bottom < 1)
			{
				// The bottom trapezoid is built only when the inner rectangle stops short of the
				// bottom edge. Its gradient runs outward and downward.
				PathGeometry pgBottom = new PathGeometry();
				PathFigure pfBottom = new PathFigure();
				pfBottom.IsClosed = true;

				// The outer points are extended so that the shapes overlap each other.
				pfBottom.StartPoint = new Point(0 - Extension, 1);
				
				// The inner points are extended so that no gap appears next to the inner rectangle.
				pfBottom.Segments.Add(new LineSegment(new Point(left, bottom - Extension), false));
				pfBottom.Segments.Add(new LineSegment(new Point(right, bottom - Extension), false));
				
				pfBottom.Segments.Add(new LineSegment(new Point(1 + Extension, 1), false));

				pgBottom.Figures.Add(pfBottom);

				LinearGradientBrush lgb = new LinearGradientBrush(gsc,
														  new Point(0.5, 0),
														  new Point(0.5, 1));
				drawingGroup.Children.Add(new GeometryDrawing(lgb, null, pgBottom));
			}
			brush.Drawing = drawingGroup;
			return brush;
		}

		/// <summary>
		/// Turns one source run into WPF inlines. The run's slice of the text is split at line
		/// breaks; each non-empty piece becomes a Run carrying the adapter's formatting, and each
		/// break adds a LineBreak. For example a slice "ab\ncd" adds Run "ab", LineBreak, Run "cd",
		/// while an empty slice adds a single empty Run.
		/// </summary>
		private static void CreateRuns<T>(
			Paragraph p,
			string unformattedText, 
			T sourceRun, 
			IWorkbookBrushFactory brushFactory,
			IRunAdapter<T> adapter,
			Workbook workbook)
		{
			// The adapter supplies the run's start and length within the full unformatted text,
			// and they must lie inside it.
			var chunk = unformattedText.Substring(adapter.GetStart(sourceRun), adapter.GetLength(sourceRun));

			int start = 0;
			int end = chunk.Length;

			// A do loop, so even an empty chunk passes through once and adds its empty Run.
			do
			{
				var crIndex = IndexOfCarriageReturn(chunk, start);

				string text = null;
				// A break right at start leaves text null, so consecutive breaks add only
				// LineBreaks and no empty Runs.
				if (crIndex > start)
					text = chunk.Substring(start, crIndex - start);
				else if (crIndex < 0)
				{
					// With no break left, the whole chunk is reused when nothing has been
					// consumed; otherwise the remaining tail is cut off.
					if (0 == start)
						text = chunk;
					else
						text = chunk.Substring(start, end - start);
				}

				if (null != text)
				{
					Run r = new Run(text);

					var weight = adapter.GetFontWeight(sourceRun);
					if (weight != null)
						r.FontWeight = weight.Value;

					var style = adapter.GetFontStyle(sourceRun);
					if (style != null)
						r.FontStyle = style.Value;

					var family = adapter.GetFontFamily(sourceRun);
					if (null != family)
						r.FontFamily = family;

					r.TextDecorations = WpfTextUtilities.CreateEditTextDecorations(
						adapter.GetStrikeout(sourceRun) == ExcelDefaultableBoolean.True,
						adapter.GetUnderlineStyle(sourceRun));

					// Only the three known styles set an alignment. Any other value leaves the
					// Run's default baseline in place.
					switch (adapter.GetSuperscriptSubscriptStyle(sourceRun))
					{
						case FontSuperscriptSubscriptStyle.Subscript:
							r.BaselineAlignment = BaselineAlignment.Subscript;
							break;
						case FontSuperscriptSubscriptStyle.Superscript:
							r.BaselineAlignment = BaselineAlignment.Superscript;
							break;
						case FontSuperscriptSubscriptStyle.None:
							r.BaselineAlignment = BaselineAlignment.Baseline;
							break;
					}

					// A height of 0 or less means no height was given, so the inherited font size
					// is kept.
					double height = adapter.GetFontHeight(sourceRun);
					if (height > 0d)
						r.FontSize = height;

					var foreground = adapter.GetForeground(sourceRun, brushFactory, workbook);
					if (null != foreground)
						r.Foreground = foreground;

					p.Inlines.Add(r);
				}

				// crIndex not below start means a break was found. The LineBreak is added after
				// the text that came before it, and "\r\n" is skipped as one break.
				if (crIndex >= start)
				{
					p.Inlines.Add(new LineBreak());

					start = crIndex + 1;

					if (chunk[crIndex] == '\r' && start < end && chunk[start] == '\n')
						start++;
				}
				else
				{
					// With no break left, setting start to end finishes the loop after the
					// remaining text has been emitted.
					Debug.Assert(start == 0);
					start = end;
				}
			}
			while (start < end);
		}

		/// <summary>
		/// A solid fill is turned into a cached color brush, and an image fill into an image brush
		/// decoded from its bytes. No-fill and any other fill type give null. The worksheet may be
		/// null, in which case the color is resolved without a workbook.
		/// </summary>
		internal static Brush CreateShapeFillBrush(Worksheet worksheet, ShapeFill resolvedFill)
		{
			if (resolvedFill is ShapeFillNoFill)
				return null;

			if (resolvedFill is ShapeFillSolid)
			{
				var w = worksheet != null ? worksheet.Workbook : null;
				var color = Utilities.ToNative(((ShapeFillSolid)resolvedFill).ColorInfo.GetResolvedColorInternal(w, false));
				return CreateBrush(color);
			}

			if (resolvedFill is ShapeFillImage)
			{
				var image = ((ShapeFillImage)resolvedFill).Image;
				return CreateBrush(image.Data);
			}

			return null;
		}

		/// <summary>
		/// Only solid outlines produce a pen; no-outline and any other type give null. The width is
		/// taken from EMU to twips to pixels and raised to at least pixelSize. The pen thickness is
		/// then pixelSize times that value, and the pen is frozen before it is returned.
		/// </summary>
		internal static Pen CreateShapeOutlinePen(Worksheet worksheet, ShapeOutline resolvedOutline, double pixelSize = 1)
		{
			if (resolvedOutline is ShapeOutlineNoOutline)
				return null;

			Pen pen = null;

			if (resolvedOutline is ShapeOutlineSolid)
			{
				var solidOutline = (ShapeOutlineSolid)resolvedOutline;

				var w = worksheet != null ? worksheet.Workbook : null;
				var color = Utilities.ToNative(solidOutline.ColorInfo.GetResolvedColorInternal(w, false));
				var outlineBrush = CreateBrush(color);

				var twips = Utilities.EMUToTwips(solidOutline.WidthInternal);
				// The same workbook as the colour lookup above is used, so a null worksheet is
				// allowed here too.
				twips = Math.Max(Workbook.ConvertTwipsToPixels(w, twips, true, true), pixelSize);

				// For example with pixelSize 1, an outline that converts to 0.4 pixels is raised
				// to 1, giving a 1-unit pen.
				pen = new Pen(outlineBrush, pixelSize * twips);
			}

			if (pen != null && pen.CanFreeze)
				pen.Freeze();

			return pen;
		}

		/// <summary>
		/// Reads the resolved font's values and passes them on to WpfTextUtilities. Only explicit
		/// True values turn on italic, bold and strikethrough. A non-null preferredUnderlineStyle
		/// replaces the font's own underline.
		/// </summary>
		internal static IGTextRunProperties CreateTextRunProperties(IWorkbookFont resolvedFont, Workbook workbook, IWorkbookBrushFactory brushFactory, FontUnderlineStyle? preferredUnderlineStyle = null, double? underlineThickness = null, bool useDoubleLineOffset = false)
		{
			// The foreground comes from the brush factory and not from the local cache, so callers
			// choose how colors turn into brushes.
			var foreground = brushFactory.CreateBrush(workbook, resolvedFont.ColorInfo);
			var fontFamily = resolvedFont.Name;
			var fontHeight = resolvedFont.Height;

			bool italic = resolvedFont.Italic == ExcelDefaultableBoolean.True;
			bool bold = resolvedFont.Bold == ExcelDefaultableBoolean.True;
			bool strikeThrough = resolvedFont.Strikeout == ExcelDefaultableBoolean.True;
			var superScriptSuperscript = resolvedFont.SuperscriptSubscriptStyle;

			return WpfTextUtilities.CreateTextRunProperties(
				fontFamily,
				fontHeight,
				italic,
				bold,
				strikeThrough,
				superScriptSuperscript,
				foreground,
				preferredUnderlineStyle ?? resolvedFont.UnderlineStyle,
				underlineThickness,
				useDoubleLineOffset);
		}

		/// <summary>
		/// Builds a frozen tiled image brush anchored at the top-left, with each tile the size of
		/// the image in device-independent units.
		/// </summary>
		internal static Brush CreateTileBrush(ImageSource img, double dpiX, double dpiY)
		{
			ImageBrush brush = new ImageBrush();
			brush.TileMode = TileMode.Tile;
			brush.AlignmentX = AlignmentX.Left;
			brush.AlignmentY = AlignmentY.Top;
			brush.Stretch = Stretch.None;
			brush.ViewportUnits = BrushMappingMode.Absolute;
			brush.Viewport = new Rect(0d, 0d, img.Width, img.Height);

            BitmapSource src = img as BitmapSource;

			if (null != src)
            {
				// Scaling is added only when the bitmap's own horizontal DPI or the requested dpiX
				// differs from 96. Images that are not bitmaps are never scaled.
				if (src.DpiX != 96d || dpiX != 96d)
				{
					brush.Viewbox = new Rect(0d, 0d, src.PixelWidth, src.PixelHeight);
					brush.ViewboxUnits = BrushMappingMode.Absolute;

					// The scale is the pixels per image unit times 96 over the target DPI on each
					// axis. For example a 200-pixel-wide bitmap 100 units wide at dpiX 96 scales
					// by (200/100)·(96/96) = 2.
					brush.Transform = new ScaleTransform(
						(src.PixelWidth / img.Width) * (96d / dpiX),
						(src.PixelHeight / img.Height) * (96d / dpiY));
				}
            }

			brush.ImageSource = img;
			brush.Freeze();

			return brush;
		}

		/// <summary>
		/// Builds a frozen border pen whose thickness is counted in device pixels. 96/dpi is the
		/// size of one device pixel in WPF units. Medium styles double it and Thick triples it. At
		/// 144 DPI, for example, one pixel is about 0.667 units and Medium gives about 1.333.
		/// </summary>
		internal static Pen CreateBorderPen(CellBorderPen borderStyle, Brush brush, double dpi)
		{
			var dpiRatio = 96d / dpi;
			Pen pen = new Pen();

			pen.Brush = brush;

			// Flat dash caps keep each dash exactly as long as its array entry, with no cap added
			// to its length.
			pen.DashCap = PenLineCap.Flat;

			switch (borderStyle)
			{
				case CellBorderPen.Hair:
					// WPF dash and gap lengths are multiples of the pen thickness, so these
					// patterns scale with the thickness set at the end.
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 1, 1 }), 0);
					break;

				case CellBorderPen.DashDotDot:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 9, 3, 3, 3, 3, 3 }), 0);
					break;

				case CellBorderPen.DashDot:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 9, 3, 3, 3 }), 0);
					break;

				case CellBorderPen.Dotted:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 2, 2 }), 0);
					break;

				case CellBorderPen.Dashed:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 3, 1 }), 0);
					break;

				case CellBorderPen.MediumDashDotDot:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 1.5, 1.5, 4.5, 1.5, 1.5, 1.5 }), 0);
					// Doubling the thickness also doubles each dash, which is why the medium
					// patterns use values half the size of the thin ones.
					dpiRatio = dpiRatio * 2;
					break;

				case CellBorderPen.SlantedDashDotOuter:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 5, 1, 11, 1 }), 0);
					break;

				case CellBorderPen.SlantedDashDotInner:
					// The inner slanted pattern starts one thickness into its dash array, shifting
					// its dashes relative to the outer one.
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 4, 2, 10, 2 }), 1);
					break;

				case CellBorderPen.SlantedDashDotDiagonal:
					dpiRatio = dpiRatio * 2;
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 5, 1, 2, 1 }), 0);
					break;

				case CellBorderPen.MediumDashDot:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 1.5, 1.5, 4.5, 1.5, 1.5, 1.5 }), 0);
					dpiRatio = dpiRatio * 2;
					break;

				case CellBorderPen.MediumDashed:
					pen.DashStyle = new DashStyle(new DoubleCollection(new double[] { 4.5, 1.5 }), 0);
					dpiRatio = dpiRatio * 2;
					break;

				case CellBorderPen.Medium:
					dpiRatio = dpiRatio * 2;
					break;

				case CellBorderPen.Thick:
					dpiRatio = dpiRatio * 3;
					break;
			}

			// The thickness is set after the switch because several cases change the ratio.
			pen.Thickness = dpiRatio;
			pen.Freeze();
			return pen;
		}

		/// <summary>
		/// Walks backward from the pointer to the start of the document and counts characters. Text
		/// runs count their length, and each LineBreak and each move into an earlier paragraph
		/// count 2, matching a "\r\n" pair. GetTextPointerAtCharOffset uses the same counting going
		/// forward, so the two functions invert each other.
		/// </summary>
		internal static int GetCharOffsetFromTextPointer(TextPointer ptr)
		{
            int offset = 0;
			Paragraph lastParagraph = null;

            while (ptr != null)
            {
				Paragraph par = ptr.Paragraph;

				// The pointer's own paragraph is recorded first. After that, each change to a
				// different, non-null paragraph adds the 2 characters of a paragraph break.
				if (lastParagraph == null)
				{
					lastParagraph = par;
				}
				else if (par != null && par != lastParagraph)
				{
					lastParagraph = par;

					// account for the 2 added when creating the paragraph
					offset += 2;
				}

				TextPointerContext context = ptr.GetPointerContext(LogicalDirection.Backward);

                if (context == TextPointerContext.Text)
                {
                    // While nothing has been counted yet, the pointer may sit in the middle of a
                    // text run, so only the characters between the pointer and the start of that
                    // run are counted. GetOffsetToPosition is negative going backward, which is
                    // why it is subtracted.
                    if (offset == 0)
                    {
                        // when we get a context from a position we get the
                        // preceding context so we need to 
                        TextPointer previousPosition = ptr.GetNextContextPosition(LogicalDirection.Backward);

                        int charsToPrevious = ptr.GetOffsetToPosition(previousPosition);
                        offset -= charsToPrevious;
                    }
                    else
                    {
                        // Once counting has started, every earlier text run is counted in full.
                        offset += ptr.GetTextRunLength(LogicalDirection.Backward);
                    }
                }
                else if (context == TextPointerContext.ElementEnd)
                {
                    // Closing tags are passed over, except a LineBreak, which adds its two
                    // characters.
                    if (ptr.GetAdjacentElement(LogicalDirection.Backward) as LineBreak != null)
                        offset += 2;
                }

                // get the next position
                ptr = ptr.GetNextContextPosition(LogicalDirection.Backward);
            }

            return offset;
        }

		/// <summary>
		/// The invariant form is preferred so that font names stay the same across cultures. The
		/// current culture is used only when the invariant conversion returns null.
		/// </summary>
		internal static string GetFontName(FontFamily font)
		{
			string fontName = FontFamilyConverter.ConvertToInvariantString(font);
			if (fontName == null)
				fontName = FontFamilyConverter.ConvertToString(null, System.Globalization.CultureInfo.CurrentCulture, font);

			return fontName;
		}

		/// <summary>
		/// Only subscript and superscript have matching styles. Any other baseline alignment, for
		/// example Top or Center, maps to None.
		/// </summary>
		internal static FontSuperscriptSubscriptStyle GetSuperscriptSubscript(BaselineAlignment baseline)
		{
			switch(baseline)
			{
				case BaselineAlignment.Subscript:
					return FontSuperscriptSubscriptStyle.Subscript;
				case BaselineAlignment.Superscript:
					return FontSuperscriptSubscriptStyle.Superscript;
				default:
					return FontSuperscriptSubscriptStyle.None;
			}
		}


		/// <summary>
		/// Reads strikethrough and underline from WPF decorations. Any strikethrough entry means
		/// true. One underline means single and two or more mean double, and an underline pen with
		/// no brush marks the accounting variants. Null decorations give null for both outputs.
		/// </summary>
		internal static void GetTextDecorationInfo(TextDecorationCollection decorations, out bool? strikeThrough, out FontUnderlineStyle? underlineStyle)
		{
			if (decorations == null)
			{
				underlineStyle = null;
				strikeThrough = null;
				return;
			}

			int strikethroughCount = 0;
			int underlineCount = 0;
			// One accounting underline is enough to turn the whole result into its accounting
			// variant.
			bool withAccounting = false;
			foreach (var decoration in decorations)
			{
				switch (decoration.Location)
				{
					case TextDecorationLocation.Strikethrough:
						strikethroughCount++;
						break;
					case TextDecorationLocation.Underline:
						underlineCount++;
						if (decoration.Pen != null && decoration.Pen.Brush == null)
							withAccounting = true;
						break;
				}
			}

			// A non-null collection always gives definite values, false and None, even when it
			// contains no decorations.
			strikeThrough = strikethroughCount > 0;

			if (underlineCount > 0)
			{
				if (underlineCount == 1)
					underlineStyle = withAccounting ? FontUnderlineStyle.SingleAccounting : FontUnderlineStyle.Single;
				else
					underlineStyle = withAccounting ? FontUnderlineStyle.DoubleAccounting : FontUnderlineStyle.Double;
			}
			else
				underlineStyle = FontUnderlineStyle.None;
		}


		/// <summary>
		/// Finds the position that GetCharOffsetFromTextPointer would map to charOffset. It walks
		/// forward, counting text run lengths, 2 for each LineBreak and 2 for each paragraph
		/// change. An offset past the end gives the last insertion position in the document.
		/// </summary>
		internal static TextPointer GetTextPointerAtCharOffset(FlowDocument document, int charOffset)
		{
			TextPointer pointer = document.ContentStart;

			// Offset 0 is always the start of the content, which skips the walk.
			if (charOffset == 0)
				return pointer;

			int offset = 0;
			Paragraph lastParagraph = null;

			while (pointer != null)
			{
				Paragraph par = pointer.Paragraph;

				if (lastParagraph == null)
				{
					lastParagraph = par;
				}
				else if (par != null && par != lastParagraph)
				{
					lastParagraph = par;

					// account for the 2 added when creating the paragraph
					offset += 2;
				}

				TextPointerContext context = pointer.GetPointerContext(LogicalDirection.Forward);

				if (context == TextPointerContext.Text)
				{
					// The target lies in this run when the run reaches or passes it, and the
					// pointer is then moved to the exact character within the run.
					int charsInContext = pointer.GetTextRunLength(LogicalDirection.Forward);

					if (offset + charsInContext >= charOffset)
					{
						return pointer.GetPositionAtOffset(charOffset - offset);
					}
					else
					{
						offset += charsInContext;
					}
				}
				else if (context == TextPointerContext.ElementStart)
				{
					Debug.Assert(pointer.GetPointerContext(LogicalDirection.Forward) == TextPointerContext.ElementStart);
					// the only other element type we should find is a linebreak so account for the 2 chars it represents
					if (pointer.GetAdjacentElement(LogicalDirection.Forward) as LineBreak != null)
					{
						// A target that falls on or just past a LineBreak is moved past the break,
						// to the position after it.
						if (offset + 2 >= charOffset)
						{
							// if we found the linebreak then the character offset should
							// be a linebreak and therefore we want to move past it
							return pointer.GetNextContextPosition(LogicalDirection.Forward);
						}

						offset += 2;
					}
				}

				// Other element starts and ends count no characters and are simply stepped over.
				pointer = pointer.GetNextContextPosition(LogicalDirection.Forward);
			}

			// if we didn't find it then it's past the end of the document
			// so we just return the last position
			return document.ContentEnd.GetInsertionPosition(LogicalDirection.Backward);
		}

		/// <summary>
		/// Creates the transform when it is null. Otherwise only its two scale entries are changed
		/// and written back, so any offsets already in the matrix are kept.
		/// </summary>
		internal static void InitializeZoomTransform(ref MatrixTransform zoomTransform, double zoomLevel = 1)
		{
			if (null == zoomTransform)
			{
				zoomTransform = new MatrixTransform(zoomLevel, 0, 0, zoomLevel, 0, 0);
			}
			else
			{
				// Matrix is a struct, so the changed copy must be assigned back for the change to
				// take effect.
				Matrix m = zoomTransform.Matrix;
				m.M11 = m.M22 = zoomLevel;
				zoomTransform.Matrix = m;
			}
        }

		// Clears the local values of the non-readonly properties of a DependencyObject, except
		// those in propertiesToSkip.
		internal static void ResetLocalProperties(DependencyObject d, IList<DependencyProperty> propertiesToSkip = null)
		{
			// The properties are gathered first and cleared after the enumeration has finished.
			// Read-only properties are left alone, and so is any property in the skip list.
			IList<DependencyProperty> properties = null;

			LocalValueEnumerator wbViewTransformEnum = d.GetLocalValueEnumerator();

			while (wbViewTransformEnum.MoveNext())
			{
				var prop = wbViewTransformEnum.Current.Property;

				if (!prop.ReadOnly)
				{
					if (propertiesToSkip == null || !propertiesToSkip.Contains(prop))
					{
						if (null == properties)
							properties = new List<DependencyProperty>();

						properties.Add(prop);
					}
				}
			}

			if (null != properties)
			{
				foreach (var property in properties)
					d.ClearValue(property);
			}
		}

		internal static MessageBoxResult ShowMessageBox(FrameworkElement associatedControl, string message, string caption, MessageBoxButton buttons, MessageBoxImage icon, MessageBoxResult defaultResult)
		{
			// An empty caption is replaced by the product name of the entry assembly when one is
			// available. Failures while reading it are ignored, and the caption stays empty.
			if (string.IsNullOrEmpty(caption))
			{
				// use the application header as the default caption
				try
				{
					// GetEntryAssembly can return null, for example when the code is hosted
					// without a managed entry point.
					System.Reflection.Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
					if (assembly != null)
					{
						object[] products = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
						if (products != null && products.Length > 0)
							caption = ((System.Reflection.AssemblyProductAttribute)products[0]).Product;
					}
				}
				catch
				{
				}
			}

			return Synetors.Windows.Utilities.ShowMessageBox(associatedControl, message, caption, buttons, icon, defaultResult);
		}

		/// <summary>
		/// Resolved colors go through the local brush cache. Unresolved ones, such as theme-based
		/// colors, go to the color-info brush factory, which keeps the link to the color info. A
		/// null color info gives null.
		/// </summary>
		internal static Brush ToBrush(this WorkbookColorInfo colorInfo, Workbook workbook)
		{
			if (colorInfo == null)
				return null;

			if (colorInfo.IsResolved)
				return CreateBrush(colorInfo.GetResolvedColor(workbook));

			return WorkbookBrushFactory.ColorInfoSolidColorBrush.CreateBrush(workbook, colorInfo);
		}

		/// <summary>
		/// Only solid brushes have a color info. The factory's own mapping is tried first, so that
		/// a brush it created turns back into its original color info; otherwise the brush's plain
		/// color is wrapped in a new one. Other brush types give null.
		/// </summary>
		internal static WorkbookColorInfo ToColorInfo(this Brush brush)
		{
			var scb = brush as SolidColorBrush;

			if (scb == null)
				return null;

			var colorInfo = WorkbookBrushFactory.GetColorInfo(scb);

			if (colorInfo != null)
				return colorInfo;

			return new WorkbookColorInfo(scb.Color);
		}

		/// <summary>
		/// Left is both the match for Left and the fallback for any value not listed.
		/// </summary>
		internal static HorizontalTextAlignment ToHorizontalTextAlignment(TextAlignment alignment)
		{
			switch (alignment)
			{
				case TextAlignment.Justify: return HorizontalTextAlignment.Justify;
				case TextAlignment.Left: return HorizontalTextAlignment.Left;
				case TextAlignment.Right: return HorizontalTextAlignment.Right;
				case TextAlignment.Center: return HorizontalTextAlignment.Center;
			}

			return HorizontalTextAlignment.Left;
		}

		/// <summary>
		/// Unlike ToBrush, this always resolves the color first and returns a cached solid brush.
		/// </summary>
		internal static Brush ToResolvedBrush(this WorkbookColorInfo colorInfo, Workbook workbook)
		{
			return CreateBrush(workbook, colorInfo);
		}
		#endregion // Internal Methods
        
        #endregion // Methods

        #region IRunAdapter<T> interface

        /// <summary>
        /// Lets CreateRuns read the text range and formatting of two different run types. A null or
        /// non-positive answer means the value is not set, and the Run keeps its inherited value.
        /// </summary>
        internal interface IRunAdapter<T>
		{
			int GetStart(T run);
			int GetLength(T run);
			FontWeight? GetFontWeight(T run);
			FontStyle? GetFontStyle(T run);
			FontFamily GetFontFamily(T run);
			ExcelDefaultableBoolean GetStrikeout(T run);
			FontUnderlineStyle GetUnderlineStyle(T run);
			FontSuperscriptSubscriptStyle GetSuperscriptSubscriptStyle(T run);
			double GetFontHeight(T run);
			Brush GetForeground(T run, IWorkbookBrushFactory brushFactory, Workbook workbook);
		}
		
		#endregion //IRunAdapter<T> interface

		#region IGFormattedTextRunRunAdapter class

		/// <summary>
		/// Reads formatting from a run's TextSettings. Unset values become null, None or 0 so that
		/// CreateRuns leaves them as they are.
		/// </summary>
		private class IGFormattedTextRunRunAdapter : IRunAdapter<IGFormattedTextRun>
		{
			#region Static members

			/// <summary>
			/// A single stateless instance is shared by every call.
			/// </summary>
			internal static readonly IRunAdapter<IGFormattedTextRun> Instance = new IGFormattedTextRunRunAdapter();

			#endregion //Static members

			int IRunAdapter<IGFormattedTextRun>.GetStart(IGFormattedTextRun run)
			{
				return run.Start;
			}

			int IRunAdapter<IGFormattedTextRun>.GetLength(IGFormattedTextRun run)
			{
				return run.Length;
			}

			/// <summary>
			/// A nullable flag gives three outcomes: bold, normal, or null to leave the weight
			/// inherited.
			/// </summary>
			FontWeight? IRunAdapter<IGFormattedTextRun>.GetFontWeight(IGFormattedTextRun run)
			{
				var isBold = run.TextSettings.Bold;
				return isBold != null
					? isBold.Value ? FontWeights.Bold : FontWeights.Normal 
					: (FontWeight?)null;
			}

			FontStyle? IRunAdapter<IGFormattedTextRun>.GetFontStyle(IGFormattedTextRun run)
			{
				var isItalic = run.TextSettings.Italic;
				return isItalic != null
					? isItalic.Value ? FontStyles.Italic : FontStyles.Normal
					: (FontStyle?)null;
			}

			FontFamily IRunAdapter<IGFormattedTextRun>.GetFontFamily(IGFormattedTextRun run)
			{
				return run.TextSettings.Font;
			}

			ExcelDefaultableBoolean IRunAdapter<IGFormattedTextRun>.GetStrikeout(IGFormattedTextRun run)
			{
				return run.TextSettings.StrikeThrough.ToExcelDefaultableBoolean();
			}

			/// <summary>
			/// The underline value is cast directly, so its integer values must line up with
			/// FontUnderlineStyle.
			/// </summary>
			FontUnderlineStyle IRunAdapter<IGFormattedTextRun>.GetUnderlineStyle(IGFormattedTextRun run)
			{
				return run.TextSettings.UnderlineStyle == null
					? FontUnderlineStyle.None
					: (FontUnderlineStyle)run.TextSettings.UnderlineStyle;
			}

            FontSuperscriptSubscriptStyle IRunAdapter<IGFormattedTextRun>.GetSuperscriptSubscriptStyle(IGFormattedTextRun run)
			{
				return run.TextSettings.SuperSubScript == null
					? FontSuperscriptSubscriptStyle.None
					: (FontSuperscriptSubscriptStyle)run.TextSettings.SuperSubScript;
			}

			/// <summary>
			/// 0 signals that no height was set, and CreateRuns then keeps the inherited size.
			/// </summary>
			double IRunAdapter<IGFormattedTextRun>.GetFontHeight(IGFormattedTextRun run)
			{
				return run.TextSettings.Height == null
					? 0
					: (double)run.TextSettings.Height;
			}

			/// <summary>
			/// The brush factory argument is ignored, and the color is resolved through ToBrush
			/// against the workbook given.
			/// </summary>
			Brush IRunAdapter<IGFormattedTextRun>.GetForeground(IGFormattedTextRun run, IWorkbookBrushFactory brushFactory, Workbook workbook)
			{
				return run.TextSettings.Foreground.ToBrush(workbook);
			}
		}

		#endregion //IGFormattedTextRunRunAdapter class

		#region FormattedFontRunAdapter class

		/// <summary>
		/// Reads formatting from a FormattedString run. Default values become null, and heights are
		/// converted from twips to pixels and scaled down for raised or lowered text.
		/// </summary>
		private class FormattedFontRunAdapter : IRunAdapter<FormattedFontBase>
		{
			#region Static members

			internal static readonly IRunAdapter<FormattedFontBase> Instance = new FormattedFontRunAdapter();

			#endregion //Static members

			int IRunAdapter<FormattedFontBase>.GetStart(FormattedFontBase run)
			{
				return run.StartIndex;
			}

			int IRunAdapter<FormattedFontBase>.GetLength(FormattedFontBase run)
			{
				return run.Length;
			}

			/// <summary>
			/// Default gives null, so the run's weight comes from the surrounding text.
			/// </summary>
			FontWeight? IRunAdapter<FormattedFontBase>.GetFontWeight(FormattedFontBase run)
			{
				if (run.Bold == ExcelDefaultableBoolean.True)
					return FontWeights.Bold;

				if (run.Bold == ExcelDefaultableBoolean.False)
					return FontWeights.Normal;

				return null;
			}

			FontStyle? IRunAdapter<FormattedFontBase>.GetFontStyle(FormattedFontBase run)
			{
				if (run.Italic == ExcelDefaultableBoolean.True)
					return FontStyles.Italic;

				if (run.Italic == ExcelDefaultableBoolean.False)
					return FontStyles.Normal;

				return null;
			}

			/// <summary>
			/// An empty or null name gives null, so the inherited font family is kept.
			/// </summary>
			FontFamily IRunAdapter<FormattedFontBase>.GetFontFamily(FormattedFontBase run)
			{
				return run.Name != null && run.Name.Length > 0
					? SpreadsheetUtilities.GetFontFamily(run.Name)
					: null;
			}

			ExcelDefaultableBoolean IRunAdapter<FormattedFontBase>.GetStrikeout(FormattedFontBase run)
			{
				return run.Strikeout;
			}

			FontUnderlineStyle IRunAdapter<FormattedFontBase>.GetUnderlineStyle(FormattedFontBase run)
			{
				return run.UnderlineStyle;
			}

			FontSuperscriptSubscriptStyle IRunAdapter<FormattedFontBase>.GetSuperscriptSubscriptStyle(FormattedFontBase run)
			{
				return run.SuperscriptSubscriptStyle;
			}

			double IRunAdapter<FormattedFontBase>.GetFontHeight(FormattedFontBase run)
			{
				// The Height property on run is in twips, but this provides font height in pixels.
				if (run.Height > 0)
				{
					// The height is scaled for super/subscript after conversion. For example a
					// superscript run that converts to 20 pixels is drawn at 20 × 0.66 = 13.2.
					double height			= SpreadsheetUtilities.ConvertTwipsToLogicalPixels(run.Height);
					double fontSizeFactor	= this.GetFontFactor(run);

					return height * fontSizeFactor;
				}

				return 0d;
			}

			/// <summary>
			/// The caller's workbook is preferred, and the run's own workbook is used when none is
			/// given. A run with no color info gives null, leaving the inherited foreground.
			/// </summary>
			Brush IRunAdapter<FormattedFontBase>.GetForeground(FormattedFontBase run, IWorkbookBrushFactory brushFactory, Workbook workbook)
			{
				return (run.ColorInfo != null)
					? brushFactory.CreateBrush(workbook ?? run.Workbook, run.ColorInfo)
					: null;
			}

			/// <summary>
			/// Calc calculation for factor by which font size should be multiplied to get actual font size.
			/// </summary>
			/// <param name="run">Font information.</param>
			/// <returns>Factor value.</returns>
			private double GetFontFactor(FormattedFontBase run)
			{
				// Subscript and superscript share the same reduction, and every other style keeps
				// full size.
				switch (run.SuperscriptSubscriptStyle)
				{
					case FontSuperscriptSubscriptStyle.Subscript:
					case FontSuperscriptSubscriptStyle.Superscript:
						return SubscriptSuperscriptFontFactor;

					default:
						return 1;
				}
			}
		}
		#endregion //FormattedFontRunAdapter class
	}
}
