/*
 * Loads WordprocessingML table, row, cell, paragraph and run property elements into the rich text
 * model. Most handlers find their target settings object on the part manager's context stack, read
 * the element through the WordNamespace readers, and write the converted values into the model.
 * When that target is missing, the element is skipped. Container handlers (tabs, tblPr, trPr,
 * tcPr, tblBorders, tblCellMar, tcBorders, tcMar) create or expose a settings object and push it,
 * so they must run before the handlers for their children. The tblPrEnd, trPrEnd and tcPrEnd
 * handlers run afterwards to drop settings equal to the defaults and, for rows and cells, to swap
 * in one shared instance for equal settings.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.RichText.Serialization.Docx;
using WordNamespace = Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain;

#endregion // Using directives

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	#region RichTextCommonPartHelpers Class

	/// <summary>
	/// Contains helper methods used for loading/saving different elements of RichText package parts.
	/// </summary>
	static internal partial class RichTextCommonPartHelpers
	{
		#region Public Methods

		#region tab

		/// <summary>
		/// Adds one tab stop to the TabStopCollection that the tabs handler pushed. With no
		/// collection on the context stack, the element is ignored and its reader is never called.
		/// </summary>
		public static void LoadTabElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TabStopCollection tabStopCollection = partManager.ContextStack.Get<TabStopCollection>();
			if ( tabStopCollection == null )
				return;

			#endregion Sanity Check

			// [--------------------]  <-- Extent
			// Parse the XML...
			ST_TabJc val;
			ST_TabTlc? val2;
			ST_SignedTwipsMeasure val3;
			// The leader is optional: a missing leader converts to null and falls back to
			// TabStopLeader.None. The position and alignment are converted as read.
			WordNamespace.ReadTabElement( partManager, out val, out val2, out val3 );
			// [--------------------]  <-- Extent

			// Update the model
			tabStopCollection.AddTab( val3.ToExtent(), val.ToTabStopAlignment(), val2.ToTabStopLeader() ?? TabStopLeader.None );
		}

		#endregion // tab

		#region tabs

		/// <summary>
		/// Pushes the paragraph's existing TabStops collection rather than a new one, so tab
		/// elements append to what the settings already hold. A tab read before this runs finds no
		/// collection and is dropped.
		/// </summary>
		private static void LoadTabsElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			#endregion Sanity Check

			partManager.ContextStack.Push( paragraphSettings.TabStops );
		}

		#endregion // tabs

		#region tblBorders

		/// <summary>
		/// Replaces any borders on the table-level settings with a fresh TableBorderSettings and
		/// pushes it, so the side handlers, such as the top handler, fill it in.
		/// </summary>
		private static void LoadTblBordersElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableLevelSettingsBase tableLevelSettingsBase = partManager.ContextStack.Get<TableLevelSettingsBase>();
			if ( tableLevelSettingsBase == null )
				return;

			#endregion Sanity Check

			// The object is attached before it is pushed, so it stays on the settings even if no
			// side element follows and it remains empty.
			TableBorderSettings tblBorderSettings = new TableBorderSettings();
			tableLevelSettingsBase.Borders = tblBorderSettings;

			partManager.ContextStack.Push( tblBorderSettings );
		}

		#endregion // tblBorders

		#region tblCellMar

		/// <summary>
		/// Gives the table-level settings a fresh TableCellMargins and pushes it; the non-border
		/// path of the side handlers writes each margin into it.
		/// </summary>
		private static void LoadTblCellMarElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableLevelSettingsBase tableLevelSettingsBase = partManager.ContextStack.Get<TableLevelSettingsBase>();
			if ( tableLevelSettingsBase == null )
				return;

			#endregion Sanity Check

			TableCellMargins cellMargins = new TableCellMargins();
			tableLevelSettingsBase.CellMargins = cellMargins;

			partManager.ContextStack.Push( cellMargins );
		}

		#endregion // tblCellMar

		#region tblCellSpacing

		/// <summary>
		/// The value is read before any target is looked up. Table settings win over row settings
		/// when both are on the stack. With neither, the parsed spacing is discarded.
		/// </summary>
		private static void LoadTblCellSpacingElement( XmlPartManagerBase partManager )
		{
			// Parse the XML
			ST_MeasurementOrPercent val;
			ST_TblWidth val2;
			WordNamespace.ReadTblCellSpacingElement( partManager, out val, out val2 );

			// Measurement and width type are combined into a nullable Extent, and either target
			// stores that result unchanged.
			Extent? cellSpacing = ParseTableExtentValuesAsExtent( val, val2 );

			// Update the model
			TableSettingsBase tableSettingsBase = partManager.ContextStack.Get<TableSettingsBase>();
			if ( tableSettingsBase != null )
			{
				tableSettingsBase.CellSpacing = cellSpacing;
				return;
			}

			TableRowSettings tableRowSettings = partManager.ContextStack.Get<TableRowSettings>();
			if ( tableRowSettings != null )
			{
				tableRowSettings.CellSpacing = cellSpacing;
				return;
			}
		}

		#endregion // tblCellSpacing

		#region tblInd

		/// <summary>
		/// The table indent uses the Extent form of the width parser, like cell spacing and
		/// margins. The tblW and tcW handlers use the other form for preferred widths.
		/// </summary>
		private static void LoadTblIndElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableLevelSettingsBase tableLevelSettingsBase = partManager.ContextStack.Get<TableLevelSettingsBase>();
			if ( tableLevelSettingsBase == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_MeasurementOrPercent val;
			ST_TblWidth val2;
			WordNamespace.ReadTblIndElement( partManager, out val, out val2 );

			// Update the model
			tableLevelSettingsBase.TableIndent = ParseTableExtentValuesAsExtent( val, val2 );
		}

		#endregion // tblInd

		#region tblLayout

		/// <summary>
		/// Any TableInstanceSettingsBase on the stack is accepted, so this one handler serves every
		/// settings type derived from it.
		/// </summary>
		private static void LoadTblLayoutElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableInstanceSettingsBase tableInstanceSettingsBase = partManager.ContextStack.Get<TableInstanceSettingsBase>();
			if ( tableInstanceSettingsBase == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_TblLayoutType val;
			WordNamespace.ReadTblLayoutElement( partManager, out val );

			// Update the model
			tableInstanceSettingsBase.TableLayout = ( TableLayout? )val.ToTableLayout();
		}

		#endregion // tblLayout

		#region tblLook

		/// <summary>
		/// Builds the area usage flags from None and assigns them whole, so flags set earlier on
		/// the same settings are replaced, not merged.
		/// </summary>
		private static void LoadTblLookElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableInstanceSettingsBase tableInstanceSettingsBase = partManager.ContextStack.Get<TableInstanceSettingsBase>();
			if ( tableInstanceSettingsBase == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			bool? val;
			bool? val2;
			bool? val3;
			bool? val4;
			bool? val5;
			bool? val6;
			string text;
			WordNamespace.ReadTblLookElement( partManager, out val, out val2, out val3, out val4, out val5, out val6, out text );

			// Update the model
			TableAreaSettingsUsageFlags usageFlags = TableAreaSettingsUsageFlags.None;

			// The first four values turn an area on only when explicitly true; null or false
			// leaves it off.
			if ( val == true )
				usageFlags |= TableAreaSettingsUsageFlags.FirstRow;

			if ( val2 == true )
				usageFlags |= TableAreaSettingsUsageFlags.LastRow;

			if ( val3 == true )
				usageFlags |= TableAreaSettingsUsageFlags.FirstColumn;

			if ( val4 == true )
				usageFlags |= TableAreaSettingsUsageFlags.LastColumn;

			// The last two work the other way round: banding stays on unless the value is
			// explicitly true. An element with none of these attributes yields HorizontalBanding |
			// VerticalBanding. One with only the first and fifth true yields FirstRow |
			// VerticalBanding.
			if ( val5 != true )
				usageFlags |= TableAreaSettingsUsageFlags.HorizontalBanding;

			if ( val6 != true )
				usageFlags |= TableAreaSettingsUsageFlags.VerticalBanding;

			tableInstanceSettingsBase.AreaUsageFlags = usageFlags;
		}

		#endregion // tblLook

		#region tblOverlap

		/// <summary>
		/// Overlap belongs to the floating-table settings, so those are fetched from the table
		/// settings before the value is written.
		/// </summary>
		private static void LoadTblOverlapElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
			if ( tableSettings == null )
				return;

			#endregion Sanity Check

			// Parse Xml
			ST_TblOverlap val;
			WordNamespace.ReadTblOverlapElement( partManager, out val );

			// Update the model
			FloatingTableSettings floatingTableSettings = tableSettings.GetFloatingSettingsAllocated();
			// Only the two listed values change AllowOverlap; any other value leaves the previous
			// setting untouched.
			switch ( val )
			{
				case ST_TblOverlap.never:
					floatingTableSettings.AllowOverlap = false;
					break;

				case ST_TblOverlap.overlap:
					floatingTableSettings.AllowOverlap = true;
					break;
			}
		}

		#endregion // tblOverlap

		#region tblpPr

		/// <summary>
		/// Copies the positioning attributes of a floating table into the table's floating
		/// settings. Each property is assigned whether or not its attribute was present, taking
		/// whatever the conversion returns for a missing value.
		/// </summary>
		private static void LoadTblpPrElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
			if ( tableSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_TwipsMeasure? val;
			ST_TwipsMeasure? val2;
			ST_TwipsMeasure? val3;
			ST_TwipsMeasure? val4;
			ST_VAnchor? val5;
			ST_HAnchor? val6;
			ST_XAlign? val7;
			ST_SignedTwipsMeasure? val8;
			ST_YAlign? val9;
			ST_SignedTwipsMeasure? val10;
			WordNamespace.ReadTblPPrElement( partManager,
				out val, out val2, out val3, out val4, out val5, out val6, out val7, out val8, out val9, out val10 );

			// Update the model
			FloatingTableSettings floatingTableSettings = tableSettings.GetFloatingSettingsAllocated();

			floatingTableSettings.LeftFromText = val.ToExtent();
			floatingTableSettings.RightFromText = val2.ToExtent();
			floatingTableSettings.TopFromText = val3.ToExtent();
			floatingTableSettings.BottomFromText = val4.ToExtent();

			floatingTableSettings.VerticalAnchor = val5.ToTextFrameAnchor();
			floatingTableSettings.HorizontalAnchor = val6.ToTextFrameAnchor();

			// The reader's out parameters interleave: the seventh and ninth are the alignments,
			// and the eighth and tenth are the X and Y offsets. So these assignments do not follow
			// parameter order.
			floatingTableSettings.HorizontalAlignment = val7.ToTextFrameHorizontalAlignment();
			floatingTableSettings.VerticalAlignment = val9.ToTextFrameVerticalAlignment();

			floatingTableSettings.X = val8.ToExtent();
			floatingTableSettings.Y = val10.ToExtent();
		}

		#endregion // tblpPr

		#region tblPr

		/// <summary>
		/// Creates the object that the table property child handlers fill, choosing its type by
		/// context. A TableNode on the stack gets its own TableSettings; otherwise a
		/// TableAreaTableSettings is made for a table area or a table style.
		/// </summary>
		private static void LoadTblPrElement( XmlPartManagerBase partManager )
		{
			// The table properties are loaded either into the table directly or into its area.
			TableNode tableNode = partManager.ContextStack.Get<TableNode>();

			// The TableNode check comes first, so once a TableNode is found, no area or style
			// target is considered.
			if ( tableNode != null )
			{
				// [--------------------]  <-- TableNode
				TableSettings tableSettings = new TableSettings();
				partManager.ContextStack.Push( tableSettings );

				tableNode.Settings = tableSettings;

				return;
			}

			// The area settings are pushed before a target is known, so children always have
			// something to write into. If neither an area nor a style is found, the object is
			// filled but left unattached.
			TableAreaTableSettings areaTableSettings = new TableAreaTableSettings();
			partManager.ContextStack.Push( areaTableSettings );

			TableAreaSettings tableAreaSettings = partManager.ContextStack.Get<TableAreaSettings>();
			if ( tableAreaSettings != null )
			{
				tableAreaSettings.TableSettings = areaTableSettings;
				return;
			}

			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle != null )
			{
				// A tblPr directly under a table style is stored in the style's WholeTable area
				// settings.
				tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable ).TableSettings = areaTableSettings;
				return;
			}
		}

		#endregion // tblPr

		#region tblPrEnd

		/// <summary>
		/// Runs after the table properties are loaded. If the TableSettings equals the default
		/// singleton by value, it is removed from its TableNode, so an empty or all-default tblPr
		/// leaves the table with no settings. Non-default settings stay as they are, and no
		/// instance sharing is done here.
		/// </summary>
		private static void LoadTblPrEndElement( XmlPartManagerBase partManager )
		{
			// Collect the references
			TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
			if ( tableSettings == null )
				return;

			// Only empty table settings are removed from the table
			if ( !RichTextObjectEqualityComparer<TableSettings>.Instance.Equals( tableSettings, RichTextSingleton<TableSettings>.Instance ) )
				return;

			TableNode tableNode = partManager.ContextStack.Get<TableNode>();
			if ( tableNode != null )
			{
				// [--------------------]  <-- TableNode
				tableNode.Settings = null;
				return;
			}
		}

		#endregion // tblPrEnd

		#region tblStyleColBandSize

		/// <summary>
		/// Applies only inside a table style; the parsed decimal number is stored as a nullable int
		/// column band size.
		/// </summary>
		private static void LoadTblStyleColBandSizeElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_DecimalNumber val;
			WordNamespace.ReadTblStyleColBandSizeElement( partManager, out val );

			// Update the model
			tableStyle.ColumnsInBand = ( int? )val;
		}

		#endregion // tblStyleColBandSize

		#region tblStyleRowBandSize

		/// <summary>
		/// Same as the column band size, for the number of rows in a band.
		/// </summary>
		private static void LoadTblStyleRowBandSizeElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_DecimalNumber val;
			WordNamespace.ReadTblStyleRowBandSizeElement( partManager, out val );

			// Update the model
			tableStyle.RowsInBand = ( int? )val;
		}

		#endregion // tblStyleRowBandSize

		#region tblW

		/// <summary>
		/// Uses ParseTableExtentValues rather than the Extent form used for indent, spacing and
		/// margins, so the width keeps the form PreferredWidth takes.
		/// </summary>
		private static void LoadTblWElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
			if ( tableSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_MeasurementOrPercent val;
			ST_TblWidth val2;
			WordNamespace.ReadTblWElement( partManager, out val, out val2 );

			// Update the model
			tableSettings.PreferredWidth = ParseTableExtentValues( val, val2 );
		}

		#endregion // tblW

		#region tcBorders

		/// <summary>
		/// Gives any TableCellSettingsBase on the stack a fresh TableCellBorderSettings, replacing
		/// earlier borders, and pushes it for the side handlers.
		/// </summary>
		private static void LoadTcBordersElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableCellSettingsBase tableCellSettingsBase = partManager.ContextStack.Get<TableCellSettingsBase>();
			if ( tableCellSettingsBase == null )
				return;

			#endregion Sanity Check

			TableCellBorderSettings tblCellBorders = new TableCellBorderSettings();
			tableCellSettingsBase.Borders = tblCellBorders;

			partManager.ContextStack.Push( tblCellBorders );
		}

		#endregion // tcBorders

		#region tcFitText

		/// <summary>
		/// Fit-text is set only on a TableCellSettings, so the element is ignored when the stack
		/// holds just area cell settings.
		/// </summary>
		private static void LoadTcFitTextElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
			if ( tableCellSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			bool val;
			WordNamespace.ReadTcFitTextElement( partManager, out val );

			// Update the model
			tableCellSettings.FitText = val;
		}

		#endregion // tcFitText

		#region tcMar

		/// <summary>
		/// Gives the cell settings a fresh TableCellMargins and pushes it; the top handler's margin
		/// path and its siblings fill in the sides.
		/// </summary>
		private static void LoadTcMarElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableCellSettingsBase tableCellSettingsBase = partManager.ContextStack.Get<TableCellSettingsBase>();
			if ( tableCellSettingsBase == null )
				return;

			#endregion Sanity Check

			TableCellMargins cellMarginsBase = new TableCellMargins();
			tableCellSettingsBase.Margins = cellMarginsBase;

			partManager.ContextStack.Push( cellMarginsBase );
		}

		#endregion // tcMar

		#region tcPr

		/// <summary>
		/// Follows the tblPr pattern: a TableCellNode gets its own TableCellSettings. Otherwise a
		/// TableAreaCellSettings is pushed first and then attached to the table area settings, or
		/// to a style's WholeTable area.
		/// </summary>
		private static void LoadTcPrElement( XmlPartManagerBase partManager )
		{
			// The cell properties are loaded either into the cell directly or into its area.
			TableCellNode tableCellNode = partManager.ContextStack.Get<TableCellNode>();
			if ( tableCellNode != null )
			{
				// [--------------------]  <-- TableCellNode

				TableCellSettings tableCellSettings = new TableCellSettings();
				partManager.ContextStack.Push( tableCellSettings );

				tableCellNode.Settings = tableCellSettings;

				return;
			}

			TableAreaCellSettings areaCellSettings = new TableAreaCellSettings();
			partManager.ContextStack.Push( areaCellSettings );

			TableAreaSettings tableAreaSettings = partManager.ContextStack.Get<TableAreaSettings>();
			if ( tableAreaSettings != null )
			{
				tableAreaSettings.CellSettings = areaCellSettings;
				return;
			}

			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle != null )
			{
				tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable ).CellSettings = areaCellSettings;
				return;
			}
		}

		#endregion // tcPr

		#region tcPrEnd

		/// <summary>
		/// Finishes a tcPr. Settings equal to the defaults are removed, and non-default settings
		/// are matched against a map so that equal cells reference one instance. Cell settings take
		/// precedence: the area path runs only when no TableCellSettings is on the stack.
		/// </summary>
		private static void LoadTcPrEndElement( XmlPartManagerBase partManager )
		{
			TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
			TableAreaCellSettings areaCellSettings = partManager.ContextStack.Get<TableAreaCellSettings>();
			if ( cellSettings == null && areaCellSettings == null )
				return;

			bool isCell = cellSettings != null;
			TableCellSettings sharedCellSettings = cellSettings;
			TableAreaCellSettings sharedAreaCellSettings = areaCellSettings;

			// If the table/area settings are empty we don't need to perform any updates
			// Caller already verified one of these cannot be null, so if result is null we know the other is not null.
			if ( sharedCellSettings != null )
			{
				// All-default settings become null, and that null is assigned to the cell node
				// below, so the cell carries no settings at all.
				if ( RichTextObjectEqualityComparer<TableCellSettings>.Instance.Equals( cellSettings, RichTextSingleton<TableCellSettings>.Instance ) )
					sharedCellSettings = null;
				else
				{
					// Determine whether another instance was already loaded with the same value.
					//
					RichTextDocumentPartManager partManagerEx = partManager as RichTextDocumentPartManager;
					// The map comes only from a RichTextDocumentPartManager. With any other part
					// manager it is null, the current instance is kept, and the method returns
					// without changes.
					Dictionary<TableCellSettings, TableCellSettings> sharedSettingsMap = partManagerEx != null ? partManagerEx.SharedTableCellSettingsMap : null;
					//
					if ( sharedSettingsMap != null && !sharedSettingsMap.TryGetValue( sharedCellSettings, out sharedCellSettings ) )
					{
						// New value...save it off, in case it is loaded again...and use current instance
						sharedCellSettings = cellSettings;
						// TryGetValue sets the out variable to null on a miss. That is why it is
						// reset to the current instance before that instance is stored as both key
						// and value.
						sharedSettingsMap.Add( cellSettings, cellSettings );
					}

					// Keeping the current instance needs no further work, because the tcPr handler
					// already attached it. Example: for two cells with equal non-default tcPr, the
					// first is stored and kept. The second finds the first's instance, and its
					// node is repointed to it.
					if ( ReferenceEquals( sharedCellSettings, cellSettings ) )
						return;
				}


				// [--------------------]  <-- TableCellNode
				TableCellNode tableCellNode = partManager.ContextStack.Get<TableCellNode>();
				// Reached with either null (default settings) or an earlier equal instance, which
				// replaces what the tcPr handler attached.
				if ( tableCellNode != null )
				{
					if ( isCell )
						tableCellNode.Settings = sharedCellSettings;

					return;
				}
			}
			else
			{
				// The area path mirrors the cell path with its own map. The result goes back to
				// the table area settings or, for a table style, to its WholeTable area.
				if ( RichTextObjectEqualityComparer<TableAreaCellSettings>.Instance.Equals( areaCellSettings, RichTextSingleton<TableAreaCellSettings>.Instance ) )
					sharedAreaCellSettings = null;
				else
				{
					// Determine whether another instance was already loaded with the same value.
					//
					RichTextDocumentPartManager partManagerEx = partManager as RichTextDocumentPartManager;
					Dictionary<TableAreaCellSettings, TableAreaCellSettings> sharedSettingsMap = partManagerEx != null ? partManagerEx.SharedTableAreaCellSettingsMap : null;
					//
					if ( sharedSettingsMap != null && !sharedSettingsMap.TryGetValue( sharedAreaCellSettings, out sharedAreaCellSettings ) )
					{
						// New value...save it off, in case it is loaded again...and use current instance
						sharedAreaCellSettings = areaCellSettings;
						sharedSettingsMap.Add( areaCellSettings, areaCellSettings );
					}

					if ( ReferenceEquals( sharedAreaCellSettings, areaCellSettings ) )
						return;
				}

				// [--------------------]  <-- TableAreaCellNode
				TableAreaSettings tableAreaSettings = partManager.ContextStack.Get<TableAreaSettings>();
				if ( tableAreaSettings != null )
				{
					tableAreaSettings.CellSettings = sharedAreaCellSettings;
					return;
				}
				
				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					TableAreaSettings areaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					areaSettings.CellSettings = sharedAreaCellSettings;

					// If the settings are default and there are not other settings anywhere then remove them.
					if (RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals( areaSettings, RichTextSingleton<TableAreaSettings>.Instance ) )
					{
						// When the assignment leaves the WholeTable area equal to the default, the
						// area itself is removed from the style's area-specific settings.
						tableStyle.GetAreaSpecificSettingsAllocated().SetAreaSettings( TableArea.WholeTable, null );
					}

					return;
				}
			}
		}

		#endregion // tcPrEnd

		#region tcW

		/// <summary>
		/// Sets the cell's preferred width with the same parser as the table width, not the Extent
		/// form.
		/// </summary>
		private static void LoadTcWElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
			if ( tableCellSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_MeasurementOrPercent val;
			ST_TblWidth val2;
			WordNamespace.ReadTcWElement( partManager, out val, out val2 );

			// Update the model
			tableCellSettings.PreferredWidth = ParseTableExtentValues( val, val2 );
		}

		#endregion // tcW

		#region textAlignment

		/// <summary>
		/// The converted value is cast to a nullable ParagraphTextAlignment before it is stored on
		/// the paragraph settings.
		/// </summary>
		private static void LoadTextAlignmentElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			#endregion Sanity Check

			ST_TextAlignment val;
			WordNamespace.ReadTextAlignmentElement( partManager, out val );

			// Update the model
			paragraphSettings.TextAlignment = ( ParagraphTextAlignment? )val.ToParagraphTextAlignment();
		}

		#endregion // textAlignment

		#region textDirection

		/// <summary>
		/// Flow direction is stored only on a TableCellSettings; area cell settings on the stack do
		/// not receive it.
		/// </summary>
		private static void LoadTextDirectionElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
			if ( tableCellSettings == null )
				return;

			#endregion Sanity Check

			ST_TextDirection val;
			WordNamespace.ReadTextDirectionElement( partManager, out val );

			// Update the model
			tableCellSettings.FlowDirection = ( LineFlowDirection? )val.ToLineFlowDirection();
		}

		#endregion // textDirection

		#region top

		/// <summary>
		/// Serves two different top elements: a border side inside a borders container, or a margin
		/// inside a margins container. A BorderSettingsBase on the stack takes precedence, the
		/// margin path is tried only without one, and with neither the element is not read.
		/// </summary>
		private static void LoadTopElement( XmlPartManagerBase partManager )
		{
			// Either setting the generic borders, or the cell margins
			BorderSettingsBase borderSettingsBase = partManager.ContextStack.Get<BorderSettingsBase>();
			TableCellMargins cellMarginsBase;

			if ( borderSettingsBase != null )
			{
				// The cell borders may be for the table or for the cell
				TableCellNode tableCellNode = partManager.ContextStack.Get<TableCellNode>();
				// Whether a TableCellNode is on the stack decides if the border is handled as a
				// cell border; ParseBorderValues receives this through BorderInfo.
				bool isTableCell = tableCellNode != null;

				// [--------------------]  <-- BorderSettingsBase

				// Parse the XML
				ST_Border val;
				ST_HexColor? val2;
				ST_ThemeColor? val3;
				ST_UcharHexNumber? val4;
				ST_UcharHexNumber? val5;
				ST_EighthPointMeasure? val6;
				ST_PointMeasure? val7;
				bool? val8;
				bool? val9;
				WordNamespace.ReadTopElement( partManager, out val, out val2, out val3, out val4, out val5,
					out val6, out val7, out val8, out val9 );

				// Update the model
				// Read the border settings out of the attributes we just parsed.
				//
				// Write any shading info if we are dealing with a table cell shading influence
				bool writeShadingInfo;
				// ParseBorderValues also reports through writeShadingInfo whether the cell's
				// border resolution must be flagged. The last BorderInfo argument is passed as
				// zero.
				borderSettingsBase.Top = ParseBorderValues( partManager, new BorderInfo( BorderSide.Top, isTableCell, 0 ), val, val2, val3, val4, val5, val6, val7, out writeShadingInfo );

				// Update influences if there was a change in any area that would cause an influence
				if ( isTableCell && writeShadingInfo )
				{
					TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
					if ( tableCellSettings == null )
						return;

					// The flag is OR-ed in, so flags set by other sides are kept. Without
					// TableCellSettings on the stack, the border is still stored but no flag is
					// set.
					tableCellSettings.BorderResolutionFlags |= TableCellBorderResolutionFlags.Top;
				}
			}
			else
			{
				cellMarginsBase = partManager.ContextStack.Get<TableCellMargins>();
				if ( cellMarginsBase != null )
				{
					// [--------------------]  <-- TableCellMargins

					// Parse the XML
					ST_MeasurementOrPercent val;
					ST_TblWidth val2;
					// The margin form of the element carries only a measurement and a width type,
					// converted to an Extent like the other margin values.
					WordNamespace.ReadTopElement( partManager, out val, out val2 );

					// Update the model
					cellMarginsBase.Top = ParseTableExtentValuesAsExtent( val, val2 );
				}
			}
		}

		#endregion // top

		#region topLinePunct

		/// <summary>
		/// Stores the parsed boolean as-is on the paragraph settings.
		/// </summary>
		private static void LoadTopLinePunctElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
			if ( paragraphSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			bool val;
			WordNamespace.ReadTopLinePunctElement( partManager, out val );

			// Update the model
			paragraphSettings.TopLinePunctuation = val;
		}

		#endregion // topLinePunct

		#region trHeight

		/// <summary>
		/// Converts a row height element into a TableRowHeight, treating a bare element as
		/// automatic height.
		/// </summary>
		private static void LoadTrHeightElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			TableRowSettings tableRowSettings = partManager.ContextStack.Get<TableRowSettings>();
			if ( tableRowSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML.
			ST_TwipsMeasure? val;
			ST_HeightRule? val2;
			WordNamespace.ReadTrHeightElement( partManager, out val, out val2 );
			//
			// If this attribute is omitted, then the height specified by the cell is
			// automatically determined by the application, based on the content of the row.
			// This is equivalent to having a w:trHeight element with no attributes specified -
			// the value for w:val is assumed to be 0 and the value for w:hRule is assumed to be 'auto'
			ExtentRule? uiRule = ( ExtentRule? )val2.ToExtentRule();
			// Auto is chosen when the rule says so or when both attributes are missing; any other
			// combination builds an explicit height. Example: a value of 360 twips with no rule
			// gives the converted 360-twip extent with ExtentRule.AtLeast. A non-auto rule with no
			// value gives a zero DTU extent with that rule.
			if ( uiRule == ExtentRule.Auto ||
				( ( val == null ) && ( val2 == null ) ) )
			{
				tableRowSettings.Height = TableRowHeight.Auto;
				return;
			}

			// Update the model
			tableRowSettings.Height = new TableRowHeight( val.ToExtent() ?? new Extent( 0, ExtentUnitType.DTU ), ( ExtentRule? )uiRule ?? ExtentRule.AtLeast );
		}

		#endregion // trHeight

		#region trPr

		/// <summary>
		/// Follows the tblPr and tcPr pattern. Here the row settings are attached before being
		/// pushed; the order does not change the result.
		/// </summary>
		private static void LoadTrPrElement( XmlPartManagerBase partManager )
		{
			// The row properties are loaded either into the row directly or into its area.
			TableRowNode tableRowNode = partManager.ContextStack.Get<TableRowNode>();
			if ( tableRowNode != null )
			{
				// [--------------------]  <-- TableRowNode
				TableRowSettings tableRowSettings = new TableRowSettings();
				tableRowNode.Settings = tableRowSettings;

				partManager.ContextStack.Push( tableRowSettings );

				return;
			}

			// [--------------------]  <-- TableAreaRowNode
			TableAreaRowSettings areaRowSettings = new TableAreaRowSettings();
			partManager.ContextStack.Push( areaRowSettings );

			TableAreaSettings tableAreaSettings = partManager.ContextStack.Get<TableAreaSettings>();
			if ( tableAreaSettings != null )
			{
				tableAreaSettings.RowSettings = areaRowSettings;
				return;
			}

			TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
			if ( tableStyle != null )
			{
				tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable ).RowSettings = areaRowSettings;
				return;
			}
		}

		#endregion // trPr

		#region trPrEnd

		/// <summary>
		/// Finishes a trPr the same way the cell end handler does: all-default row or area row
		/// settings are cleared, and equal non-default ones are replaced by the first instance
		/// stored in the part manager's row map.
		/// </summary>
		private static void LoadTrPrEndElement( XmlPartManagerBase partManager )
		{
			// Collect the references
			TableRowSettings rowSettings = partManager.ContextStack.Get<TableRowSettings>();
			TableAreaRowSettings areaRowSettings = partManager.ContextStack.Get<TableAreaRowSettings>();
			if ( rowSettings == null && areaRowSettings == null )
				return;

			bool isRow = rowSettings != null;
			TableRowSettings sharedRowSettings = rowSettings;
			TableAreaRowSettings sharedAreaRowSettings = areaRowSettings;

			// If the table/area settings are empty we don't need to perform any updates
			// Caller already verified one of these cannot be null, so if result is null we know the other is not null.
			if ( sharedRowSettings != null )
			{
				if ( RichTextObjectEqualityComparer<TableRowSettings>.Instance.Equals( rowSettings, RichTextSingleton<TableRowSettings>.Instance ) )
					sharedRowSettings = null;
				else
				{
					// Determine whether another instance was already loaded with the same value.
					//
					RichTextDocumentPartManager partManagerEx = partManager as RichTextDocumentPartManager;
					Dictionary<TableRowSettings, TableRowSettings> sharedSettingsMap = partManagerEx != null ? partManagerEx.SharedTableRowSettingsMap : null;
					//
					if ( sharedSettingsMap != null && !sharedSettingsMap.TryGetValue( sharedRowSettings, out sharedRowSettings ) )
					{
						// New value...save it off, in case it is loaded again...and use current instance
						sharedRowSettings = rowSettings;
						sharedSettingsMap.Add( rowSettings, rowSettings );
					}

					// Returning here keeps the row's own instance, which the trPr handler already
					// attached.
					if ( ReferenceEquals( sharedRowSettings, rowSettings ) )
						return;
				}



				// [--------------------]  <-- TableRowNode
				TableRowNode tableRowNode = partManager.ContextStack.Get<TableRowNode>();
				// Reached with either null (default settings) or an earlier equal instance, which
				// replaces the row's own settings.
				if ( tableRowNode != null )
				{
					if ( isRow )
						tableRowNode.Settings = sharedRowSettings;
					return;
				}
			}
			else
			{
				if ( RichTextObjectEqualityComparer<TableAreaRowSettings>.Instance.Equals( areaRowSettings, RichTextSingleton<TableAreaRowSettings>.Instance ) )
					sharedAreaRowSettings = null;
				else
				{
					// Determine whether another instance was already loaded with the same value.
					//
					RichTextDocumentPartManager partManagerEx = partManager as RichTextDocumentPartManager;
					Dictionary<TableAreaRowSettings, TableAreaRowSettings> sharedSettingsMap = partManagerEx != null ? partManagerEx.SharedTableAreaRowSettingsMap : null;
					//
					if ( sharedSettingsMap != null && !sharedSettingsMap.TryGetValue( sharedAreaRowSettings, out sharedAreaRowSettings ) )
					{
						// New value...save it off, in case it is loaded again...and use current instance
						sharedAreaRowSettings = areaRowSettings;
						sharedSettingsMap.Add( areaRowSettings, areaRowSettings );
					}

					if ( ReferenceEquals( sharedAreaRowSettings, areaRowSettings ) )
						return;
				}

				// [--------------------]  <-- TableAreaRowNode
				TableAreaSettings tableAreaSettings = partManager.ContextStack.Get<TableAreaSettings>();
				if ( tableAreaSettings != null )
				{
					tableAreaSettings.RowSettings = sharedAreaRowSettings;
					return;
				}

				TableStyle tableStyle = partManager.ContextStack.Get<TableStyle>();
				if ( tableStyle != null )
				{
					TableAreaSettings areaSettings = tableStyle.GetAreaSettingsAllocated( TableArea.WholeTable );
					areaSettings.RowSettings = sharedAreaRowSettings;

					// If the settings are default and there are not other settings anywhere then remove them.
					if ( RichTextObjectEqualityComparer<TableAreaSettings>.Instance.Equals( areaSettings, RichTextSingleton<TableAreaSettings>.Instance ) )
					{
						// When the assignment leaves the style's WholeTable area equal to the
						// default, that area is removed entirely.
						tableStyle.GetAreaSpecificSettingsAllocated().SetAreaSettings( TableArea.WholeTable, null );
					}

					return;
				}
			}
		}

		#endregion // trPrEnd

		#region u

		/// <summary>
		/// Sets the underline type and colour together. Both are assigned unconditionally, so
		/// missing attributes replace earlier values with what the conversion returns for null.
		/// </summary>
		private static void LoadUElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			#endregion Sanity Check

			// Parse the XML
			ST_Underline? val;
			ST_HexColor? val2;
			ST_ThemeColor? val3;
			ST_UcharHexNumber? val4;
			ST_UcharHexNumber? val5;
			WordNamespace.ReadUElement( partManager, out val, out val2, out val3, out val4, out val5 );

			// Update the model
			characterSettings.UnderlineType = val.ToUnderlineType();
			// ParseColorInfoValues builds the colour from the hex colour, the theme colour and the
			// two remaining values read from the element.
			characterSettings.UnderlineColor = ParseColorInfoValues( partManager, val2, val3, val4, val5 );
		}

		#endregion // u

		#region vAlign - Table cells

		/// <summary>
		/// Works on the TableCellSettingsBase type, so it applies to whichever cell settings the
		/// tcPr handler pushed.
		/// </summary>
		private static void LoadVAlignElement( XmlPartManagerBase partManager )
		{
			TableCellSettingsBase cellSettingsBase = partManager.ContextStack.Get<TableCellSettingsBase>();
			if ( cellSettingsBase == null )
				return;

			ST_VerticalJc val;
			WordNamespace.ReadVAlignElement( partManager, out val );

			// Update the model
			cellSettingsBase.VerticalAlignment = val.ToTableCellVerticalAlignment();
		}

		#endregion // vAlign - Table cells

		#region vanish

		/// <summary>
		/// The parsed boolean becomes the run's Hidden setting.
		/// </summary>
		private static void LoadVanishElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			#endregion Sanity Check

			// Parse
			bool val;
			WordNamespace.ReadVanishElement( partManager, out val );

			// Update the model
			characterSettings.Hidden = val;
		}

		#endregion // vanish

		#region vertAlign

		/// <summary>
		/// Converts the run vertical alignment value, such as superscript or subscript, and stores
		/// it on the character settings.
		/// </summary>
		private static void LoadVertAlignElement( XmlPartManagerBase partManager )
		{
			#region Sanity Check

			CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
			if ( characterSettings == null )
				return;

			#endregion Sanity Check

			// Parse
			ST_VerticalAlignRun val;
			WordNamespace.ReadVertAlignElement( partManager, out val );

			// Update the model
			characterSettings.VerticalAlignment = val.ToRunVerticalAlignment();
		}

		#endregion // vertAlign

		#endregion // Public Methods
	}

	#endregion // RichTextCommonPartHelpers Class
}
