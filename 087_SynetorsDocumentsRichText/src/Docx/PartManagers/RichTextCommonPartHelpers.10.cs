/*
 * Writes the table-properties element for a table, or a table style, into an Office Open XML part.
 * It skips everything when no input is given. Otherwise it opens the element, either the default
 * one or one opened by a caller's callback. It then writes each child that has a value, in a fixed
 * order, and closes the element. Each child writer opens an element that is closed right after it.
 * BorderInfo pairs a border side with flags describing whether and how that border belongs to a
 * table cell.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using System;
using Synetors.Documents.RichText.Serialization;
using System.Windows;
using System.Windows.Controls;
using Synetors.Documents.RichText.Serialization.RichDocument;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    /// <summary>
    /// A static class that wraps all static serialization helper methods.
    /// </summary>
    internal static partial class RichTextCommonPartHelpers
    {

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="partManager"></param>
        /// <param name="tableLevelSettingsBase"></param>
        /// <param name="styleId"></param>
        /// <param name="writeElementStartAction"></param>
        public static void SaveTableSettings(this XmlPartManagerBase partManager, TableLevelSettingsBase tableLevelSettingsBase, string styleId = null, Action<XmlPartManagerBase> writeElementStartAction = null, int? rowsInBand = null, int? columnsInBand = null)
        {
            // With no settings, no style id and no band sizes there is nothing to write, so the
            // method returns without emitting an empty element.
            if (null == tableLevelSettingsBase && null == styleId && rowsInBand == null && columnsInBand == null)
                return;

            // These two casts give null when the settings object is another subclass; the blocks
            // below that need them are skipped in that case.
            TableInstanceSettingsBase instanceSettings = tableLevelSettingsBase as TableInstanceSettingsBase;
            TableSettings tableSettings = tableLevelSettingsBase as TableSettings;

            // A caller-supplied action can open a different start element in place of the default
            // one; the WriteEndElement at the end of the method closes whichever element was
            // opened here.
            if (null == writeElementStartAction)
                partManager.WriteTblPrElement();
            else
                writeElementStartAction(partManager);

            // Children are written in the order the WordprocessingML schema sequence for table
            // properties expects: style, floating position, overlap, visual direction, band sizes,
            // width, alignment, spacing, indent, borders, shading, layout, cell margins, look.
            // Reordering these blocks would produce XML out of schema order.
            if (null != styleId)
            {
                partManager.WriteTblStyleElement(styleId);
                partManager.XmlWriteManager.WriteEndElement();
            }

            if (null != tableLevelSettingsBase)
            {
                if (null != tableSettings)
                {
                    if (null != tableSettings.FloatingSettings)
                    {
                        var floating = tableSettings.FloatingSettings;
                        // All ten floating-position values are converted to their ST_ types and
                        // written as attributes of one element, which is closed straight away.
                        partManager.WriteTblPPrElement(floating.LeftFromText.ToST_TwipsMeasure(), floating.RightFromText.ToST_TwipsMeasure(), floating.TopFromText.ToST_TwipsMeasure(), floating.BottomFromText.ToST_TwipsMeasure(),
                                                       floating.VerticalAnchor.ToST_VAnchor(), floating.HorizontalAnchor.ToST_HAnchor(), floating.HorizontalAlignment.ToST_XAlign(), floating.X.ToST_SignedTwipsMeasure(),
                                                       floating.VerticalAlignment.ToST_YAlign(), floating.Y.ToST_SignedTwipsMeasure());
                        partManager.XmlWriteManager.WriteEndElement();
                        // Overlap is written only when set: true maps to Overlap and false to
                        // Never.
                        if (floating.AllowOverlap.HasValue)
                        {
                            partManager.WriteTblOverlapElement(floating.AllowOverlap.Value ? ST_TblOverlap.Overlap : ST_TblOverlap.Never);
                            partManager.XmlWriteManager.WriteEndElement();
                        }
                    }

                    if (tableSettings.FlowDirection.HasValue)
                    {
                        // The flag is true only for RightToLeft, so an explicit LeftToRight writes
                        // false rather than omitting the element.
                        partManager.WriteBidVisualElement(tableSettings.FlowDirection.Value == FlowDirection.RightToLeft);
                        partManager.XmlWriteManager.WriteEndElement();
                    }
                }
            }


            // Band sizes do not depend on the settings object, so a caller can pass only these.
            // They sit between the two settings blocks because the schema places them there.
            if (rowsInBand != null)
            {
                partManager.WriteTblStyleRowBandSizeElement(rowsInBand.Value);
                partManager.XmlWriteManager.WriteEndElement();
            }
            if (columnsInBand != null)
            {
                partManager.WriteTblStyleColBandSizeElement(columnsInBand.Value);
                partManager.XmlWriteManager.WriteEndElement();
            }

            // The settings are tested a second time because the band-size elements must be written
            // between the first group of children and this one.
            if (null != tableLevelSettingsBase)
            {
                if (null != tableSettings)
                {
                    // Preferred width exists only on TableSettings. Spacing and indent below come
                    // from the base class and go through a different extent helper.
                    if (tableSettings.PreferredWidth.HasValue)
                        SaveTableExtent(partManager, tableSettings.PreferredWidth.Value, WordProcessingMLMain.WriteTblWElement);
                }
                if (tableLevelSettingsBase.Alignment.HasValue)
                {
                    partManager.WriteJcElement(tableLevelSettingsBase.Alignment.Value.ToST_JcTable());
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (tableLevelSettingsBase.CellSpacing.HasValue)
                    SaveExtentAsTableExtent(partManager, tableLevelSettingsBase.CellSpacing.Value, WordProcessingMLMain.WriteTblCellSpacingElement);

                if (tableLevelSettingsBase.TableIndent.HasValue)
                    SaveExtentAsTableExtent(partManager, tableLevelSettingsBase.TableIndent.Value, WordProcessingMLMain.WriteTblIndElement);

                SaveTableBorderSettings(partManager, tableLevelSettingsBase.Borders);
                SaveShading(partManager, tableLevelSettingsBase.Shading);

                // Layout and the look flags exist only on instance settings, so they are skipped
                // for other settings types.
                if (null != instanceSettings)
                {
                    if (instanceSettings.TableLayout.HasValue)
                    {
                        partManager.WriteTblLayoutElement(instanceSettings.TableLayout.Value.ToST_TblLayoutType());
                        partManager.XmlWriteManager.WriteEndElement();
                    }
                }

                SaveCellMargins(partManager, tableLevelSettingsBase.CellMargins, WordProcessingMLMain.WriteTblCellMarElement);

                if (null != instanceSettings)
                {
                    if (instanceSettings.AreaUsageFlags.HasValue)
                    {
                        // Row and column flags map directly, while the band flags are inverted
                        // into "no band" values. For example, UsesFirstTableRow together with
                        // UsesRowBands gives first row true, last row false, first and last column
                        // false, no horizontal band false and no vertical band true.
                        var aui = instanceSettings.AreaUsageFlags.Value;
                        var fFirstRow = (aui & TableAreaSettingsUsageFlags.UsesFirstTableRow) == TableAreaSettingsUsageFlags.UsesFirstTableRow;
                        var fFirstColumn = (aui & TableAreaSettingsUsageFlags.UsesFirstTableColumn) == TableAreaSettingsUsageFlags.UsesFirstTableColumn;
                        var fLastRow = (aui & TableAreaSettingsUsageFlags.UsesLastTableRow) == TableAreaSettingsUsageFlags.UsesLastTableRow;
                        var fLastColumn = (aui & TableAreaSettingsUsageFlags.UsesLastTableColumn) == TableAreaSettingsUsageFlags.UsesLastTableColumn;
                        var fNoHBand = ((aui & TableAreaSettingsUsageFlags.UsesRowBands) != TableAreaSettingsUsageFlags.UsesRowBands);
                        var fNoVBand = (aui & TableAreaSettingsUsageFlags.UsesColumnBands) != TableAreaSettingsUsageFlags.UsesColumnBands;
                        partManager.WriteTblLookElement(fFirstRow, fLastRow, fFirstColumn, fLastColumn, fNoHBand, fNoVBand);
                        partManager.XmlWriteManager.WriteEndElement();
                    }
                }
            }

            // Closes the element opened at the start of the method.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Groups a border side with whether it belongs to a table cell and with the cell border
        /// resolution flags. These default to false and None. BorderSide is writable after
        /// construction, while the other two fields are readonly.
        /// </summary>
        public struct BorderInfo
        {
            public BorderInfo(Serialization.BorderSide borderSide, bool isInTableCell = false, TableCellBorderResolutionFlags borderResolutionFlags = TableCellBorderResolutionFlags.None)
            {
                this.BorderResolutionFlags = borderResolutionFlags;
                this.BorderSide = borderSide;
                this.IsInTableCell = isInTableCell;
            }

            public readonly TableCellBorderResolutionFlags BorderResolutionFlags;
            public Synetors.Documents.RichText.Serialization.BorderSide BorderSide;
            public readonly bool IsInTableCell;
        }
    }
}
