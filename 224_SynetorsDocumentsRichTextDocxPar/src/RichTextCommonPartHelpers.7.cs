/*
 * Writes rich-text formatting objects as WordprocessingML property elements through the part
 * manager's XML writer: run properties (fonts, toggles, colours, sizes, underline, border,
 * shading, language), paragraph indentation, paragraph borders and table widths. Each
 * Write...Element call shown here is followed by XmlWriteManager.WriteEndElement, so every element
 * is opened and then closed by its caller, and nested children are written between a parent's open
 * and close. Unset (null) settings are skipped, so only properties that carry a value reach the
 * output. Colours, borders, shading and indentation units are turned into attribute values by
 * sibling helpers such as GetColorInfoValues, SaveBorder, SaveShading and GetIndentationValues.
 * SaveParagraphSettings resolves a list id to a numbering id through the word document manager and
 * then hands everything to an overload that takes the resolved id.
 */
using System;
using System.Text;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Diagnostics;
using Synetors.Documents.OfficeOpenXml.Styles.PartManagers;
using Synetors.Documents.OfficeOpenXml.Utilities;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Word.PartManagers;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal static partial class RichTextCommonPartHelpers
    {
        /// <summary>
        /// Writes one rFonts element for the four font slots of a run; a null settings object
        /// writes nothing. Any slot that is not set is replaced by a default RichTextFont, so its
        /// name and theme type come from that default rather than being dropped. Each theme type is
        /// converted with the character type passed beside it.
        /// </summary>
        private static void SaveFontSettings(this XmlPartManagerBase partManager, FontSettings fontSettings)
        {
            if (fontSettings == null)
                return;

            RichTextFont ascii = fontSettings.Ascii ?? default;
            RichTextFont highAnsi = fontSettings.HighAnsi ?? default;
            RichTextFont eastAsia = fontSettings.EastAsia ?? default;
            RichTextFont complexScript = fontSettings.ComplexScript ?? default;

            // All ten values are computed before the element is written because WriteRFontsElement
            // takes them all at once as the element's attributes.
            var st_hint = fontSettings.Hint.ToST_Hint();
            var ascii_name = ascii.Name;
            var highAnsi_name = highAnsi.Name;
            var eastAsia_name = eastAsia.Name;
            var complexScript_name = complexScript.Name;
            var ascii_themeType = ascii.ThemeType.ToST_Theme(CharacterType.HighAnsi);
            var highAnsi_themeType = highAnsi.ThemeType.ToST_Theme(CharacterType.HighAnsi);
            var eastAsia_themeType = eastAsia.ThemeType.ToST_Theme(CharacterType.EastAsian);
            var complexScript_themeType = complexScript.ThemeType.ToST_Theme(CharacterType.ComplexScript);
            NamespaceDefinitions.WordProcessingMLMain.WriteRFontsElement(partManager, st_hint, ascii_name, highAnsi_name, eastAsia_name, complexScript_name, ascii_themeType, highAnsi_themeType, eastAsia_themeType, complexScript_themeType);
            // Closes the rFonts element opened by WriteRFontsElement; nothing else may be written
            // in between.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes an rPr element. It returns with no output only when both the settings and the
        /// style id are null. A style id alone still gives an rPr holding just rStyle.
        /// </summary>
        public static void SaveCharacterSettings(this XmlPartManagerBase partManager, CharacterSettings characterSettings, string styleId = null)
        {
            if (characterSettings == null && styleId == null)
            {
                return;
            }
            // Opens rPr; every child below is written inside it, and the final WriteEndElement at
            // the end of the method closes it.
            NamespaceDefinitions.WordProcessingMLMain.WriteRPrElement(partManager);
            // rStyle is written first. The order of the checks below sets the order of the child
            // elements, which the WordprocessingML schema defines as a fixed sequence, so a new
            // property must be placed at its schema position rather than appended.
            if (styleId != null)
            {
                NamespaceDefinitions.WordProcessingMLMain.WriteRStyleElement(partManager, styleId);
                partManager.XmlWriteManager.WriteEndElement();
            }
            if (characterSettings != null)
            {
                // Fonts come before the on/off properties. SaveFontSettings writes nothing when
                // FontSettings is null.
                SaveFontSettings(partManager, characterSettings.FontSettings);
                // Each nullable toggle is written only when it has a value, and the stored true or
                // false is passed on, so an explicit false is still written and can switch off an
                // inherited setting.
                if (characterSettings.Bold != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteBElement(partManager, characterSettings.Bold.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.ComplexScriptBold != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteBCsElement(partManager, characterSettings.ComplexScriptBold.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Italics != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteIElement(partManager, characterSettings.Italics.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.ComplexScriptItalics != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteICsElement(partManager, characterSettings.ComplexScriptItalics.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.AllCaps != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteCapsElement(partManager, characterSettings.AllCaps.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.SmallCaps != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteSmallCapsElement(partManager, characterSettings.SmallCaps.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.StrikeThrough != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteStrikeElement(partManager, characterSettings.StrikeThrough.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.DoubleStrikeThrough != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteDstrikeElement(partManager, characterSettings.DoubleStrikeThrough.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Outline != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteOutlineElement(partManager, characterSettings.Outline.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Shadow != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteShadowElement(partManager, characterSettings.Shadow.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Emboss != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteEmbossElement(partManager, characterSettings.Emboss.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Engrave != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteImprintElement(partManager, characterSettings.Engrave.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.SuppressProofing != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteNoProofElement(partManager, characterSettings.SuppressProofing.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.SnapToGrid != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteSnapToGridElement(partManager, characterSettings.SnapToGrid.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Hidden != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteVanishElement(partManager, characterSettings.Hidden.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.WebHidden != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteWebHiddenElement(partManager, characterSettings.WebHidden.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                // GetColorInfoValues splits the colour into its hex, theme colour, tint and shade
                // parts, which become the attributes of the color element.
                if (characterSettings.Color != null)
                {
                    ST_HexColor? color_hexColor;
                    ST_ThemeColor? color_themeColor;
                    ST_UcharHexNumber? color_themeTint;
                    ST_UcharHexNumber? color_themeShade;
                    GetColorInfoValues(partManager, characterSettings.Color, out color_hexColor, out color_themeColor, out color_themeTint, out color_themeShade);
                    NamespaceDefinitions.WordProcessingMLMain.WriteColorElement(partManager, color_hexColor, color_themeColor, color_themeTint, color_themeShade);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Spacing != null)
                {
                    // Spacing is converted to a signed twips measure, so negative values, which
                    // condense the text, stay valid.
                    NamespaceDefinitions.WordProcessingMLMain.WriteSpacingElement(partManager, characterSettings.Spacing.Value.ToST_SignedTwipsMeasure());
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.ExpandPercent != null)
                {
                    // The percentage is cast straight to ST_TextScale, with no scaling step, and
                    // becomes the value of the w element.
                    NamespaceDefinitions.WordProcessingMLMain.WriteWElement(partManager, (ST_TextScale)characterSettings.ExpandPercent.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.FontKerning != null)
                {
                    // Kerning and vertical offset pass their point values into the measure
                    // constructors; position uses the signed type so that a negative offset, which
                    // lowers the text, can be stored.
                    NamespaceDefinitions.WordProcessingMLMain.WriteKernElement(partManager, new ST_HpsMeasure(characterSettings.FontKerning.Value.Points));
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.VerticalOffset != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WritePositionElement(partManager, new ST_SignedHpsMeasure(characterSettings.VerticalOffset.Value.Points));
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.FontSize != null)
                {
                    // Font size is stored in half-points: points are doubled and cast to ulong,
                    // which drops any fraction. For example, 10.5 pt gives 21, but 10.25 pt gives
                    // 20.5 and is written as 20.
                    NamespaceDefinitions.WordProcessingMLMain.WriteSzElement(partManager, (ST_HpsMeasure)new ST_UnsignedDecimalNumber((ulong)(characterSettings.FontSize.Value.Points * 2)));
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.ComplexScriptFontSize != null)
                {
                    // Same half-point conversion as sz, applied to the complex-script size.
                    NamespaceDefinitions.WordProcessingMLMain.WriteSzCsElement(partManager, (ST_HpsMeasure)new ST_UnsignedDecimalNumber((ulong)(characterSettings.ComplexScriptFontSize.Value.Points * 2)));
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.HighlightColor != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteHighlightElement(partManager, characterSettings.HighlightColor.Value.ToST_HighlightColor());
                    partManager.XmlWriteManager.WriteEndElement();
                }
                // The u element is written when either an underline type or an underline colour is
                // present, so a colour can be saved without a type.
                if (characterSettings.UnderlineColor != null || characterSettings.UnderlineType.HasValue)
                {
                    // The type is converted even when UnderlineType is null; that null case is
                    // what is written when only a colour is set.
                    ST_Underline? u_type = characterSettings.UnderlineType.ToST_Underline();
                    // The colour parts start as null and stay null when there is no underline
                    // colour, so only the type reaches WriteUElement.
                    ST_HexColor? u_color_hexColor = null;
                    ST_ThemeColor? u_color_themeColor = null;
                    ST_UcharHexNumber? u_color_themeTint = null;
                    ST_UcharHexNumber? u_color_themeShade = null;
                    if (characterSettings.UnderlineColor != null)
                    {
                        GetColorInfoValues(partManager, characterSettings.UnderlineColor, out u_color_hexColor, out u_color_themeColor, out u_color_themeTint, out u_color_themeShade);
                    }
                    NamespaceDefinitions.WordProcessingMLMain.WriteUElement(partManager, u_type, u_color_hexColor, u_color_themeColor, u_color_themeTint, u_color_themeShade);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                // The run border is passed as is to SaveBorder, with top-side border info and the
                // bdr writer as the element callback. Whether a null border writes anything is
                // decided inside SaveBorder.
                SaveBorder(partManager, characterSettings.Border, new BorderInfo(BorderSide.Top, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteBdrElement);
                // Shading goes right after the border, in keeping with the fixed child order of
                // rPr.
                SaveShading(partManager, characterSettings.Shading);
                if (characterSettings.VerticalAlignment != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteVertAlignElement(partManager, characterSettings.VerticalAlignment.Value.ToST_VerticalAlignRun());
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.RightToLeft != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteRtlElement(partManager, characterSettings.RightToLeft.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.UseComplexScriptFormatting != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteCsElement(partManager, characterSettings.UseComplexScriptFormatting.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.Emphasis != null)
                {
                    NamespaceDefinitions.WordProcessingMLMain.WriteEmElement(partManager, characterSettings.Emphasis.Value.ToST_Em());
                    partManager.XmlWriteManager.WriteEndElement();
                }
                if (characterSettings.LanguageSettings != null)
                {
                    // The lang element carries the three language tags (default, East Asian and
                    // complex script) as one element.
                    NamespaceDefinitions.WordProcessingMLMain.WriteLangElement(partManager, characterSettings.LanguageSettings.Language, characterSettings.LanguageSettings.EastAsia, characterSettings.LanguageSettings.ComplexScript);
                    partManager.XmlWriteManager.WriteEndElement();
                }
            }
            // Closes rPr. This runs whenever the early return was not taken, including when only a
            // style id was written.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a table width element with its type fixed to dxa, so the value is read as twips.
        /// The callback must open exactly one element, because this method closes it right after
        /// the callback returns.
        /// </summary>
        public static void SaveExtentAsTableExtent(this XmlPartManagerBase partManager, Extent extent, Action<XmlPartManagerBase, ST_MeasurementOrPercent, ST_TblWidth> writeElementCallback)
        {
            // The twips value is passed through the percentage and decimal-or-percent wrapper
            // types, with true as the second argument, and then used as the measurement of the
            // width.
            ST_MeasurementOrPercent width = (ST_MeasurementOrPercent)new ST_DecimalNumberOrPercent((ST_Percentage)extent.Twips, true);
            ST_TblWidth widthType = ST_TblWidth.dxa;
            writeElementCallback(partManager, width, widthType);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes an ind element from start, end and first-line indentation; null settings write
        /// nothing. Start maps to the left attributes and End to the right ones.
        /// GetIndentationValues gives each side either a twips value or a character-count value.
        /// </summary>
        private static void SaveIndentation(this XmlPartManagerBase partManager, ParagraphIndentationSettings indentation)
        {
            if (indentation == null)
                return;

            var indentationStart = indentation.Start;
            var indentationEnd = indentation.End;
            var indentationFirstLine = indentation.FirstLine;
            ST_SignedTwipsMeasure? start_left, end_right;
            ST_DecimalNumber? start_leftChars, end_rightChars;
            GetIndentationValues(indentationStart, out start_left, out start_leftChars);
            GetIndentationValues(indentationEnd, out end_right, out end_rightChars);
            // Hanging and first-line pairs both start as null, so when FirstLine has no value
            // neither pair is written.
            ST_TwipsMeasure? firstLine_firstLine2 = null;
            ST_DecimalNumber? firstLine_firstLineChars2 = null;
            ST_TwipsMeasure? hanging_hanging2 = null;
            ST_DecimalNumber? hanging_hangingChars2 = null;
            // A first-line indent fills exactly one pair: the hanging pair when IsHanging is true,
            // otherwise the firstLine pair. This matches the way the ind element treats hanging
            // and firstLine as alternatives.
            if (indentationFirstLine.HasValue)
            {
                FirstLineIndentation old_firstLine = indentationFirstLine.Value;
                if (old_firstLine.IsHanging)
                {
                    GetIndentationValues(old_firstLine.Indentation, out hanging_hanging2, out hanging_hangingChars2);
                }
                else
                {
                    GetIndentationValues(old_firstLine.Indentation, out firstLine_firstLine2, out firstLine_firstLineChars2);
                }
            }
            // All eight values go to WriteIndElement at once; null entries are the ones with no
            // value.
            NamespaceDefinitions.WordProcessingMLMain.WriteIndElement(partManager, start_left, start_leftChars, end_right, end_rightChars, hanging_hanging2, hanging_hangingChars2, firstLine_firstLine2, firstLine_firstLineChars2);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes a pBdr element with its five edges; null settings write nothing. The edges are
        /// written in the schema order top, left, bottom, right, between.
        /// </summary>
        public static void SaveParagraphBorderSettings(this XmlPartManagerBase partManager, ParagraphBorderSettings paragraphBorderSettings)
        {
            if (paragraphBorderSettings == null)
                return;

            NamespaceDefinitions.WordProcessingMLMain.WritePBdrElement(partManager);

            // Logical sides map to physical element names: Start is written as left and End as
            // right, and Between uses the InsideHorizontal side. Each call hands its border to
            // SaveBorder with the writer for that edge.
            SaveBorder(partManager, paragraphBorderSettings.Top, new RichTextCommonPartHelpers.BorderInfo(BorderSide.Top, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteTopElement);
            SaveBorder(partManager, paragraphBorderSettings.Left, new RichTextCommonPartHelpers.BorderInfo(BorderSide.Start, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteLeftElement);
            SaveBorder(partManager, paragraphBorderSettings.Bottom, new RichTextCommonPartHelpers.BorderInfo(BorderSide.Bottom, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteBottomElement);
            SaveBorder(partManager, paragraphBorderSettings.Right, new RichTextCommonPartHelpers.BorderInfo(BorderSide.End, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteRightElement);
            SaveBorder(partManager, paragraphBorderSettings.Between, new RichTextCommonPartHelpers.BorderInfo(BorderSide.InsideHorizontal, false, 0), NamespaceDefinitions.WordProcessingMLMain.WriteBetweenElement);

            // Closes pBdr after all five edges, whether or not SaveBorder wrote anything for them.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Entry point for paragraph properties. It returns with no output only when settings,
        /// style id and paragraph-mark settings are all null. Otherwise it works out the numbering
        /// id and forwards everything to the overload that takes numId.
        /// </summary>
        public static void SaveParagraphSettings(this XmlPartManagerBase partManager, ParagraphSettings paragraphSettings, string styleId = null, CharacterSettings paragraphMarkSettings = null, bool saveListInfo = true)
        {
            if (paragraphSettings == null && styleId == null && paragraphMarkSettings == null)
            {
                return;
            }

            // numId stays null unless list info is being saved and the paragraph has a ListId, so
            // the overload gets no numbering in every other case.
            int? numId = null;

            if (saveListInfo)
            {
                if (paragraphSettings != null && paragraphSettings.ListId != null)
                {
                    // The list id is resolved to a numbering id through the word document manager
                    // that is reached from this part manager.
                    numId = GetWordDocumentManager(partManager).GetListNumId(paragraphSettings.ListId);
                }
            }
            else if (styleId == "ListParagraph")
            {
                // When list info is suppressed, a "ListParagraph" style id is cleared, so that
                // style is not written without its numbering. Any other style id is kept.
                styleId = null;
            }

            // The overload receives the resolved numId and the possibly cleared style id, and does
            // the actual writing.
            SaveParagraphSettings(partManager, paragraphSettings, numId, styleId, paragraphMarkSettings);
        }
    }
}
