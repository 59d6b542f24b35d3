/*
 * Extension methods on XmlPartManagerBase that write table cell properties, cell borders, the
 * column grid and row properties as WordprocessingML elements. Each Write*Element call opens an
 * element, and the code closes it with XmlWriteManager.WriteEndElement, so every open must stay
 * paired with a close or later output nests wrongly. SaveTableCellSettings feeds its border
 * resolution flags into SaveTableCellBorderSettings, and the width-like values go through
 * SaveTableExtent. Settings objects of the base types are accepted, and members of the derived
 * types are written only after a type check.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal static partial class RichTextCommonPartHelpers
	{
		#region Elements

		/// <summary>
		/// A null settings object writes nothing, not even an empty tcBorders. Otherwise the eight
		/// sides are written in a fixed order inside one tcBorders element.
		/// </summary>
		public static void SaveTableCellBorderSettings(this XmlPartManagerBase partManager, TableCellBorderSettings tableCellBorderSettings, bool isInTableCell, TableCellBorderResolutionFlags tableCellResolutionFlags)
		{
			if (tableCellBorderSettings != null)
			{
				NamespaceDefinitions.WordProcessingMLMain.WriteTcBordersElement(partManager);

				// One BorderInfo is reused for all eight sides, with only BorderSide changed
				// before each call. This way every SaveBorder call gets the same isInTableCell
				// value and resolution flags.
				var helper = new BorderInfo(Serialization.BorderSide.Top, isInTableCell, tableCellResolutionFlags);
				SaveBorder(partManager, tableCellBorderSettings.Top, helper, NamespaceDefinitions.WordProcessingMLMain.WriteTopElement);
				helper.BorderSide = Serialization.BorderSide.Start;
				SaveBorder(partManager, tableCellBorderSettings.Start, helper, NamespaceDefinitions.WordProcessingMLMain.WriteStartElement);
				helper.BorderSide = Serialization.BorderSide.Bottom;
				SaveBorder(partManager, tableCellBorderSettings.Bottom, helper, NamespaceDefinitions.WordProcessingMLMain.WriteBottomElement);
				helper.BorderSide = Serialization.BorderSide.End;
				SaveBorder(partManager, tableCellBorderSettings.End, helper, NamespaceDefinitions.WordProcessingMLMain.WriteEndElement);
				helper.BorderSide = Serialization.BorderSide.InsideHorizontal;
				SaveBorder(partManager, tableCellBorderSettings.InsideHorizontal, helper, NamespaceDefinitions.WordProcessingMLMain.WriteInsideHElement);
				helper.BorderSide = Serialization.BorderSide.InsideVertical;
				SaveBorder(partManager, tableCellBorderSettings.InsideVertical, helper, NamespaceDefinitions.WordProcessingMLMain.WriteInsideVElement);
				helper.BorderSide = Serialization.BorderSide.BottomRightToTopLeft;
				SaveBorder(partManager, tableCellBorderSettings.BottomRightToTopLeft, helper, NamespaceDefinitions.WordProcessingMLMain.WriteTl2brElement);
				helper.BorderSide = Serialization.BorderSide.BottomLeftToTopRight;
				SaveBorder(partManager, tableCellBorderSettings.BottomLeftToTopRight, helper, NamespaceDefinitions.WordProcessingMLMain.WriteTr2blElement);

				// Closes tcBorders; each SaveBorder call is expected to leave the writer back at
				// this level.
				partManager.XmlWriteManager.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes a tcPr element for a cell. The children follow the tcPr sequence: width, span,
		/// merge, borders, shading, noWrap, margins, direction, fit, vAlign, hideMark, headers.
		/// That is why the TableCellSettings checks are split into three blocks around the
		/// base-type properties.
		/// </summary>
		public static void SaveTableCellSettings(this XmlPartManagerBase partManager, TableCellSettingsBase tableCellSettingsBase, bool isInTableCell)
		{
			if (tableCellSettingsBase != null)
			{
				// tcs is null when the instance is only a TableCellSettingsBase. In that case only
				// the base-type properties (borders, shading, wrap, margins, vertical alignment)
				// are written.
				var tcs = tableCellSettingsBase as TableCellSettings;
				NamespaceDefinitions.WordProcessingMLMain.WriteTcPrElement(partManager);
				// Without a TableCellSettings, the borders are saved with the default (empty)
				// resolution flags.
				TableCellBorderResolutionFlags resolutionFlags = default(TableCellBorderResolutionFlags);

				if (tcs != null)
				{
					resolutionFlags = tcs.BorderResolutionFlags;
					if (tcs.PreferredWidth.HasValue)
					{
						SaveTableExtent(partManager, tcs.PreferredWidth.Value, NamespaceDefinitions.WordProcessingMLMain.WriteTcWElement);
					}

					if (tcs.ColumnSpan.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteGridSpanElement(partManager, tcs.ColumnSpan.Value);
						// gridSpan is opened with its value and closed straight away, so it stays
						// a leaf element; the same pattern follows every single-value element
						// below.
						partManager.XmlWriteManager.WriteEndElement();
					}

					if (tcs.VerticalMerge.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteVMergeElement(partManager, tcs.VerticalMerge.Value.ToST_Merge());
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				// Borders may be null here; SaveTableCellBorderSettings then writes nothing.
				partManager.SaveTableCellBorderSettings(tableCellSettingsBase.Borders, isInTableCell, resolutionFlags);
				partManager.SaveShading(tableCellSettingsBase.Shading);

				if (tableCellSettingsBase.Wrap.HasValue)
				{
					// Wrap is stored with the opposite sense of the XML. For example, Wrap = false
					// writes noWrap with true, and Wrap = true writes noWrap with false.
					NamespaceDefinitions.WordProcessingMLMain.WriteNoWrapElement(partManager, !tableCellSettingsBase.Wrap.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				partManager.SaveCellMargins(tableCellSettingsBase.Margins, NamespaceDefinitions.WordProcessingMLMain.WriteTcMarElement);

				if (tcs != null)
				{
					if (tcs.FlowDirection.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteTextDirectionElement(partManager, tcs.FlowDirection.Value.ToST_TextDirection());
						partManager.XmlWriteManager.WriteEndElement();
					}

					if (tcs.FitText.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteTcFitTextElement(partManager, tcs.FitText.Value);
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				if (tableCellSettingsBase.VerticalAlignment.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteVAlignElement(partManager, tableCellSettingsBase.VerticalAlignment.Value.ToST_VerticalJc());
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (tcs != null)
				{
					if (tcs.HideMark.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteHideMarkElement(partManager, tcs.HideMark.Value);
						partManager.XmlWriteManager.WriteEndElement();
					}

					// The ids are a comma-separated list written as one header element each. For
					// example, "h1,h2" gives two headers. Split does not trim, so "h1, h2" keeps
					// the leading space in the second id.
					if (!string.IsNullOrEmpty(tcs.AssociatedHeaderCellIds))
					{
						var cellIds = tcs.AssociatedHeaderCellIds.Split(',');
						NamespaceDefinitions.WordProcessingMLMain.WriteHeadersElement(partManager);
						foreach (var cellId in cellIds)
						{
							NamespaceDefinitions.WordProcessingMLMain.WriteHeaderElement(partManager, cellId);
							partManager.XmlWriteManager.WriteEndElement();
						}
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				// Closes tcPr.
				partManager.XmlWriteManager.WriteEndElement();
			}
		}

		/// <summary>
		/// GetTableExtentValues turns the extent into a value and width type. The callback opens
		/// the element with them, and this method closes it, so a callback must not close its own
		/// element.
		/// </summary>
		public static void SaveTableExtent(this XmlPartManagerBase partManager, TableExtent tableExtent, System.Action<XmlPartManagerBase, ST_MeasurementOrPercent, ST_TblWidth> writeElementCallback)
		{
			ST_MeasurementOrPercent w;
			ST_TblWidth type;
			GetTableExtentValues(partManager, tableExtent, out w, out type);
			writeElementCallback(partManager, w, type);
			partManager.XmlWriteManager.WriteEndElement();
		}

		/// <summary>
		/// Writes tblGrid with one gridCol per column, giving each width in twips. A grid with no
		/// columns gives an empty tblGrid.
		/// </summary>
		public static void SaveTableGrid(this XmlPartManagerBase partManager, TableGrid tableGrid)
		{
			if (tableGrid != null)
			{
				NamespaceDefinitions.WordProcessingMLMain.WriteTblGridElement(partManager);
				foreach (var tableColumn in tableGrid.Columns)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteGridColElement(partManager, new ST_TwipsMeasure(tableColumn.Width.Twips));
					partManager.XmlWriteManager.WriteEndElement();
				}

				partManager.XmlWriteManager.WriteEndElement();
			}
		}

		/// <summary>
		/// Writes trPr for a row. As with cells, the members of the derived TableRowSettings are
		/// written in separate type-checked blocks between the base-type ones.
		/// </summary>
		public static void SaveTableRowSettings(this XmlPartManagerBase partManager, TableRowSettingsBase tableRowSettings)
		{
			if (tableRowSettings != null)
			{
				var settings = tableRowSettings as TableRowSettings;
				NamespaceDefinitions.WordProcessingMLMain.WriteTrPrElement(partManager);

				if (settings != null)
				{
					if (settings.LeadingEmptyCellCount.HasValue)
					{
						// Leading and trailing empty cell counts are written as gridBefore and
						// gridAfter.
						NamespaceDefinitions.WordProcessingMLMain.WriteGridBeforeElement(partManager, settings.LeadingEmptyCellCount.Value);
						partManager.XmlWriteManager.WriteEndElement();
					}

					if (settings.TrailingEmptyCellCount.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteGridAfterElement(partManager, settings.TrailingEmptyCellCount.Value);
						partManager.XmlWriteManager.WriteEndElement();
					}

					if (settings.LeadingEmptyAreaPreferredWidth.HasValue)
					{
						// Preferred widths of the empty areas go through SaveTableExtent, which
						// opens and closes wBefore or wAfter.
						partManager.SaveTableExtent(settings.LeadingEmptyAreaPreferredWidth.Value, NamespaceDefinitions.WordProcessingMLMain.WriteWBeforeElement);
					}

					if (settings.TrailingEmptyAreaPreferredWidth.HasValue)
					{
						partManager.SaveTableExtent(settings.TrailingEmptyAreaPreferredWidth.Value, NamespaceDefinitions.WordProcessingMLMain.WriteWAfterElement);
					}
				}

				if (tableRowSettings.AllowSplit.HasValue)
				{
					// AllowSplit has the opposite sense of cantSplit, so AllowSplit = true writes
					// cantSplit false.
					NamespaceDefinitions.WordProcessingMLMain.WriteCantSplitElement(partManager, !tableRowSettings.AllowSplit.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (settings != null)
				{
					if (settings.Height.HasValue)
					{
						var rowHeight = settings.Height.Value;
						// The height extent is converted to twips and written together with its
						// rule on a single trHeight element.
						NamespaceDefinitions.WordProcessingMLMain.WriteTrHeightElement(partManager, rowHeight.Extent.ToST_TwipsMeasure(), rowHeight.Rule.ToST_HeightRule());
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				if (tableRowSettings.CellSpacing.HasValue)
				{
					// CellSpacing is a plain extent, so it goes through SaveExtentAsTableExtent
					// instead of SaveTableExtent.
					partManager.SaveExtentAsTableExtent(tableRowSettings.CellSpacing.Value, NamespaceDefinitions.WordProcessingMLMain.WriteTblCellSpacingElement);
				}

				if (tableRowSettings.Alignment.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteJcElement(partManager, tableRowSettings.Alignment.Value.ToST_JcTable());
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (settings != null)
				{
					if (settings.Hidden.HasValue)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteHiddenElement(partManager, settings.Hidden.Value);
						partManager.XmlWriteManager.WriteEndElement();
					}
				}

				// Closes trPr.
				partManager.XmlWriteManager.WriteEndElement();
			}
		}

		#endregion Elements
	}
}
