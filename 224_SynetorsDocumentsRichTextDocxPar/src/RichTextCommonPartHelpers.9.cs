/*
 * Writes WordprocessingML table property elements for rich text tables, rows and cells through the
 * part manager's XML writer. Each Save method opens its own element with a Word write helper,
 * writes a child element only for each setting that has a value, and closes that element with
 * WriteEndElement, so the writer must already be inside the intended parent when a method is
 * called. Cell settings pass through the border, shading, margin and extent helpers, and table
 * settings pass through the extent, border, shading and margin helpers. Within each method, child
 * elements are written in a fixed order. Methods that take a settings object return without
 * writing anything when it is null.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using RichTextBordering = Synetors.Documents.RichText.Serialization.BorderSide;
using Word = Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	#region RichTextCommonPartHelpers Class
	internal static partial class RichTextCommonPartHelpers
	{
		/// <summary>
		/// Carries the side being written, along with the cell context and resolution flags, into
		/// SaveBorder. SaveTableCellBorderSettings builds one instance and changes only BorderSide
		/// between calls, which is why BorderSide is writable while the other two fields are
		/// readonly.
		/// </summary>
		public struct BorderInfo
		{
			public readonly TableCellBorderResolutionFlags BorderResolutionFlags;
			public RichTextBordering BorderSide;
			public readonly bool IsInTableCell;

			/// <summary>
			/// When a caller omits borderResolutionFlags, the field gets the enum's zero value.
			/// </summary>
			public BorderInfo(RichTextBordering borderSide, bool isInTableCell = false, TableCellBorderResolutionFlags borderResolutionFlags = 0)
			{
				this.BorderResolutionFlags = borderResolutionFlags;
				this.BorderSide = borderSide;
				this.IsInTableCell = isInTableCell;
			}
		}

		/// <summary>
		/// Saves the table cell border settings.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableCellBorderSettings">The table cell border settings.</param>
		/// <param name="isInTableCell">if set to <c>true</c> [is in table cell].</param>
		/// <param name="tableCellResolutionFlags">The table cell resolution flags.</param>
		public static void SaveTableCellBorderSettings(this XmlPartManagerBase partManager, TableCellBorderSettings tableCellBorderSettings, bool isInTableCell, TableCellBorderResolutionFlags tableCellResolutionFlags)
		{
			// Returning here, before tcBorders is opened, keeps an empty borders element out of
			// the output.
			if (tableCellBorderSettings == null)
				return;

			Word.WriteTcBordersElement(partManager);

			// Each side is saved in turn in this fixed sequence. BorderInfo is a struct passed by
			// value, so reassigning BorderSide afterwards does not change what an earlier
			// SaveBorder call received.
			var borderInfo = new BorderInfo(RichTextBordering.Top, isInTableCell, tableCellResolutionFlags);
			SaveBorder(partManager, tableCellBorderSettings.Top, borderInfo, Word.WriteTopElement);
			borderInfo.BorderSide = RichTextBordering.Start;
			SaveBorder(partManager, tableCellBorderSettings.Start, borderInfo, Word.WriteStartElement);
			borderInfo.BorderSide = RichTextBordering.Bottom;
			SaveBorder(partManager, tableCellBorderSettings.Bottom, borderInfo, Word.WriteBottomElement);
			borderInfo.BorderSide = RichTextBordering.End;
			SaveBorder(partManager, tableCellBorderSettings.End, borderInfo, Word.WriteEndElement);
			borderInfo.BorderSide = RichTextBordering.InsideHorizontal;
			SaveBorder(partManager, tableCellBorderSettings.InsideHorizontal, borderInfo, Word.WriteInsideHElement);
			borderInfo.BorderSide = RichTextBordering.InsideVertical;
			SaveBorder(partManager, tableCellBorderSettings.InsideVertical, borderInfo, Word.WriteInsideVElement);
			borderInfo.BorderSide = RichTextBordering.BottomRightToTopLeft;
			SaveBorder(partManager, tableCellBorderSettings.BottomRightToTopLeft, borderInfo, Word.WriteTl2brElement);
			borderInfo.BorderSide = RichTextBordering.BottomLeftToTopRight;
			SaveBorder(partManager, tableCellBorderSettings.BottomLeftToTopRight, borderInfo, Word.WriteTr2blElement);

			// Closes the tcBorders element opened above, so each SaveBorder call must leave the
			// writer at the tcBorders level.
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Saves the table cell settings.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableCellSettingsBase">The table cell settings base.</param>
		/// <param name="isInTableCell">if set to <c>true</c> [is in table cell].</param>
		public static void SaveTableCellSettings(this XmlPartManagerBase partManager, TableCellSettingsBase tableCellSettingsBase, bool isInTableCell)
		{
			if (tableCellSettingsBase == null)
				return;

			// Base settings that are not TableCellSettings give null here. In that case only the
			// shared base properties are written: borders, shading, wrap, margins and vertical
			// alignment.
			TableCellSettings tableCellSettings = tableCellSettingsBase as TableCellSettings;

			Word.WriteTcPrElement(partManager);

			// Stays zero unless the settings are TableCellSettings, and is then passed on to every
			// border side.
			TableCellBorderResolutionFlags tableCellResolutionFlags = 0;
			if (tableCellSettings != null)
			{
				tableCellResolutionFlags = tableCellSettings.BorderResolutionFlags;

				// SaveTableExtent opens and closes the tcW element itself, which is why no
				// WriteEndElement follows.
				if (tableCellSettings.PreferredWidth.HasValue == true)
					partManager.SaveTableExtent(tableCellSettings.PreferredWidth.Value, Word.WriteTcWElement);

				if (tableCellSettings.ColumnSpan.HasValue == true)
				{
					Word.WriteGridSpanElement(partManager, tableCellSettings.ColumnSpan.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (tableCellSettings.VerticalMerge.HasValue == true)
				{
					Word.WriteVMergeElement(partManager, tableCellSettings.VerticalMerge.Value.ToST_Merge());
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// Passing null borders writes nothing, because SaveTableCellBorderSettings returns
			// early.
			partManager.SaveTableCellBorderSettings(tableCellSettingsBase.Borders, isInTableCell, tableCellResolutionFlags);
			partManager.SaveShading(tableCellSettingsBase.Shading);

			// Wrap is inverted because the element expresses noWrap: Wrap=false writes noWrap
			// true, and Wrap=true writes noWrap false.
			if (tableCellSettingsBase.Wrap.HasValue == true)
			{
				Word.WriteNoWrapElement(partManager, !tableCellSettingsBase.Wrap.Value);
				partManager.XmlWriteManager.WriteEndElement();
			}

			partManager.SaveCellMargins(tableCellSettingsBase.Margins, Word.WriteTcMarElement);

			// The TableCellSettings checks are split into several blocks so that its properties
			// fall between the base properties in the order this method writes them.
			if (tableCellSettings != null)
			{
				if (tableCellSettings.FlowDirection.HasValue == true)
				{
					Word.WriteTextDirectionElement(partManager, tableCellSettings.FlowDirection.Value.ToST_TextDirection());
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (tableCellSettings.FitText.HasValue == true)
				{
					Word.WriteTcFitTextElement(partManager, tableCellSettings.FitText.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			if (tableCellSettingsBase.VerticalAlignment.HasValue == true)
			{
				Word.WriteVAlignElement(partManager, tableCellSettingsBase.VerticalAlignment.Value.ToST_VerticalJc());
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (tableCellSettings != null)
			{
				if (tableCellSettings.HideMark.HasValue == true)
				{
					Word.WriteHideMarkElement(partManager, tableCellSettings.HideMark.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				// The ids are comma-separated, and each one becomes a header child inside a single
				// headers element. For example, "h1,h2" writes two header children. Split neither
				// trims nor drops empty parts, so "h1,,h2" writes an empty id and "h1, h2" keeps
				// the leading space.
				if (string.IsNullOrEmpty(tableCellSettings.AssociatedHeaderCellIds) == false)
				{
					string[] splits = tableCellSettings.AssociatedHeaderCellIds.Split(',');

					Word.WriteHeadersElement(partManager);
					foreach (string headerId in splits)
					{
						Word.WriteHeaderElement(partManager, headerId);
						partManager.XmlWriteManager.WriteEndElement();
					}
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// Closes the tcPr element opened at the start of the method.
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Saves the table extent.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableExtent">The table extent.</param>
		/// <param name="writeElementCallback">The write element callback.</param>
		public static void SaveTableExtent(this XmlPartManagerBase partManager, TableExtent tableExtent, System.Action<XmlPartManagerBase, ST_MeasurementOrPercent, ST_TblWidth> writeElementCallback)
		{
			// GetTableExtentValues turns the extent into a value and a width type. The callback
			// opens one element with both values, and this method closes it, so the callback must
			// open exactly one element.
			ST_MeasurementOrPercent width;
			ST_TblWidth widthType;
			partManager.GetTableExtentValues(tableExtent, out width, out widthType);

			writeElementCallback(partManager, width, widthType);
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Saves the table grid.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableGrid">The table grid.</param>
		public static void SaveTableGrid(this XmlPartManagerBase partManager, TableGrid tableGrid)
		{
			if (tableGrid == null)
				return;

			// Writes one gridCol per column, in the order of the Columns collection.
			Word.WriteTblGridElement(partManager);
			foreach (TableColumn column in tableGrid.Columns)
			{
				// Each column width is written as its Twips value.
				Word.WriteGridColElement(partManager, new ST_TwipsMeasure(column.Width.Twips));
				partManager.XmlWriteManager.WriteEndElement();
			}
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Saves the table row settings.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableRowSettings">The table row settings.</param>
		public static void SaveTableRowSettings(this XmlPartManagerBase partManager, TableRowSettingsBase tableRowSettings)
		{
			if (tableRowSettings == null)
				return;

			// As with cells, base row settings that are not TableRowSettings give null here. Only
			// AllowSplit, CellSpacing and Alignment can then be written.
			TableRowSettings rowSettings = tableRowSettings as TableRowSettings;

			Word.WriteTrPrElement(partManager);

			if (rowSettings != null)
			{
				if (rowSettings.LeadingEmptyCellCount.HasValue == true)
				{
					Word.WriteGridBeforeElement(partManager, rowSettings.LeadingEmptyCellCount.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (rowSettings.TrailingEmptyCellCount.HasValue == true)
				{
					Word.WriteGridAfterElement(partManager, rowSettings.TrailingEmptyCellCount.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				// SaveTableExtent opens and closes the wBefore and wAfter elements itself.
				if (rowSettings.LeadingEmptyAreaPreferredWidth.HasValue == true)
					partManager.SaveTableExtent(rowSettings.LeadingEmptyAreaPreferredWidth.Value, Word.WriteWBeforeElement);

				if (rowSettings.TrailingEmptyAreaPreferredWidth.HasValue == true)
					partManager.SaveTableExtent(rowSettings.TrailingEmptyAreaPreferredWidth.Value, Word.WriteWAfterElement);
			}

			if (tableRowSettings.AllowSplit.HasValue == true)
			{
				// AllowSplit is inverted into cantSplit: AllowSplit=false writes cantSplit true.
				Word.WriteCantSplitElement(partManager, !tableRowSettings.AllowSplit.Value);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (rowSettings != null)
			{
				if (rowSettings.Height.HasValue == true)
				{
					// The height value carries both an extent, written in twips, and a rule, and
					// both go onto the single trHeight element.
					var thh = rowSettings.Height.Value;
					Word.WriteTrHeightElement(partManager, thh.Extent.ToST_TwipsMeasure(), thh.Rule.ToST_HeightRule());
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			if (tableRowSettings.CellSpacing.HasValue == true)
				partManager.SaveExtentAsTableExtent(tableRowSettings.CellSpacing.Value, Word.WriteTblCellSpacingElement);

			if (tableRowSettings.Alignment.HasValue == true)
			{
				Word.WriteJcElement(partManager, tableRowSettings.Alignment.Value.ToST_JcTable());
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (rowSettings != null)
			{
				if (rowSettings.Hidden.HasValue == true)
				{
					Word.WriteHiddenElement(partManager, rowSettings.Hidden.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// Closes the trPr element opened at the start of the method.
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Saves the table settings.
		/// </summary>
		/// <param name="partManager">The part manager.</param>
		/// <param name="tableLevelSettingsBase">The table level settings base.</param>
		/// <param name="styleId">The style id.</param>
		/// <param name="writeElementStartAction">The write element start action.</param>
		/// <param name="rowsInBand">The rows in band.</param>
		/// <param name="columnsInBand">The columns in band.</param>
		public static void SaveTableSettings(
			this XmlPartManagerBase partManager,
			TableLevelSettingsBase tableLevelSettingsBase,
			string styleId = null,
			System.Action<XmlPartManagerBase> writeElementStartAction = null,
			int? rowsInBand = null,
			int? columnsInBand = null)
		{
			// The method writes nothing only when all four inputs are absent. A style id or a band
			// size alone is enough to produce the element, even with null settings.
			if (tableLevelSettingsBase == null && styleId == null && rowsInBand.HasValue == false && columnsInBand.HasValue == false)
				return;

			// Either cast can be null. TableSettings adds floating position, flow direction and
			// preferred width, while TableInstanceSettingsBase adds layout and area usage flags.
			TableInstanceSettingsBase tableInstanceSettings = tableLevelSettingsBase as TableInstanceSettingsBase;
			TableSettings tableSettings = tableLevelSettingsBase as TableSettings;

			// A caller can supply its own start action to open a different element in place of
			// tblPr. The final WriteEndElement closes whichever element was opened here.
			if (writeElementStartAction == null)
				Word.WriteTblPrElement(partManager);
			else
				writeElementStartAction(partManager);

			if (styleId != null)
			{
				Word.WriteTblStyleElement(partManager, styleId);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (tableLevelSettingsBase != null && tableSettings != null)
			{
				if (tableSettings.FloatingSettings != null)
				{
					FloatingTableSettings fts = tableSettings.FloatingSettings;
					// Each floating setting is converted separately, so any value that is absent
					// reaches WriteTblPPrElement as null.
					ST_TwipsMeasure? leftFromText = fts.LeftFromText.ToST_TwipsMeasure();
					ST_TwipsMeasure? rightFromText = fts.RightFromText.ToST_TwipsMeasure();
					ST_TwipsMeasure? topFromText = fts.TopFromText.ToST_TwipsMeasure();
					ST_TwipsMeasure? bottomFromText = fts.BottomFromText.ToST_TwipsMeasure();
					ST_VAnchor? vAnchor = fts.VerticalAnchor.ToST_VAnchor();
					ST_HAnchor? hAnchor = fts.HorizontalAnchor.ToST_HAnchor();
					ST_XAlign? horizontalAlignment = fts.HorizontalAlignment.ToST_XAlign();
					ST_SignedTwipsMeasure? x = fts.X.ToST_SignedTwipsMeasure();
					ST_YAlign? verticalAlignment = fts.VerticalAlignment.ToST_YAlign();
					ST_SignedTwipsMeasure? y = fts.Y.ToST_SignedTwipsMeasure();

					Word.WriteTblPPrElement(partManager, leftFromText, rightFromText, topFromText, bottomFromText, vAnchor, hAnchor, horizontalAlignment, x, verticalAlignment, y);
					partManager.XmlWriteManager.WriteEndElement();

					if (fts.AllowOverlap.HasValue == true)
					{
						// AllowOverlap=true writes Overlap, and false writes Never. When
						// AllowOverlap has no value, no tblOverlap element is written.
						Word.WriteTblOverlapElement(partManager, fts.AllowOverlap.Value ? ST_TblOverlap.Overlap : ST_TblOverlap.Never);
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				if (tableSettings.FlowDirection.HasValue == true)
				{
					// bidiVisual is true only for RightToLeft, and any other flow direction writes
					// false.
					Word.WriteBidVisualElement(partManager, tableSettings.FlowDirection.Value == System.Windows.FlowDirection.RightToLeft);
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// The band sizes sit outside the settings checks, so they are written even when
			// tableLevelSettingsBase is null, as in a call with only a style id and band sizes.
			if (rowsInBand.HasValue == true)
			{
				Word.WriteTblStyleRowBandSizeElement(partManager, rowsInBand.Value);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (columnsInBand.HasValue == true)
			{
				Word.WriteTblStyleColBandSizeElement(partManager, columnsInBand.Value);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (tableLevelSettingsBase != null)
			{
				if (tableSettings != null)
				{
					if (tableSettings.PreferredWidth.HasValue == true)
						partManager.SaveTableExtent(tableSettings.PreferredWidth.Value, Word.WriteTblWElement);
				}

				if (tableLevelSettingsBase.Alignment.HasValue == true)
				{
					Word.WriteJcElement(partManager, tableLevelSettingsBase.Alignment.Value.ToST_JcTable());
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (tableLevelSettingsBase.CellSpacing.HasValue == true)
					partManager.SaveExtentAsTableExtent(tableLevelSettingsBase.CellSpacing.Value, Word.WriteTblCellSpacingElement);

				if (tableLevelSettingsBase.TableIndent.HasValue == true)
					partManager.SaveExtentAsTableExtent(tableLevelSettingsBase.TableIndent.Value, Word.WriteTblIndElement);

				partManager.SaveTableBorderSettings(tableLevelSettingsBase.Borders);
				partManager.SaveShading(tableLevelSettingsBase.Shading);

				if (tableInstanceSettings != null)
				{
					if (tableInstanceSettings.TableLayout.HasValue == true)
					{
						Word.WriteTblLayoutElement(partManager, tableInstanceSettings.TableLayout.Value.ToST_TblLayoutType());
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				// Cell margins are written after borders, shading and layout, and before the
				// tblLook element.
				partManager.SaveCellMargins(tableLevelSettingsBase.CellMargins, Word.WriteTblCellMarElement);

				if (tableInstanceSettings != null)
				{
					if (tableInstanceSettings.AreaUsageFlags.HasValue == true)
					{
						// The row and column flags map directly, while the banding flags are
						// inverted because the element takes noHBand and noVBand. Example:
						// FirstRow|HorizontalBanding gives firstRow true, lastRow false,
						// firstColumn false, lastColumn false, noHorizontalBanding false and
						// noVerticalBanding true.
						TableAreaSettingsUsageFlags areaUsageFlags = tableInstanceSettings.AreaUsageFlags.Value;
						bool? firstRow = (areaUsageFlags & TableAreaSettingsUsageFlags.FirstRow) == TableAreaSettingsUsageFlags.FirstRow;
						bool? lastRow = (areaUsageFlags & TableAreaSettingsUsageFlags.LastRow) == TableAreaSettingsUsageFlags.LastRow;
						bool? firstColumn = (areaUsageFlags & TableAreaSettingsUsageFlags.FirstColumn) == TableAreaSettingsUsageFlags.FirstColumn;
						bool? lastColumn = (areaUsageFlags & TableAreaSettingsUsageFlags.LastColumn) == TableAreaSettingsUsageFlags.LastColumn;
						bool? noHorizontalBanding = (areaUsageFlags & TableAreaSettingsUsageFlags.HorizontalBanding) != TableAreaSettingsUsageFlags.HorizontalBanding;
						bool? noVerticalBanding = (areaUsageFlags & TableAreaSettingsUsageFlags.VerticalBanding) != TableAreaSettingsUsageFlags.VerticalBanding;
						Word.WriteTblLookElement(partManager, firstRow, lastRow, firstColumn, lastColumn, noHorizontalBanding, noVerticalBanding);
						partManager.XmlWriteManager.WriteEndElement();
					}
				}
			}

			// Closes tblPr, or the element opened by writeElementStartAction.
			partManager.XmlWriteManager.WriteEndElement();
		}
	}
	#endregion // RichTextCommonPartHelpers Class
}
