/*
 * Writes WordprocessingML property elements through a part manager: paragraph properties (w:pPr),
 * shading (w:shd) and table borders (w:tblBorders). Each Write*Element call on
 * WordProcessingMLMain opens an element, and the caller closes it with
 * XmlWriteManager.WriteEndElement. Open and close calls must stay paired, or later elements land
 * inside the wrong parent. Settings are first converted to the schema's simple types through
 * DocXUtilities or the Get*Values helpers, then written in the fixed order the schema requires.
 * Nested parts such as borders, shading and indentation are delegated to the SaveBorder,
 * SaveShading and SaveIndentation helpers.
 */
#region Using directives

using Synetors.Documents.RichText.Docx.Serialization;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.Serialization;
using Synetors.Documents.OfficeOpenXml.Word.Serialization.Facades;

#endregion // Using directives

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal static partial class RichTextCommonPartHelpers
	{
		#region SaveParagraphSettings

		/// <summary>
		/// Extension method that emits one w:pPr block. listNumId adds list numbering, styleId adds
		/// a style reference, and paragraphMarkSettings adds character formatting for the paragraph
		/// mark. Each child element is written only when its source value is non-null or has a
		/// value.
		/// </summary>
		public static void SaveParagraphSettings(
			this XmlPartManagerBase partManager,
			ParagraphSettings paragraphSettings,
			int? listNumId,
			string styleId = null,
			CharacterSettings paragraphMarkSettings = null)
		{
			// With nothing to write, no w:pPr is opened at all. A non-null paragraphSettings whose
			// values are all unset still produces an empty <w:pPr/>.
			if (paragraphSettings == null && styleId == null && !listNumId.HasValue && paragraphMarkSettings == null)
				return;

			#region Write <w:pPr> Element

			// Opens w:pPr, which stays open until the final WriteEndElement below. Every child
			// write in between must close its own element first.
			WordProcessingMLMain.WritePPrElement( partManager );

			#region IMPLEMENTATION NOTE

			/* The paragraph properties must be in the following order (if any):
			 *		<w:pStyle>
			 *		<w:keepNext>
			 *		<w:keepLines>
			 *		<w:pageBreakBefore>
			 *		<w:framePr>
			 *		<w:widowControl>
			 *		<w:numPr>
			 *		<w:suppressLineNumbers>
			 *		<w:pBdr>
			 *		<w:shd>
			 *		<w:tabs>
			 *		<w:suppressAutoHyphens>
			 *		<w:wordWrap>
			 *		<w:overflowPunct>
			 *		<w:topLinePunct>
			 *		<w:bidi>
			 *		<w:adjustRightInd>
			 *		<w:snapToGrid>
			 *		<w:spacing>
			 *		<w:ind>
			 *		<w:contextualSpacing>
			 *		<w:mirrorIndents>
			 *		<w:suppressOverlap>
			 *		<w:jc>
			 *		<w:textAlignment>
			 *		...

			 */

			#endregion // IMPLEMENTATION NOTE

			if ( styleId != null )
			{
				// Write <w:pStyle>

				WordProcessingMLMain.WritePStyleElement(
					partManager,
					styleId );
				// Closes w:pStyle right away, because the style must come first in the sequence
				// given in the note above.
				partManager.XmlWriteManager.WriteEndElement( );
			}

			// The settings are written in two blocks, because w:numPr, which comes from listNumId
			// rather than from paragraphSettings, must sit between w:widowControl and
			// w:suppressLineNumbers.
			if ( paragraphSettings != null )
			{
				// Write <w:keepNext>

				if ( paragraphSettings.KeepWithNext.HasValue )
				{
					// Each nullable boolean setting becomes an element only when it has a value. A
					// null value writes nothing, whereas false writes the element with a false
					// value.
					WordProcessingMLMain.WriteKeepNextElement(
						partManager,
						paragraphSettings.KeepWithNext.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:keepLines>

				if ( paragraphSettings.KeepLinesOnOnePage.HasValue )
				{
					WordProcessingMLMain.WriteKeepLinesElement(
						partManager,
						paragraphSettings.KeepLinesOnOnePage.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:pageBreakBefore>

				if ( paragraphSettings.StartOnNextPage.HasValue )
				{
					WordProcessingMLMain.WritePageBreakBeforeElement(
						partManager,
						paragraphSettings.StartOnNextPage.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:framePr>

				if ( paragraphSettings.Frame != null )
				{
					TextFrameSettings frame = paragraphSettings.Frame;

					// Each frame property is converted to its schema type. The conversions return
					// nullable values, so unset frame properties are passed through as null.
					ST_DropCap? dropCap = DocXUtilities.ToST_DropCap( frame.DropCap );
					int? dropCapLines = frame.DropCapLines;
					ST_TwipsMeasure? width = DocXUtilities.ToST_TwipsMeasure( frame.Width );
					ST_TwipsMeasure? hSpace = DocXUtilities.ToST_TwipsMeasure( frame.VerticalPadding );
					ST_TwipsMeasure? vSpace = DocXUtilities.ToST_TwipsMeasure( frame.HorizontalPadding );
					ST_Wrap? wrap = DocXUtilities.ToST_Wrap( frame.Wrap );
					ST_HAnchor? hAnchor = DocXUtilities.ToST_HAnchor( frame.HorizontalAnchor );
					ST_VAnchor? vAnchor = DocXUtilities.ToST_VAnchor( frame.VerticalAnchor );
					ST_SignedTwipsMeasure? x = DocXUtilities.ToST_SignedTwipsMeasure( frame.X );
					ST_XAlign? xAlign = DocXUtilities.ToST_XAlign( frame.HorizontalAlignment );
					ST_SignedTwipsMeasure? y = DocXUtilities.ToST_SignedTwipsMeasure( frame.Y );
					ST_YAlign? yAlign = DocXUtilities.ToST_YAlign( frame.VerticalAlignment );
					bool? anchorLock = frame.AnchorLock;

					// The height extent and its rule come from the single nullable Height value.
					// Both stay null when Height is unset, so neither is written in that case.
					ST_TwipsMeasure? hRule = null;
					ST_HeightRule? height = null;
					if ( frame.Height != null )
					{
						hRule = DocXUtilities.ToST_TwipsMeasure( frame.Height.Value.Extent );
						height = DocXUtilities.ToST_HeightRule( frame.Height.Value.Rule );
					}

					// Arguments are positional and must follow the parameter order of
					// WriteFramePrElement. The drop-cap line count keeps null as null and
					// otherwise is cast to ST_DecimalNumber.
					WordProcessingMLMain.WriteFramePrElement(
						partManager,
						dropCap,
						dropCapLines == null ? (ST_DecimalNumber?)null : (ST_DecimalNumber)dropCapLines.GetValueOrDefault( ),
						width,
						hRule,
						hSpace,
						vSpace,
						wrap,
						hAnchor,
						vAnchor,
						x,
						xAlign,
						y,
						yAlign,
						height,
						anchorLock );

					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:widowControl>

				if ( paragraphSettings.WidowControl.HasValue )
				{
					WordProcessingMLMain.WriteWidowControlElement(
						partManager,
						paragraphSettings.WidowControl.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}
			}

			// Write <w:numPr>

			if ( listNumId.HasValue )
			{
				// Opens w:numPr. Its two children are w:ilvl, which is optional, and w:numId.
				WordProcessingMLMain.WriteNumPrElement( partManager );
				// The level is written only when paragraph settings exist and ListLevel is zero or
				// more. For example, ListLevel 2 with listNumId 5 gives numPr with ilvl 2 and
				// numId 5, while ListLevel -1 gives numId 5 only.
				if ( paragraphSettings != null && paragraphSettings.ListLevel >= 0 )
				{
					WordProcessingMLMain.WriteIlvlElement(
						partManager,
						(ST_DecimalNumber)paragraphSettings.ListLevel );
					partManager.XmlWriteManager.WriteEndElement( );
				}
				WordProcessingMLMain.WriteNumIdElement(
					partManager,
					(ST_DecimalNumber)listNumId.Value );
				// The first call closes w:numId and the second closes w:numPr.
				partManager.XmlWriteManager.WriteEndElement( );
				partManager.XmlWriteManager.WriteEndElement( );
			}

			// Second block of paragraphSettings, continuing the schema order after w:numPr.
			if ( paragraphSettings != null )
			{
				// Write <w:suppressLineNumbers>

				if ( paragraphSettings.SuppressLineNumbers.HasValue )
				{
					WordProcessingMLMain.WriteSuppressLineNumbersElement(
						partManager,
						paragraphSettings.SuppressLineNumbers.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:pBdr>

				SaveParagraphBorderSettings(
					partManager,
					paragraphSettings.Borders );

				// Write <w:shd>

				SaveShading(
					partManager,
					paragraphSettings.Shading );

				// Write <w:tabs>

				if ( paragraphSettings.HasTabStops )
				{
					// Opens the w:tabs wrapper. Each w:tab inside is closed in the loop, and the
					// wrapper is closed after the loop.
					WordProcessingMLMain.WriteTabsElement( partManager );

					foreach ( TabStop tabStop in paragraphSettings.TabStops )
					{
						// Alignment, leader and position of each stop are converted separately.
						// Position is a signed twips value, so a negative tab position can be
						// expressed.
						WordProcessingMLMain.WriteTabElement(
							partManager,
							DocXUtilities.ToST_TabJc( tabStop.Alignment ),
							DocXUtilities.ToST_TabTlc( tabStop.Leader ),
							DocXUtilities.ToST_SignedTwipsMeasure( tabStop.Position ) );
						partManager.XmlWriteManager.WriteEndElement( );
					}

					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:suppressAutoHyphens>

				if ( paragraphSettings.SuppressAutoHyphens.HasValue )
				{
					WordProcessingMLMain.WriteSuppressAutoHyphensElement(
						partManager,
						paragraphSettings.SuppressAutoHyphens.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:wordWrap>

				if ( paragraphSettings.WordWrap.HasValue )
				{
					WordProcessingMLMain.WriteWordWrapElement(
						partManager,
						paragraphSettings.WordWrap.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:overflowPunct>

				if ( paragraphSettings.OverflowPunctuation.HasValue )
				{
					WordProcessingMLMain.WriteOverflowPunctElement(
						partManager,
						paragraphSettings.OverflowPunctuation.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:topLinePunct>

				if ( paragraphSettings.TopLinePunctuation.HasValue )
				{
					WordProcessingMLMain.WriteTopLinePunctElement(
						partManager,
						paragraphSettings.TopLinePunctuation.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:bidi>

				if ( paragraphSettings.RightToLeft.HasValue )
				{
					WordProcessingMLMain.WriteBidiElement(
						partManager,
						paragraphSettings.RightToLeft.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:adjustRightInd>

				if ( paragraphSettings.AdjustRightIndent.HasValue )
				{
					WordProcessingMLMain.WriteAdjustRightIndElement(
						partManager,
						paragraphSettings.AdjustRightIndent.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:snapToGrid>

				if ( paragraphSettings.SnapToGrid.HasValue )
				{
					WordProcessingMLMain.WriteSnapToGridElement(
						partManager,
						paragraphSettings.SnapToGrid.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:spacing>

				if ( paragraphSettings.Spacing != null )
				{
					// Before-paragraph spacing and after-paragraph spacing are each split into
					// three candidate forms: points, lines or auto. Line spacing is split into a
					// measure and a rule. All of them are then written as attributes of a single
					// w:spacing element.
					ST_TwipsMeasure? paragraphSpacingAfterPoints;
					ST_DecimalNumber? paragraphSpacingAfterLines;
					bool? paragraphSpacingAfterAuto;

					GetParagraphVerticalSpacingValues(
						paragraphSettings.Spacing.AfterParagraph,
						out paragraphSpacingAfterPoints,
						out paragraphSpacingAfterLines,
						out paragraphSpacingAfterAuto );

					ST_TwipsMeasure? paragraphSpacingBeforePoints;
					ST_DecimalNumber? paragraphSpacingBeforeLines;
					bool? paragraphSpacingBeforeAuto;

					GetParagraphVerticalSpacingValues(
						paragraphSettings.Spacing.BeforeParagraph,
						out paragraphSpacingBeforePoints,
						out paragraphSpacingBeforeLines,
						out paragraphSpacingBeforeAuto );

					ST_SignedTwipsMeasure? lineSpacingPoints;
					ST_LineSpacingRule? lineSpacingRule;

					GetLineSpacingValues(
						paragraphSettings.Spacing.LineSpacing,
						out lineSpacingPoints,
						out lineSpacingRule );

					// The after values are computed first, but here they are passed in
					// before-then-after order to match the parameters of WriteSpacingElement.
					WordProcessingMLMain.WriteSpacingElement(
						partManager,
						paragraphSpacingBeforePoints,
						paragraphSpacingBeforeLines,
						paragraphSpacingBeforeAuto,
						paragraphSpacingAfterPoints,
						paragraphSpacingAfterLines,
						paragraphSpacingAfterAuto,
						lineSpacingPoints,
						lineSpacingRule );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:ind>

				SaveIndentation(
					partManager,
					paragraphSettings.Indentation );

				// Write <w:contextualSpacing>

				if ( paragraphSettings.ContextualSpacing.HasValue )
				{
					WordProcessingMLMain.WriteContextualSpacingElement(
						partManager,
						paragraphSettings.ContextualSpacing.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:mirrorIndents>

				if ( paragraphSettings.MirrorIndents.HasValue )
				{
					WordProcessingMLMain.WriteMirrorIndentsElement(
						partManager,
						paragraphSettings.MirrorIndents.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:suppressOverlap>

				if ( paragraphSettings.SuppressOverlap.HasValue )
				{
					WordProcessingMLMain.WriteSuppressOverlapElement(
						partManager,
						paragraphSettings.SuppressOverlap.Value );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:jc>

				if ( paragraphSettings.ParagraphAlignment.HasValue )
				{
					// Paragraph alignment and vertical text alignment are mapped to their schema
					// enumerations (ST_Jc and ST_TextAlignment) before they are written.
					WordProcessingMLMain.WriteJcElement(
						partManager,
						DocXUtilities.ToST_Jc( paragraphSettings.ParagraphAlignment.Value ) );
					partManager.XmlWriteManager.WriteEndElement( );
				}

				// Write <w:textAlignment>

				if ( paragraphSettings.TextAlignment.HasValue )
				{
					WordProcessingMLMain.WriteTextAlignmentElement(
						partManager,
						DocXUtilities.ToST_TextAlignment( paragraphSettings.TextAlignment.Value ) );
					partManager.XmlWriteManager.WriteEndElement( );
				}
			}

			// The paragraph-mark character settings are written last, after every paragraph
			// property and still inside w:pPr.
			if ( paragraphMarkSettings != null )
				SaveCharacterSettings( partManager, paragraphMarkSettings, null );

			// Must match the w:pPr opened at the start of the method. Any unbalanced child write
			// above would make this call close the wrong element.
			partManager.XmlWriteManager.WriteEndElement( ); // </w:pPr>  (pPr) [paragraph properties]

			#endregion // Write <w:pPr> Element
		}

		#endregion // SaveParagraphSettings

		#region SaveShading

		/// <summary>
		/// Writes w:shd for a nullable Shading value. When the value is null, nothing is written.
		/// Otherwise GetShadingValues splits the value into a pattern plus foreground and
		/// background colors, each given either as a hex color or as a theme color with tint and
		/// shade, and all of them become attributes of one element.
		/// </summary>
		public static void SaveShading(
			this XmlPartManagerBase partManager,
			Shading? shading)
		{
			if ( shading == null )
				return;

			ST_Shd pattern;
			ST_HexColor? foregroundColorVal;
			ST_ThemeColor? foregroundThemeColor;
			ST_UcharHexNumber? foregroundThemeTint;
			ST_UcharHexNumber? foregroundThemeShade;
			ST_HexColor? backgroundColorVal;
			ST_ThemeColor? backgroundThemeColor;
			ST_UcharHexNumber? backgroundThemeTint;
			ST_UcharHexNumber? backgroundThemeShade;

			GetShadingValues(
				partManager,
				shading.Value,
				out pattern,
				out foregroundColorVal,
				out foregroundThemeColor,
				out foregroundThemeTint,
				out foregroundThemeShade,
				out backgroundColorVal,
				out backgroundThemeColor,
				out backgroundThemeTint,
				out backgroundThemeShade );

			WordProcessingMLMain.WriteShdElement(
				partManager,
				pattern,
				foregroundColorVal,
				foregroundThemeColor,
				foregroundThemeTint,
				foregroundThemeShade,
				backgroundColorVal,
				backgroundThemeColor,
				backgroundThemeTint,
				backgroundThemeShade );
			// Closes w:shd, so callers such as SaveParagraphSettings can continue with sibling
			// elements.
			partManager.XmlWriteManager.WriteEndElement( );
		}

		#endregion // SaveShading

		#region SaveTableBorderSettings

		/// <summary>
		/// Writes w:tblBorders. When the settings are null, nothing is written. Otherwise the six
		/// sides are handed to SaveBorder in the order top, start, bottom, end, insideH, insideV.
		/// Each call passes a BorderInfo naming the side and the matching WordProcessingMLMain
		/// writer as a delegate, so SaveBorder stays independent of the element name.
		/// </summary>
		public static void SaveTableBorderSettings(
			this XmlPartManagerBase partManager,
			TableBorderSettings tableBorderSettings)
		{
			if ( tableBorderSettings == null )
				return;

			WordProcessingMLMain.WriteTblBordersElement( partManager );
			// Table-level borders pass false and TableCellBorderResolutionFlags.None in
			// BorderInfo. Only the side varies between the six calls.
			SaveBorder(
				partManager,
				tableBorderSettings.Top,
				new BorderInfo( BorderSide.Top, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteTopElement );
			SaveBorder(
				partManager,
				tableBorderSettings.Start,
				new BorderInfo( BorderSide.Start, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteStartElement );
			SaveBorder(
				partManager,
				tableBorderSettings.Bottom,
				new BorderInfo( BorderSide.Bottom, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteBottomElement );
			SaveBorder(
				partManager,
				tableBorderSettings.End,
				new BorderInfo( BorderSide.End, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteEndElement );
			SaveBorder(
				partManager,
				tableBorderSettings.InsideHorizontal,
				new BorderInfo( BorderSide.InsideHorizontal, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteInsideHElement );
			SaveBorder(
				partManager,
				tableBorderSettings.InsideVertical,
				new BorderInfo( BorderSide.InsideVertical, false, TableCellBorderResolutionFlags.None ),
				WordProcessingMLMain.WriteInsideVElement );
			// Closes w:tblBorders after all six side calls have returned.
			partManager.XmlWriteManager.WriteEndElement( );
		}

		#endregion // SaveTableBorderSettings
	}
}
