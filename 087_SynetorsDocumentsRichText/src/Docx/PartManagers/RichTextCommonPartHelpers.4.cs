/*
 * Applies individual WordprocessingML property elements read from a DOCX part to rich-text
 * settings objects that enclosing handlers have already placed on the part manager's context
 * stack. Most handlers look up the nearest settings object of the type they need and return when
 * there is none; otherwise they read the element's values through the WordProcessingMLMain reader
 * and convert them with DocXUtilities. Container handlers for tabs, borders, margins and the
 * table, cell and row property blocks create or expose a settings object, attach it to its owner
 * and push it, so the child element handlers that run next can fill it. The end handlers for
 * table, cell and row property blocks then drop settings that equal the default singleton. The
 * cell and row end handlers also swap a duplicate for an equal instance kept in a shared map on
 * RichTextDocumentPartManager.
 */
using System;

using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.DrawingML;
using Synetors.Documents.OfficeOpenXml.Core.Graphs;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.OfficeOpenXml.Utility;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	using Core = Synetors.Documents.OfficeOpenXml.Core;
	using Word = Synetors.Documents.OfficeOpenXml.Word;

	internal static partial class RichTextCommonPartHelpers
	{
        #region LoadSuppressAutoHyphensElement
        private static void LoadSuppressAutoHyphensElement(XmlPartManagerBase partManager)
		{
			// The lookup yields null when no ParagraphSettings is on the stack; the handler then
			// returns before reading, so the element's value is not applied anywhere else.
			var paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraphSettings == null)
				return;

			bool _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadSuppressAutoHyphensElement(partManager, out _val);

			// The flag is assigned outright, so a later occurrence of the same element on the same
			// settings overwrites an earlier one.
			paragraphSettings.SuppressAutoHyphens = _val;
		}
		#endregion //LoadSuppressAutoHyphensElement

        #region LoadSuppressLineNumbersElement
		/// <summary>
		/// Same pattern as the auto-hyphen handler, but the read flag goes to SuppressLineNumbers.
		/// </summary>
		private static void LoadSuppressLineNumbersElement(XmlPartManagerBase partManager)
		{
			var paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraphSettings == null)
				return;

			bool _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadSuppressLineNumbersElement(partManager, out _val);

			paragraphSettings.SuppressLineNumbers = _val;
		}
		#endregion //LoadSuppressLineNumbersElement

        #region LoadSuppressOverlapElement
		/// <summary>
		/// Same pattern again, storing the read flag in SuppressOverlap.
		/// </summary>
		private static void LoadSuppressOverlapElement(XmlPartManagerBase partManager)
		{
			var paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if (paragraphSettings == null)
				return;

			bool _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadSuppressOverlapElement(partManager, out _val);

			paragraphSettings.SuppressOverlap = _val;
		}
		#endregion //LoadSuppressOverlapElement

        #region LoadSzCsElement
		/// <summary>
		/// Complex-script counterpart of LoadSzElement: the same conversion, but the result is
		/// written to ComplexScriptFontSize.
		/// </summary>
		private static void LoadSzCsElement(XmlPartManagerBase partManager)
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if (characterSettings == null)
				return;

			Core.ST_HpsMeasure _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadSzCsElement(partManager, out _val);

			// The read measure is converted with GetTwips and wrapped as an Extent tagged
			// ExtentUnitType.Twips, so the stored size carries its unit explicitly.
			characterSettings.ComplexScriptFontSize = new Extent(_val.GetTwips(), ExtentUnitType.Twips);
		}
		#endregion //LoadSzCsElement

        #region LoadSzElement
		private static void LoadSzElement(XmlPartManagerBase partManager)
		{
			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if (characterSettings == null)
				return;

			Core.ST_HpsMeasure _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadSzElement(partManager, out _val);

			// Same conversion as the complex-script size, stored as FontSize on the
			// CharacterSettings found on the stack.
			characterSettings.FontSize = new Extent(_val.GetTwips(), ExtentUnitType.Twips);
		}
		#endregion //LoadSzElement

		#region LoadTabElement
		/// <summary>
		/// Public, unlike its neighbours; it relies on LoadTabsElement having pushed a
		/// TabStopCollection, so a tab element outside that context is skipped without being read.
		/// </summary>
		public static void LoadTabElement(XmlPartManagerBase partManager)
		{
            var tabStopCollection = partManager.ContextStack.Get<TabStopCollection>();
            if (tabStopCollection == null)
                return;

			Word.ST_TabJc _val;
			Word.ST_TabTlc? _val2;
			Core.ST_SignedTwipsMeasure _val3;
			// Three values come back: the alignment, an optional leader and the signed position.
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTabElement(partManager, out _val, out _val2, out _val3);

			Extent position = DocXUtilities.ToExtent(_val3);
			TabStopAlignment textAlignment = DocXUtilities.ToTabStopAlignment(_val);
			var leader = DocXUtilities.ToTabStopLeader(_val2);

			// A null leader from the conversion becomes TabStopLeader.None; each tab element
			// results in exactly one AddTab call.
			tabStopCollection.AddTab(position, textAlignment, leader.HasValue ? leader.GetValueOrDefault() : TabStopLeader.None);
		}
		#endregion //LoadTabElement

        #region LoadTabsElement
        /// <summary>
        /// Container handler: it sets nothing itself and only exposes the paragraph's TabStops
        /// collection to the tab handlers that follow.
        /// </summary>
        private static void LoadTabsElement(XmlPartManagerBase partManager)
        {
            ParagraphSettings paraSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if (paraSettings == null)
                return;

            // Push the tabstop collection onto the stack so that the 
            // LoadTabElement can add tabs into the collection.
            partManager.ContextStack.Push(paraSettings.TabStops);
        }
        #endregion //LoadTabsElement

        #region LoadTblBordersElement
        /// <summary>
        /// Any Borders object already on the table-level settings is replaced by a fresh
        /// TableBorderSettings, which is pushed so the side handlers that follow, such as
        /// LoadTopElement, fill this object.
        /// </summary>
        private static void LoadTblBordersElement(XmlPartManagerBase partManager)
        {
            TableLevelSettingsBase settings = partManager.ContextStack.Get<TableLevelSettingsBase>();
            if (settings == null)
                return;

            var borders = new TableBorderSettings();
            settings.Borders = borders;
            partManager.ContextStack.Push(borders);
        }
        #endregion //LoadTblBordersElement

        #region LoadTblCellMarElement
        /// <summary>
        /// Same shape as the borders handler: a new TableCellMargins becomes the settings'
        /// CellMargins and is pushed, which is how the margin branch of LoadTopElement finds its
        /// target.
        /// </summary>
        private static void LoadTblCellMarElement(XmlPartManagerBase partManager)
        {
            TableLevelSettingsBase settings = partManager.ContextStack.Get<TableLevelSettingsBase>();
            if (settings == null)
                return;

            var cellMargins = new TableCellMargins();
            settings.CellMargins = cellMargins;
            partManager.ContextStack.Push(cellMargins);
        }
        #endregion //LoadTblCellMarElement

        #region LoadTblCellSpacingElement
        /// <summary>
        /// The value is read before the context is checked, so the element is consumed even when no
        /// table or row settings are on the stack; in that case the spacing is simply dropped.
        /// </summary>
        private static void LoadTblCellSpacingElement(XmlPartManagerBase partManager)
        {
            Core.ST_MeasurementOrPercent _val;
            Word.ST_TblWidth _val2;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblCellSpacingElement(partManager, out _val, out _val2);
            // The nullable result of ParseTableExtentValuesAsExtent is stored as it is, so a null
            // result is also assigned to CellSpacing.
            Extent? cellSpacing = ParseTableExtentValuesAsExtent(_val, _val2);

            // Check whether this is a table-level cell spacing or whether it is directly on a row.
            TableSettingsBase tableSettingsBase = partManager.ContextStack.Get<TableSettingsBase>();
            // Table-level settings win: when both a TableSettingsBase and a TableRowSettings are
            // reachable on the stack, only the table-level one receives the spacing.
            if (tableSettingsBase != null)
            {
                tableSettingsBase.CellSpacing = cellSpacing;
                return;
            }

            TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
            if (rowSettings != null)
            {
                rowSettings.CellSpacing = cellSpacing;
            }
        }
        #endregion //LoadTblCellSpacingElement

        #region LoadTblIndElement
        /// <summary>
        /// Applies to any TableLevelSettingsBase on the stack; the indent goes through the same
        /// nullable conversion as cell spacing.
        /// </summary>
        private static void LoadTblIndElement(XmlPartManagerBase partManager)
        {
            TableLevelSettingsBase settings = partManager.ContextStack.Get<TableLevelSettingsBase>();
            if (settings == null)
                return;

            Core.ST_MeasurementOrPercent _val;
            Word.ST_TblWidth _val2;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblIndElement(partManager, out _val, out _val2);

            settings.TableIndent = ParseTableExtentValuesAsExtent(_val, _val2);
        }
        #endregion //LoadTblIndElement

        #region LoadTblLayoutElement
        private static void LoadTblLayoutElement(XmlPartManagerBase partManager)
        {
            TableInstanceSettingsBase tisb = partManager.ContextStack.Get<TableInstanceSettingsBase>();
            if (tisb == null)
                return;

            Word.ST_TblLayoutType _val;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblLayoutElement(partManager, out _val);

            tisb.TableLayout = DocXUtilities.ToTableLayout(_val);
        }
        #endregion //LoadTblLayoutElement

        #region LoadTblLookElement
        /// <summary>
        /// AreaUsageFlags is rebuilt from scratch at the end, so flags from an earlier look element
        /// on the same settings are replaced, not merged.
        /// </summary>
        private static void LoadTblLookElement(XmlPartManagerBase partManager)
        {
            TableInstanceSettingsBase tisb = partManager.ContextStack.Get<TableInstanceSettingsBase>();
            if (tisb == null)
                return;

            bool? _val;
            bool? _val2;
            bool? _val3;
            bool? _val4;
            bool? _val5;
            bool? _val6;
            string _val7;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblLookElement(partManager, 
                out _val, out _val2, out _val3, out _val4, out _val5, out _val6, out _val7);

            // Starts with no flags; each nullable below counts as false when absent, because
            // GetValueOrDefault returns false for a missing bool?.
            TableAreaSettingsUsageFlags usageFlags = 0;

            var _val8 = _val;
            // The first four values turn on FirstRow, LastRow, FirstColumn and LastColumn only
            // when they are present and true.
            if (_val8.GetValueOrDefault() && _val8.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.FirstRow;
            var _val9 = _val2;
            if (_val9.GetValueOrDefault() && _val9.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.LastRow;
            var _val10 = _val3;
            if (_val10.GetValueOrDefault() && _val10.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.FirstColumn;
            var _val11 = _val4;
            if (_val11.GetValueOrDefault() && _val11.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.LastColumn;
            var _val12 = _val5;
            // The fifth and sixth values work the other way round: row or column banding is turned
            // on when the value is false or absent, and left off only when it is true. Example:
            // all six values absent gives RowBanding | ColumnBanding; first and fifth true with
            // the rest absent gives FirstRow | ColumnBanding.
            if (!_val12.GetValueOrDefault() || !_val12.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.RowBanding;
            var _val13 = _val6;
            if (!_val13.GetValueOrDefault() || !_val13.HasValue)
                usageFlags |= TableAreaSettingsUsageFlags.ColumnBanding;

            tisb.AreaUsageFlags = usageFlags;
        }
        #endregion //LoadTblLookElement

        #region LoadTblOverlapElement
        /// <summary>
        /// Requires the concrete TableSettings type on the stack; the wider base types used by
        /// other table handlers are not enough here.
        /// </summary>
        private static void LoadTblOverlapElement(XmlPartManagerBase partManager)
        {
            TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
            if (tableSettings == null)
                return;

            Word.ST_TblOverlap _val;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblOverlapElement(partManager, out _val);

            // The floating settings are requested before the switch, so they are obtained even
            // when the value matches neither case.
            FloatingTableSettings floatingTableSettings = SerializationUtilities.GetFloatingSettingsAllocated(tableSettings);
            // Only Never and Overlap change AllowOverlap; any other enum value leaves the previous
            // setting as it was.
            switch (_val)
            {
                case Word.ST_TblOverlap.Never:
                    floatingTableSettings.AllowOverlap = false;
                    break;
                case Word.ST_TblOverlap.Overlap:
                    floatingTableSettings.AllowOverlap = true;
                    break;
            }
        }
        #endregion //LoadTblOverlapElement

        #region LoadTblpPrElement
        private static void LoadTblpPrElement(XmlPartManagerBase partManager)
        {
            // This is attached to the table via the table instance-level settings
            TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
            if (tableSettings == null)
                return;

            Core.ST_TwipsMeasure? _val;
            Core.ST_TwipsMeasure? _val2;
            Core.ST_TwipsMeasure? _val3;
            Core.ST_TwipsMeasure? _val4;
            Word.ST_VAnchor? _val5;
            Word.ST_HAnchor? _val6;
            Word.ST_XAlign? _val7;
            Core.ST_SignedTwipsMeasure? _val8;
            Word.ST_YAlign? _val9;
            Core.ST_SignedTwipsMeasure? _val10;
            // Ten optional values are read in the order of the out parameters: the four distances
            // from text, vertical and then horizontal anchor, horizontal alignment, X, vertical
            // alignment and Y.
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblPPrElement(partManager, 
                out _val, out _val2, out _val3, out _val4, out _val5, out _val6, out _val7, out _val8, out _val9, out _val10);

            // Frame-like attributes from the spec... let's reuse support for frame coordinates
            FloatingTableSettings floatingTableSettings = SerializationUtilities.GetFloatingSettingsAllocated(tableSettings);
            // Every property is assigned from a nullable input, so an attribute missing from this
            // element still overwrites any earlier floating value with whatever the converter
            // returns for null.
            floatingTableSettings.LeftFromText = DocXUtilities.ToExtent(_val);
            floatingTableSettings.RightFromText = DocXUtilities.ToExtent(_val2);
            floatingTableSettings.TopFromText = DocXUtilities.ToExtent(_val3);
            floatingTableSettings.BottomFromText = DocXUtilities.ToExtent(_val4);

            floatingTableSettings.VerticalAnchor = DocXUtilities.ToTextFrameAnchor(_val5);
            floatingTableSettings.HorizontalAnchor = DocXUtilities.ToTextFrameAnchor(_val6);
            floatingTableSettings.HorizontalAlignment = DocXUtilities.ToTextFrameHorizontalAlignment(_val7);

            floatingTableSettings.X = DocXUtilities.ToExtent(_val8);
            floatingTableSettings.VerticalAlignment = DocXUtilities.ToTextFrameVerticalAlignment(_val9);
            floatingTableSettings.Y = DocXUtilities.ToExtent(_val10);
        }
        #endregion //LoadTblpPrElement

        #region LoadTblPrElement
		/// <summary>
		/// Decides where a new table-properties block belongs: on a TableNode when one is on the
		/// stack, otherwise on table-area settings of a style.
		/// </summary>
		private static void LoadTblPrElement(XmlPartManagerBase partManager)
		{
			TableNode table = partManager.ContextStack.Get<TableNode>();
			if (table != null)
			{
                TableSettings settings = new TableSettings();
                partManager.ContextStack.Push(settings);

                table.Settings = settings;
			}
			else
			{
                // The area settings are pushed before being attached anywhere, so child handlers
                // can reach them even if neither a TableAreaSettings nor a TableStyle is found and
                // they stay unattached.
                TableAreaTableSettings settings = new TableAreaTableSettings();
                partManager.ContextStack.Push(settings);

				// An explicit TableAreaSettings on the stack takes priority over the style's
				// whole-table area.
				TableAreaSettings tas = partManager.ContextStack.Get<TableAreaSettings>();
				if (tas != null)
				{
					tas.TableSettings = settings;
					return;
				}

				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if (tableStyle != null)
				{
					// Without one, the style's EntireTable area settings returned by
					// GetAreaSettingsAllocated receive the new block.
					tas = SerializationUtilities.GetAreaSettingsAllocated(tableStyle, TableArea.EntireTable);
					tas.TableSettings = settings;
					return;
				}
			}
		}
		#endregion //LoadTblPrElement

        #region LoadTblPrEndElement
        /// <summary>
        /// Runs when the table-properties block closes: if the child handlers left the settings
        /// equal to the default singleton, the table node's Settings is reset to null so no empty
        /// settings object stays attached.
        /// </summary>
        private static void LoadTblPrEndElement(XmlPartManagerBase partManager)
        {
            TableSettings settings = partManager.ContextStack.Get<TableSettings>();
            if (settings == null)
                return;

            if (RichTextObjectEqualityComparer<TableSettings>.Instance.Equals(settings, RichTextSingleton<TableSettings>.Instance))
            {
                TableNode tableNode = partManager.ContextStack.Get<TableNode>();
                if (tableNode != null)
                    tableNode.Settings = null;
            }
        }
        #endregion //LoadTblPrEndElement

		#region LoadTblStyleColBandSizeElement
		/// <summary>
		/// The decimal number is cast to int and stored as the style's ColumnsInBand; outside a
		/// TableStyle the element is ignored.
		/// </summary>
		private static void LoadTblStyleColBandSizeElement(XmlPartManagerBase partManager)
		{
			var tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle == null )
				return;

            Core.ST_DecimalNumber _val;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblStyleColBandSizeElement(partManager, out _val);

			tableStyle.ColumnsInBand = (int)_val;
		}
		#endregion //LoadTblStyleColBandSizeElement

        #region LoadTblStyleRowBandSizeElement
		/// <summary>
		/// Row counterpart of the column band size handler, setting RowsInBand.
		/// </summary>
		private static void LoadTblStyleRowBandSizeElement(XmlPartManagerBase partManager)
		{
			var tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle == null )
				return;

            Core.ST_DecimalNumber _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblStyleRowBandSizeElement(partManager, out _val);

			tableStyle.RowsInBand = (int)_val;
		}
		#endregion //LoadTblStyleRowBandSizeElement

        #region LoadTblWElement
		/// <summary>
		/// Uses ParseTableExtentValues rather than the AsExtent variant used for spacing and
		/// indents, and stores its result as the table's PreferredWidth.
		/// </summary>
		private static void LoadTblWElement(XmlPartManagerBase partManager)
		{
			TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
			if (tableSettings == null)
				return;

            Core.ST_MeasurementOrPercent _val;
            Word.ST_TblWidth _val2;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTblWElement(partManager, out _val, out _val2);

			tableSettings.PreferredWidth = ParseTableExtentValues(_val, _val2);
		}
		#endregion //LoadTblWElement

        #region LoadTcBordersElement
        /// <summary>
        /// Cell counterpart of the table borders handler: a fresh TableCellBorderSettings replaces
        /// the cell settings' Borders and is pushed for the side handlers.
        /// </summary>
        private static void LoadTcBordersElement(XmlPartManagerBase partManager)
        {
            TableCellSettingsBase settings = partManager.ContextStack.Get<TableCellSettingsBase>();
            if (settings == null)
                return;

            TableCellBorderSettings borders = new TableCellBorderSettings();
            settings.Borders = borders;
            partManager.ContextStack.Push(borders);
        }
        #endregion //LoadTcBordersElement

        #region LoadTcFitTextElement
        /// <summary>
        /// The flag is stored only when a concrete TableCellSettings is on the stack.
        /// </summary>
        private static void LoadTcFitTextElement(XmlPartManagerBase partManager)
		{
			TableCellSettings tableCell = partManager.ContextStack.Get<TableCellSettings>();
			if (tableCell == null)
				return;

			bool _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTcFitTextElement(partManager, out _val);

			tableCell.FitText = _val;
		}
		#endregion //LoadTcFitTextElement

        #region LoadTcMarElement
		/// <summary>
		/// Pushes a new TableCellMargins as the cell's Margins; LoadTopElement finds it there when
		/// no border settings are on the stack.
		/// </summary>
		private static void LoadTcMarElement(XmlPartManagerBase partManager)
		{
			TableCellSettingsBase tableCellSettingsBase = partManager.ContextStack.Get<TableCellSettingsBase>();
			if (tableCellSettingsBase == null)
				return;

			TableCellMargins tableCellMargins = new TableCellMargins();
			tableCellSettingsBase.Margins = tableCellMargins;
			partManager.ContextStack.Push(tableCellMargins);
		}
		#endregion //LoadTcMarElement

        #region LoadTcPrElement
		/// <summary>
		/// Mirrors LoadTblPrElement for cell properties: a TableCellNode on the stack gets a new
		/// TableCellSettings; otherwise a TableAreaCellSettings is pushed and parked on the area
		/// settings or on the style's EntireTable area.
		/// </summary>
		private static void LoadTcPrElement(XmlPartManagerBase partManager)
		{
			TableCellNode tableCell = partManager.ContextStack.Get<TableCellNode>();
			if (tableCell != null)
			{
                TableCellSettings settings = new TableCellSettings();
                partManager.ContextStack.Push(settings);

                tableCell.Settings = settings;
			}
			else
			{
                TableAreaCellSettings settings = new TableAreaCellSettings();
                partManager.ContextStack.Push(settings);

				TableAreaSettings tas = partManager.ContextStack.Get<TableAreaSettings>();
				if (tas != null)
				{
					tas.CellSettings = settings;
					return;
				}

				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if (tableStyle != null)
				{
					tas = SerializationUtilities.GetAreaSettingsAllocated(tableStyle, TableArea.EntireTable);
					tas.CellSettings = settings;
					return;
				}
			}
		}
		#endregion //LoadTcPrElement

        #region LoadTcPrEndElement
        /// <summary>
        /// Runs when a cell-properties block closes. Settings equal to the default singleton are
        /// replaced with null; otherwise, when the part manager keeps a shared map, they are
        /// replaced with an equal instance seen earlier, so identical cell settings end up sharing
        /// one object.
        /// </summary>
        private static void LoadTcPrEndElement(XmlPartManagerBase partManager)
        {
            TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
            TableAreaCellSettings areaCellSettings = partManager.ContextStack.Get<TableAreaCellSettings>();
            if (cellSettings == null && areaCellSettings == null)
                return;

            // When both kinds are on the stack, the cell-node path is taken.
            bool isCellSettings = cellSettings != null;
            TableCellSettings cellSettings2 = cellSettings;
            TableAreaCellSettings areaCellSettings2 = areaCellSettings;
            if (cellSettings2 != null)
            {
                // Default-equal settings become null; execution then falls through and clears the
                // cell node's Settings.
                if (RichTextObjectEqualityComparer<TableCellSettings>.Instance.Equals(cellSettings, RichTextSingleton<TableCellSettings>.Instance))
                {
                    cellSettings2 = null;
                }
                else
                {
                    RichTextDocumentPartManager rtdpm = partManager as RichTextDocumentPartManager;
                    var sharedSettings = (rtdpm != null) ? rtdpm.SharedTableCellSettingsMap : null;
                    // On a hit, TryGetValue overwrites cellSettings2 with the stored equal
                    // instance; on a miss, it is reset to the original and the original is
                    // registered as the shared instance. Example: the first cell with a given set
                    // of properties misses, is stored and keeps its own object; a later cell with
                    // equal properties hits and is pointed at the first cell's object.
                    if (sharedSettings != null && !sharedSettings.TryGetValue(cellSettings2, out cellSettings2))
                    {
                        cellSettings2 = cellSettings;
                        sharedSettings.Add(cellSettings, cellSettings);
                    }

                    // Nothing to swap when the result is the node's own object, which covers both
                    // the miss case and a part manager without a shared map.
                    if (cellSettings2 == cellSettings)
                        return;
                }

                // Reached only for the null and shared-instance cases; the node's Settings is
                // replaced with that value.
                TableCellNode tableCellNode = partManager.ContextStack.Get<TableCellNode>();
                if (tableCellNode != null)
                {
                    if (isCellSettings)
                        tableCellNode.Settings = cellSettings2;
                }
            }
            else
            {
                // Area path: the same default and sharing rules, using the part manager's
                // area-cell map.
                if (RichTextObjectEqualityComparer<TableAreaCellSettings>.Instance.Equals(areaCellSettings, RichTextSingleton<TableAreaCellSettings>.Instance))
                {
                    areaCellSettings2 = null;
                }
                else
                {
                    RichTextDocumentPartManager rtdpm = partManager as RichTextDocumentPartManager;
                    var sharedSettings = (rtdpm != null) ? rtdpm.SharedTableAreaCellSettingsMap : null;
                    if (sharedSettings != null && !sharedSettings.TryGetValue(areaCellSettings2, out areaCellSettings2))
                    {
                        areaCellSettings2 = areaCellSettings;
                        sharedSettings.Add(areaCellSettings, areaCellSettings);
                    }

                    if (areaCellSettings2 == areaCellSettings)
                        return;
                }

                // The chosen value replaces CellSettings on the area settings or on the style's
                // EntireTable area, matching where LoadTcPrElement attached the original.
                TableAreaSettings tas = partManager.ContextStack.Get<TableAreaSettings>();
                if (tas != null)
                {
                    tas.CellSettings = areaCellSettings2;
                    return;
                }

                TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
                if (tableStyle != null)
                {
                    tas = SerializationUtilities.GetAreaSettingsAllocated(tableStyle, TableArea.EntireTable);
                    // Example: a style cell block with no properties ends up as null here, and if
                    // the whole-table area then equals the default singleton, its entry is cleared
                    // from the style.
                    tas.CellSettings = areaCellSettings2;
                    
                    // Don't lock up the table style so no sub-settings get set if it ends up with
                    // no properties being set.
                    if (RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals(tas, RichTextSingleton<TableAreaSettings>.Instance))
                        SerializationUtilities.GetAreaSpecificSettingsAllocated(tableStyle).SetAreaSettings(TableArea.EntireTable, null);
                }
            }
        }
        #endregion //LoadTcPrEndElement

        #region LoadTcWElement
		/// <summary>
		/// Sets the cell's PreferredWidth with the same conversion as the table width handler.
		/// </summary>
		private static void LoadTcWElement(XmlPartManagerBase partManager)
		{
			TableCellSettings tableCell = partManager.ContextStack.Get<TableCellSettings>();
			if (tableCell == null)
				return;

            Core.ST_MeasurementOrPercent _val;
            Word.ST_TblWidth _val2;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTcWElement(partManager, out _val, out _val2);

            tableCell.PreferredWidth = ParseTableExtentValues(_val, _val2);
		}
		#endregion //LoadTcWElement

        #region LoadTextAlignmentElement
        private static void LoadTextAlignmentElement(XmlPartManagerBase partManager)
        {
            ParagraphSettings paraSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if (paraSettings == null)
                return;

            Word.ST_TextAlignment _val;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTextAlignmentElement(partManager, out _val);
            // Mapped with ToParagraphTextAlignment onto the ParagraphSettings found on the stack.
            paraSettings.TextAlignment = DocXUtilities.ToParagraphTextAlignment(_val);
        }
        #endregion //LoadTextAlignmentElement

        #region LoadTextDirectionElement
		/// <summary>
		/// Direction is stored only on a concrete TableCellSettings, converted by
		/// ToLineFlowDirection.
		/// </summary>
		private static void LoadTextDirectionElement(XmlPartManagerBase partManager)
		{
			TableCellSettings tableCell = partManager.ContextStack.Get<TableCellSettings>();
			if (tableCell == null)
				return;

			Word.ST_TextDirection _val;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTextDirectionElement(partManager, out _val);

			tableCell.FlowDirection = DocXUtilities.ToLineFlowDirection(_val);
		}
		#endregion //LoadTextDirectionElement

        #region LoadTopElement
        private static void LoadTopElement(XmlPartManagerBase partManager)
        {
            // This element can appear in two different cases:
            // (a) Child of table borders element (w:tblBorders/w:top)
            // (b) Child of table cell borders element (w:tcBorders/w:top)

            BorderSettingsBase bs = partManager.ContextStack.Get<BorderSettingsBase>();
            // A border settings object on the stack takes priority; the margin branch is tried
            // only when none is found, and with neither the element is not read at all.
            if (bs != null)
            {
                Word.ST_Border _val;
                Core.ST_HexColor? _val2;
                Word.ST_ThemeColor? _val3;
                Core.ST_UcharHexNumber? _val4;
                Core.ST_UcharHexNumber? _val5;
                Core.ST_EighthPointMeasure? _val6;
                Core.ST_PointMeasure? _val7;
                bool? _val8;
                bool? _val9;
                Word.NamespaceDefinitions.WordProcessingMLMain.ReadTopElement(partManager,
                    out _val, out _val2, out _val3, out _val4, out _val5, out _val6, out _val7, out _val8, out _val9);
                
                
                // Cell-ness is decided by a TableCellNode on the stack, so border settings inside
                // a style's cell block are parsed here as non-cell borders.
                bool isCellBorder = partManager.ContextStack.Get<TableCellNode>() != null;
                bool isCustomized;
                // ParseBorderValues builds the Top border from the raw values plus a BorderInfo
                // naming the side and whether it belongs to a cell, and reports through
                // isCustomized whether the cell override must be recorded.
                bs.Top = ParseBorderValues(partManager, new BorderInfo(BorderSide.Top, isCellBorder, TableCellBorderResolutionFlags.None), _val, 
                    _val2, _val3, _val4, _val5, _val6, _val7, out isCustomized);

                if (isCellBorder && isCustomized)
                {
                    // Record that a border from cell is customized
                    TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();

                    // The flag is ORed in, so flags recorded by other sides of the same cell are
                    // kept.
                    if (tableCellSettings != null)
                        tableCellSettings.BorderResolutionFlags |= TableCellBorderResolutionFlags.TopCurtailedByCell;
                }
            }
            else
            {
                TableCellMargins margins = partManager.ContextStack.Get<TableCellMargins>();
                if (margins != null)
                {
                    Core.ST_MeasurementOrPercent _val;
                    Word.ST_TblWidth _val2;
                    // The margin form of the element is read with a different overload: a
                    // measurement plus its width type, converted like cell spacing.
                    Word.NamespaceDefinitions.WordProcessingMLMain.ReadTopElement(partManager, out _val, out _val2);

                    margins.Top = ParseTableExtentValuesAsExtent(_val, _val2);
                }
            }
        }
        #endregion //LoadTopElement

        #region LoadTopLinePunctElement
        private static void LoadTopLinePunctElement(XmlPartManagerBase partManager)
        {
            ParagraphSettings paraSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if (paraSettings == null)
                return;

            bool _val;
            Word.NamespaceDefinitions.WordProcessingMLMain.ReadTopLinePunctElement(partManager, out _val);

            // Stores the read flag as TopLinePunctuation on the ParagraphSettings on the stack.
            paraSettings.TopLinePunctuation = _val;
        }
        #endregion //LoadTopLinePunctElement

        #region LoadTrHeightElement
		private static void LoadTrHeightElement( XmlPartManagerBase partManager )
		{
			TableRowSettings tableRow = partManager.ContextStack.Get<TableRowSettings>();
			if ( tableRow == null )
				return;

            Core.ST_TwipsMeasure? _val;
            Word.ST_HeightRule? _val2;
			Word.NamespaceDefinitions.WordProcessingMLMain.ReadTrHeightElement(partManager, out _val, out _val2);

			ExtentRule? extentRule = DocXUtilities.ToExtentRule(_val2);
            // Auto height results either from a rule that maps to ExtentRule.Auto or from an
            // element with neither value present.
            if (extentRule == ExtentRule.Auto || (!_val.HasValue && !_val2.HasValue))
                tableRow.Height = TableRowHeight.Auto;
            else
            {
                Extent? height = DocXUtilities.ToExtent(_val);

                // Missing parts get defaults: no height gives a 0-twip Extent and no rule gives
                // Minimum. Example: a height of 400 with no rule becomes a 400 height under
                // Minimum; a non-auto rule with no height becomes a zero height under that rule.
                tableRow.Height = new TableRowHeight(height.HasValue ? height.GetValueOrDefault() : new Extent(0, ExtentUnitType.Twips), extentRule.HasValue ? extentRule.GetValueOrDefault() : ExtentRule.Minimum);
            }
		}
		#endregion //LoadTrHeightElement

        #region LoadTrPrElement
        private static void LoadTrPrElement(XmlPartManagerBase partManager)
        {
            TableRowNode tableRow = partManager.ContextStack.Get<TableRowNode>();
            if (tableRow != null)
			{
				// This one is attached directly to a table row
                TableRowSettings settings = new TableRowSettings();
                tableRow.Settings = settings;
                partManager.ContextStack.Push(settings);
            }
            else
			{
                // The area row settings are pushed first, so they stay reachable for
                // LoadTrPrEndElement even when neither parking place below exists.
                TableAreaRowSettings settings = new TableAreaRowSettings();
                partManager.ContextStack.Push(settings);

				// This one needs to be parked off somewhere...
				TableAreaSettings tas = partManager.ContextStack.Get<TableAreaSettings>();
				if ( tas != null )
				{
					tas.RowSettings = settings;
					return;
				}

				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					tas = SerializationUtilities.GetAreaSettingsAllocated(tableStyle, TableArea.EntireTable);
					tas.RowSettings = settings;
					return;
				}
			}
        }
        #endregion //LoadTrPrElement

        #region LoadTrPrEndElement
        /// <summary>
        /// Row counterpart of LoadTcPrEndElement with the same steps: default-equal settings become
        /// null; otherwise an equal instance from the shared row map replaces the row's own, and
        /// the first settings of each kind are registered and kept.
        /// </summary>
        private static void LoadTrPrEndElement(XmlPartManagerBase partManager)
        {
            TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
            TableAreaRowSettings areaRowSettings = partManager.ContextStack.Get<TableAreaRowSettings>();
            if (rowSettings == null && areaRowSettings == null)
                return;

            bool isRowSettings = rowSettings != null;
            TableRowSettings rowSettings2 = rowSettings;
            TableAreaRowSettings areaRowSettings2 = areaRowSettings;
            if (rowSettings2 != null)
            {
                if (RichTextObjectEqualityComparer<TableRowSettings>.Instance.Equals(rowSettings, RichTextSingleton<TableRowSettings>.Instance))
                {
                    rowSettings2 = null;
                }
                else
                {
                    RichTextDocumentPartManager rtdpm = partManager as RichTextDocumentPartManager;
                    var sharedSettings = (rtdpm != null) ? rtdpm.SharedTableRowSettingsMap : null;
                    if (sharedSettings != null && !sharedSettings.TryGetValue(rowSettings2, out rowSettings2))
                    {
                        rowSettings2 = rowSettings;
                        sharedSettings.Add(rowSettings, rowSettings);
                    }

                    // Returning here keeps the row node's own settings, as in the miss case or
                    // when there is no shared map.
                    if (rowSettings2 == rowSettings)
                        return;
                }

                TableRowNode tableRowNode = partManager.ContextStack.Get<TableRowNode>();
                if (tableRowNode != null)
                {
                    if (isRowSettings)
                        tableRowNode.Settings = rowSettings2;
                }
            }
            else
            {
                if (RichTextObjectEqualityComparer<TableAreaRowSettings>.Instance.Equals(areaRowSettings, RichTextSingleton<TableAreaRowSettings>.Instance))
                {
                    areaRowSettings2 = null;
                }
                else
                {
                    RichTextDocumentPartManager rtdpm = partManager as RichTextDocumentPartManager;
                    var sharedSettings = (rtdpm != null) ? rtdpm.SharedTableAreaRowSettingsMap : null;
                    if (sharedSettings != null && !sharedSettings.TryGetValue(areaRowSettings2, out areaRowSettings2))
                    {
                        areaRowSettings2 = areaRowSettings;
                        sharedSettings.Add(areaRowSettings, areaRowSettings);
                    }

                    if (areaRowSettings2 == areaRowSettings)
                        return;
                }

                // As in the cell handler, area settings on the stack take priority over the
                // style's EntireTable area.
                TableAreaSettings tas = partManager.ContextStack.Get<TableAreaSettings>();
                if (tas != null)
                {
                    tas.RowSettings = areaRowSettings2;
                    return;
                }

                TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
                if (tableStyle != null)
                {
                    tas = SerializationUtilities.GetAreaSettingsAllocated(tableStyle, TableArea.EntireTable);
                    tas.RowSettings = areaRowSettings2;

                    // Don't lock up the table style so no sub-settings get set if it ends up with
                    // no properties being set.
                    if (RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals(tas, RichTextSingleton<TableAreaSettings>.Instance))
                        SerializationUtilities.GetAreaSpecificSettingsAllocated(tableStyle).SetAreaSettings(TableArea.EntireTable, null);
                }
            }
        }
        #endregion //LoadTrPrEndElement
    }
}
