/*
 * These extension methods write paragraph properties, shading and table borders as
 * WordprocessingML elements through the part manager's XmlWriteManager. Each
 * WordProcessingMLMain.WriteXxxElement call opens an element, and a later
 * XmlWriteManager.WriteEndElement closes it, so every open needs a matching close. Container
 * elements such as pPr, numPr, tabs and tblBorders stay open while their children are written, and
 * are closed afterwards. SaveParagraphSettings calls SaveShading, plus border, indentation and
 * character helpers from the same partial class. It writes children in a fixed sequence, so a new
 * property has to go at its place in that sequence rather than at the end.
 */
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.Word;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
	internal static partial class RichTextCommonPartHelpers
	{
		#region Save Paragraph Settings

		/// <summary>
		/// Writes one pPr element from the paragraph settings, an optional style id, an optional
		/// list numbering id and optional paragraph mark character settings; any of these may be
		/// null independently.
		/// </summary>
		public static void SaveParagraphSettings(this XmlPartManagerBase partManager, ParagraphSettings paragraphSettings, int? listNumId, string styleId = null, CharacterSettings paragraphMarkSettings = null)
		{
			// With all four inputs absent, nothing is written at all, so no empty pPr appears in
			// the output.
			if (paragraphSettings == null && styleId == null && !listNumId.HasValue && paragraphMarkSettings == null)
				return;

			// Opens pPr; it stays open through every child below and is closed only by the last
			// line of the method.
			NamespaceDefinitions.WordProcessingMLMain.WritePPrElement(partManager);

			if (styleId != null)
			{
				// The style reference is the first child, written ahead of every setting from
				// paragraphSettings.
				NamespaceDefinitions.WordProcessingMLMain.WritePStyleElement(partManager, styleId);
				partManager.XmlWriteManager.WriteEndElement();
			}

			if (paragraphSettings != null)
			{
				// Each nullable flag is written only when set, so an unset value leaves the
				// property out rather than writing false.
				if (paragraphSettings.KeepWithNext.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteKeepNextElement(partManager, paragraphSettings.KeepWithNext.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.KeepLinesOnOnePage.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteKeepLinesElement(partManager, paragraphSettings.KeepLinesOnOnePage.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.StartOnNextPage.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WritePageBreakBeforeElement(partManager, paragraphSettings.StartOnNextPage.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.Frame != null)
				{
					// Every frame property goes through a DocXUtilities converter into its
					// nullable schema type, and all of them are passed to one framePr call as a
					// group.
					TextFrameSettings frame = paragraphSettings.Frame;

					ST_DropCap? dropCap = DocXUtilities.ToST_DropCap(frame.DropCap);
					int? lines = frame.DropCapLines;
					ST_TwipsMeasure? width = DocXUtilities.ToST_TwipsMeasure(frame.Width);
					ST_TwipsMeasure? vSpace = DocXUtilities.ToST_TwipsMeasure(frame.VerticalPadding);
					ST_TwipsMeasure? hSpace = DocXUtilities.ToST_TwipsMeasure(frame.HorizontalPadding);
					ST_Wrap? wrap = DocXUtilities.ToST_Wrap(frame.Wrap);
					ST_HAnchor? hAnchor = DocXUtilities.ToST_HAnchor(frame.HorizontalAnchor);
					ST_VAnchor? vAnchor = DocXUtilities.ToST_VAnchor(frame.VerticalAnchor);
					ST_SignedTwipsMeasure? x = DocXUtilities.ToST_SignedTwipsMeasure(frame.X);
					ST_XAlign? xAlign = DocXUtilities.ToST_XAlign(frame.HorizontalAlignment);
					ST_SignedTwipsMeasure? y = DocXUtilities.ToST_SignedTwipsMeasure(frame.Y);
					ST_YAlign? yAlign = DocXUtilities.ToST_YAlign(frame.VerticalAlignment);
					bool? anchorLock = frame.AnchorLock;
					// Height and its rule come from the same nullable Height value, so they are
					// set together or both stay null.
					ST_TwipsMeasure? height = null;
					ST_HeightRule? heightRule = null;
					if (frame.Height.HasValue)
					{
						height = DocXUtilities.ToST_TwipsMeasure(frame.Height.Value.Extent);
						heightRule = DocXUtilities.ToST_HeightRule(frame.Height.Value.Rule);
					}

					// The drop cap line count is cast to ST_DecimalNumber?, so a null DropCapLines
					// is passed on as null.
					NamespaceDefinitions.WordProcessingMLMain.WriteFramePrElement(partManager, dropCap, (ST_DecimalNumber?)lines, width, height,
						vSpace, hSpace, wrap, hAnchor, vAnchor, x, xAlign, y, yAlign, heightRule, anchorLock);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.WidowControl.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteWidowControlElement(partManager, paragraphSettings.WidowControl.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// numPr is written only when a numbering id is given; ListLevel alone produces no list
			// output.
			if (listNumId.HasValue)
			{
				NamespaceDefinitions.WordProcessingMLMain.WriteNumPrElement(partManager);
				// ilvl is optional inside numPr: with ListLevel -1, or with no paragraphSettings,
				// numPr holds only numId.
				if (paragraphSettings != null && paragraphSettings.ListLevel >= 0)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteIlvlElement(partManager, (ST_DecimalNumber)paragraphSettings.ListLevel);
					partManager.XmlWriteManager.WriteEndElement();
				}
				NamespaceDefinitions.WordProcessingMLMain.WriteNumIdElement(partManager, (ST_DecimalNumber)listNumId.Value);
				partManager.XmlWriteManager.WriteEndElement();
				// The first close ends numId; this second close ends the numPr container.
				partManager.XmlWriteManager.WriteEndElement();
			}

			// paragraphSettings is read in a second block because numPr sits between widowControl
			// and suppressLineNumbers in the element sequence.
			if (paragraphSettings != null)
			{
				if (paragraphSettings.SuppressLineNumbers.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteSuppressLineNumbersElement(partManager, paragraphSettings.SuppressLineNumbers.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				SaveParagraphBorderSettings(partManager, paragraphSettings.Borders);
				// SaveShading returns without writing anything when the paragraph has no shading.
				SaveShading(partManager, paragraphSettings.Shading);

				// HasTabStops gates the tabs container, and each tab element is closed inside the
				// loop.
				if (paragraphSettings.HasTabStops)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteTabsElement(partManager);
					foreach (TabStop tabStop in paragraphSettings.TabStops)
					{
						NamespaceDefinitions.WordProcessingMLMain.WriteTabElement(partManager,
							DocXUtilities.ToST_TabJc(tabStop.Alignment),
							DocXUtilities.ToST_TabTlc(tabStop.Leader),
							DocXUtilities.ToST_SignedTwipsMeasure(tabStop.Position));
						partManager.XmlWriteManager.WriteEndElement();
					}
					// Closes the tabs container after all of its tab children.
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.SuppressAutoHyphens.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteSuppressAutoHyphensElement(partManager, paragraphSettings.SuppressAutoHyphens.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.WordWrap.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteWordWrapElement(partManager, paragraphSettings.WordWrap.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.OverflowPunctuation.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteOverflowPunctElement(partManager, paragraphSettings.OverflowPunctuation.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.TopLinePunctuation.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteTopLinePunctElement(partManager, paragraphSettings.TopLinePunctuation.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.RightToLeft.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteBidiElement(partManager, paragraphSettings.RightToLeft.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.AdjustRightIndent.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteAdjustRightIndElement(partManager, paragraphSettings.AdjustRightIndent.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.SnapToGrid.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteSnapToGridElement(partManager, paragraphSettings.SnapToGrid.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				// Before, after and line spacing all go into a single spacing element, so the
				// whole Spacing object is split into its separate values first.
				if (paragraphSettings.Spacing != null)
				{
					ST_TwipsMeasure? after;
					ST_DecimalNumber? afterLines;
					bool? afterAutospacing;
					// GetParagraphVerticalSpacingValues turns one vertical spacing value into
					// three outputs: a twips amount, a line count and an autospacing flag.
					GetParagraphVerticalSpacingValues(paragraphSettings.Spacing.AfterParagraph, out after, out afterLines, out afterAutospacing);

					ST_TwipsMeasure? before;
					ST_DecimalNumber? beforeLines;
					bool? beforeAutospacing;
					GetParagraphVerticalSpacingValues(paragraphSettings.Spacing.BeforeParagraph, out before, out beforeLines, out beforeAutospacing);

					ST_SignedTwipsMeasure? line;
					ST_LineSpacingRule? lineRule;
					// Line spacing becomes a signed twips value together with the rule that says
					// how to read it.
					GetLineSpacingValues(paragraphSettings.Spacing.LineSpacing, out line, out lineRule);

					NamespaceDefinitions.WordProcessingMLMain.WriteSpacingElement(partManager,
						before, beforeLines, beforeAutospacing,
						after, afterLines, afterAutospacing, 
						line, lineRule);
					partManager.XmlWriteManager.WriteEndElement();
				}

				// Indentation is written after spacing and before contextualSpacing, in keeping
				// with the fixed child order.
				SaveIndentation(partManager, paragraphSettings.Indentation);

				if (paragraphSettings.ContextualSpacing.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteContextualSpacingElement(partManager, paragraphSettings.ContextualSpacing.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.MirrorIndents.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteMirrorIndentsElement(partManager, paragraphSettings.MirrorIndents.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.SuppressOverlap.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteSuppressOverlapElement(partManager, paragraphSettings.SuppressOverlap.Value);
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.ParagraphAlignment.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteJcElement(partManager, DocXUtilities.ToST_Jc(paragraphSettings.ParagraphAlignment.Value));
					partManager.XmlWriteManager.WriteEndElement();
				}

				if (paragraphSettings.TextAlignment.HasValue)
				{
					NamespaceDefinitions.WordProcessingMLMain.WriteTextAlignmentElement(partManager, DocXUtilities.ToST_TextAlignment(paragraphSettings.TextAlignment.Value));
					partManager.XmlWriteManager.WriteEndElement();
				}
			}

			// Paragraph mark formatting is written as the last child of pPr, passing null for the
			// second argument of SaveCharacterSettings.
			if (paragraphMarkSettings != null)
				SaveCharacterSettings(partManager, paragraphMarkSettings, null);

			partManager.XmlWriteManager.WriteEndElement(); // pPr
		}

		/// <summary>
		/// Writes one shd element, or nothing when no shading is given.
		/// </summary>
		public static void SaveShading(this XmlPartManagerBase partManager, Shading? shading)
		{
			if (!shading.HasValue)
				return;

			ST_Shd shdColor;
			ST_HexColor? fill;
			ST_ThemeColor? fillTheme;
			ST_UcharHexNumber? fillThemeTint, fillThemeShade;
			ST_HexColor? color;
			ST_ThemeColor? colorTheme;
			ST_UcharHexNumber? colorThemeTint, colorThemeShade;
			// GetShadingValues gets the part manager as well as the shading, and splits it into
			// the pattern plus fill and foreground colors, each as a hex color and/or a theme
			// color with tint and shade.
			GetShadingValues(partManager, shading.Value,
				out shdColor,
				out fill, out fillTheme, out fillThemeTint, out fillThemeShade,
				out color, out colorTheme, out colorThemeTint, out colorThemeShade);

			NamespaceDefinitions.WordProcessingMLMain.WriteShdElement(partManager, shdColor,
				fill, fillTheme, fillThemeTint, fillThemeShade,
				color, colorTheme, colorThemeTint, colorThemeShade);
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion // Save Paragraph Settings

		#region Save Table Border Settings

		/// <summary>
		/// Writes a tblBorders element holding up to six border children; a null settings object
		/// writes nothing.
		/// </summary>
		public static void SaveTableBorderSettings(this XmlPartManagerBase partManager, TableBorderSettings tableBorderSettings)
		{
			if (tableBorderSettings == null)
				return;

			NamespaceDefinitions.WordProcessingMLMain.WriteTblBordersElement(partManager);
			// Each side is passed with a BorderInfo that names it and with the delegate that
			// writes its element, leaving SaveBorder to decide from the side's value whether it is
			// written.
			SaveBorder(partManager, tableBorderSettings.Top,
				new BorderInfo(BorderSide.Top),
				NamespaceDefinitions.WordProcessingMLMain.WriteTopElement);
			SaveBorder(partManager, tableBorderSettings.Start,
				new BorderInfo(BorderSide.Start),
				NamespaceDefinitions.WordProcessingMLMain.WriteStartElement);
			SaveBorder(partManager, tableBorderSettings.Bottom,
				new BorderInfo(BorderSide.Bottom),
				NamespaceDefinitions.WordProcessingMLMain.WriteBottomElement);
			SaveBorder(partManager, tableBorderSettings.End,
				new BorderInfo(BorderSide.End),
				NamespaceDefinitions.WordProcessingMLMain.WriteEndElement);
			SaveBorder(partManager, tableBorderSettings.InsideHorizontal,
				new BorderInfo(BorderSide.InsideHorizontal),
				NamespaceDefinitions.WordProcessingMLMain.WriteInsideHElement);
			SaveBorder(partManager, tableBorderSettings.InsideVertical,
				new BorderInfo(BorderSide.InsideVertical),
				NamespaceDefinitions.WordProcessingMLMain.WriteInsideVElement);
			// Closes tblBorders after all six sides have been handled.
			partManager.XmlWriteManager.WriteEndElement();
		}

		#endregion // Save Table Border Settings
	}
}
