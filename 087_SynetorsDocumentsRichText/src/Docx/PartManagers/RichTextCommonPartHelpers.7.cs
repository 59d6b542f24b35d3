/*
 * Writes formatting settings from the rich-text model into WordprocessingML run, paragraph-border,
 * indentation and table-extent elements through an XmlPartManagerBase. Each helper opens an
 * element with a Write...Element call and writes a child only for a setting that is non-null. It
 * closes each element it opened with XmlWriteManager.WriteEndElement, so the writer's open-element
 * stack is balanced again on return. Nested settings such as fonts, borders, shading and colors go
 * through shared helpers, so run and paragraph output use the same element logic.
 * SaveParagraphSettings turns the model's list id into a numeric numbering id through the word
 * document manager, then hands off to an overload that takes that number.
 */
using System;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.RichText.Serialization;
using System.Diagnostics;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    internal static partial class RichTextCommonPartHelpers
    {
        /// <summary>
        /// Save character settings from the specified <see cref="CharacterSettings"/> instance to the currently open run properties.
        /// </summary>
        /// <param name="partManager">The part manager whose current element is a rPr element.</param>
        /// <param name="characterSettings">The character settings to save.</param>
        /// <param name="styleId">The style id to save in the style element. If <c>null</c> element is not written.</param>
        public static void SaveCharacterSettings( this XmlPartManagerBase partManager, CharacterSettings characterSettings, string styleId = null )
        {
            // Only when both are null does the method write nothing. A non-null characterSettings
            // whose properties are all null still produces an empty rPr element, and a styleId
            // alone produces an rPr holding just rStyle.
            if ( characterSettings == null && styleId == null )
                return;

            // Opens rPr. The matching close is the final WriteEndElement of this method, so every
            // child written in between must close itself before the next one starts.
            partManager.WriteRPrElement();
            if ( styleId != null )
            {
                // The style reference is written before any direct formatting, which makes rStyle
                // the first child of rPr.
                partManager.WriteRStyleElement( styleId );
                partManager.XmlWriteManager.WriteEndElement();
            }

            if ( characterSettings != null )
            {
                // Fonts come first among the direct settings. SaveFontSettings writes nothing when
                // FontSettings is null.
                partManager.SaveFontSettings( characterSettings.FontSettings );

                // Each nullable toggle below follows the same pattern. Nothing is written when it
                // is unset, and when it is set its Value is passed on, so an explicit false is
                // still written as an element rather than being dropped.
                if ( characterSettings.Bold != null )
                {
                    partManager.WriteBElement( characterSettings.Bold.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.ComplexScriptBold != null )
                {
                    partManager.WriteBCsElement( characterSettings.ComplexScriptBold.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Italics != null )
                {
                    partManager.WriteIElement( characterSettings.Italics.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.ComplexScriptItalics != null )
                {
                    partManager.WriteICsElement( characterSettings.ComplexScriptItalics.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.AllCaps != null )
                {
                    partManager.WriteCapsElement( characterSettings.AllCaps.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.SmallCaps != null )
                {
                    partManager.WriteSmallCapsElement( characterSettings.SmallCaps.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.StrikeThrough != null )
                {
                    partManager.WriteStrikeElement( characterSettings.StrikeThrough.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.DoubleStrikeThrough != null )
                {
                    partManager.WriteDstrikeElement( characterSettings.DoubleStrikeThrough.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Outline != null )
                {
                    partManager.WriteOutlineElement( characterSettings.Outline.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Shadow != null )
                {
                    partManager.WriteShadowElement( characterSettings.Shadow.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Emboss != null )
                {
                    partManager.WriteEmbossElement( characterSettings.Emboss.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Engrave != null )
                {
                    // Engrave is written as the imprint element.
                    partManager.WriteImprintElement( characterSettings.Engrave.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.SuppressProofing != null )
                {
                    partManager.WriteNoProofElement( characterSettings.SuppressProofing.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.SnapToGrid != null )
                {
                    partManager.WriteSnapToGridElement( characterSettings.SnapToGrid.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if ( characterSettings.Hidden != null )
                {
                    // Hidden is written as the vanish element.
                    partManager.WriteVanishElement( characterSettings.Hidden.Value );
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.WebHidden != null)
                {
                    partManager.WriteWebHiddenElement(characterSettings.WebHidden.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.Color != null)
                {
                    ST_HexColor? color;
                    ST_ThemeColor? themeColor;
                    ST_UcharHexNumber? tint;
                    ST_UcharHexNumber? shade;
                    // GetColorInfoValues splits the model color into the hex, theme color, tint
                    // and shade values that become the attributes of the color element.
                    GetColorInfoValues(partManager, characterSettings.Color, out color, out themeColor, out tint, out shade);

                    partManager.WriteColorElement(color, themeColor, tint, shade);
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.Spacing != null)
                {
                    // Spacing is converted to a signed twips measure, so a negative value
                    // (condensed text) stays representable.
                    partManager.WriteSpacingElement(characterSettings.Spacing.Value.ToST_SignedTwipsMeasure());
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.ExpandPercent != null)
                {
                    // The percentage is cast straight to ST_TextScale with no scaling, so an
                    // ExpandPercent of 150 is written as 150.
                    partManager.WriteWElement((ST_TextScale)(characterSettings.ExpandPercent.Value));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.FontKerning != null)
                {
                    // The kerning threshold is built from the measure's point value; any unit
                    // conversion happens inside the ST_HpsMeasure constructor.
                    partManager.WriteKernElement(new ST_HpsMeasure(characterSettings.FontKerning.Value.Points));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.VerticalOffset != null)
                {
                    partManager.WritePositionElement(new ST_SignedHpsMeasure(characterSettings.VerticalOffset.Value.Points));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.FontSize != null)
                {
                    // sz is expressed in half-points, so the point size is doubled and truncated
                    // to an integer. For example, 10.5 pt gives 21, and 10.75 pt gives 21.5, which
                    // truncates to 21.
                    partManager.WriteSzElement((ST_HpsMeasure)(new ST_UnsignedDecimalNumber((ulong)(characterSettings.FontSize.Value.Points * 2d))));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.ComplexScriptFontSize != null)
                {
                    // Complex-script size uses the same half-point conversion as sz. For example,
                    // 12 pt is written as 24.
                    partManager.WriteSzCsElement((ST_HpsMeasure)(new ST_UnsignedDecimalNumber((ulong)(characterSettings.ComplexScriptFontSize.Value.Points * 2d))));
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.HighlightColor != null)
                {
                    partManager.WriteHighlightElement(characterSettings.HighlightColor.Value.ToST_HighlightColor());
                    partManager.XmlWriteManager.WriteEndElement();
                }

                // A single u element carries both the underline type and its color, so it is
                // written when either one is set.
                if (characterSettings.UnderlineColor != null || characterSettings.UnderlineType != null)
                {
                    // The conversion is applied to the nullable UnderlineType itself, so it also
                    // runs when only an underline color is present.
                    ST_Underline? val = characterSettings.UnderlineType.ToST_Underline();

                    // The color parts start as null and stay null when only the underline type is
                    // set, leaving the u element without color values.
                    ST_HexColor? color = null;
                    ST_ThemeColor? themeColor = null;
                    ST_UcharHexNumber? tint = null;
                    ST_UcharHexNumber? shade = null;

                    if (characterSettings.UnderlineColor != null)
                        GetColorInfoValues(partManager, characterSettings.UnderlineColor, out color, out themeColor, out tint, out shade);

                    partManager.WriteUElement(val, color, themeColor, tint, shade);
                    partManager.XmlWriteManager.WriteEndElement();
                }

                // The character border reuses the shared SaveBorder helper. Here it passes the bdr
                // element writer as the callback, with a Top side and no table-cell resolution
                // flags.
                SaveBorder(partManager, characterSettings.Border, new BorderInfo(BorderSide.Top, false, TableCellBorderResolutionFlags.None), WordProcessingMLMain.WriteBdrElement);
                // Shading is handed to the shared SaveShading helper, which receives the value
                // whether or not it is set.
                SaveShading(partManager, characterSettings.Shading);

                if (characterSettings.VerticalAlignment != null)
                {
                    // The model's vertical alignment (for example superscript or subscript) is
                    // mapped to the run vertical-align enumeration.
                    partManager.WriteVertAlignElement(characterSettings.VerticalAlignment.Value.ToST_VerticalAlignRun());
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.RightToLeft != null)
                {
                    partManager.WriteRtlElement(characterSettings.RightToLeft.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.UseComplexScriptFormatting != null)
                {
                    partManager.WriteCsElement(characterSettings.UseComplexScriptFormatting.Value);
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.Emphasis != null)
                {
                    // Emphasis is mapped through ToST_Em to the emphasis-mark enumeration.
                    partManager.WriteEmElement(characterSettings.Emphasis.Value.ToST_Em());
                    partManager.XmlWriteManager.WriteEndElement();
                }

                if (characterSettings.LanguageSettings != null)
                {
                    // The lang element takes the default, East Asian and complex-script languages
                    // together from one LanguageSettings instance.
                    partManager.WriteLangElement(characterSettings.LanguageSettings.Language,
                        characterSettings.LanguageSettings.EastAsia,
                        characterSettings.LanguageSettings.ComplexScript);
                    partManager.XmlWriteManager.WriteEndElement();
                }
            }
            // Closes the rPr opened at the start. This runs in both the style-only and the
            // settings cases, so the writer is back at the parent element afterwards.
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Save <see cref="Extent"/> to the currently open table extent element.
        /// </summary>
        /// <param name="partManager">The part manager whose current element is a table extent element.</param>
        /// <param name="extent">The extent to save.</param>
        /// <param name="writeElementCallback">The callback used to write the table extent element. The table extent must have a measurement and a type attributes.</param>
        public static void SaveExtentAsTableExtent(this XmlPartManagerBase partManager, Extent extent, Action<XmlPartManagerBase, ST_MeasurementOrPercent, ST_TblWidth> writeElementCallback)
        {
            // The twips value is wrapped as a number-or-percent value, and the Dxa type below
            // makes the consumer read it as twentieths of a point. For example, an extent of 1440
            // twips is written as 1440 with type dxa.
            ST_MeasurementOrPercent measurement = new ST_DecimalNumberOrPercent( (ST_Percentage)(double)extent.Twips, true );
            ST_TblWidth type = ST_TblWidth.Dxa;

            // The callback only opens the extent element and sets its measurement and type;
            // closing it is left to the next line.
            writeElementCallback( partManager, measurement, type );
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Writes one rFonts element that combines the hint and the name and theme for each of the
        /// four script ranges; it writes nothing when no font settings exist.
        /// </summary>
        private static void SaveFontSettings(this XmlPartManagerBase partManager, FontSettings fontSettings)
        {
            if (fontSettings == null)
                return;

            // A missing script font is replaced by an empty RichTextFont, so reading Name and
            // ThemeType below never dereferences null. That slot then takes whatever the default
            // font reports.
            RichTextFont ascii = fontSettings.Ascii ?? new RichTextFont();
            RichTextFont highAnsi = fontSettings.HighAnsi ?? new RichTextFont();
            RichTextFont eastAsia = fontSettings.EastAsia ?? new RichTextFont();
            RichTextFont complex = fontSettings.ComplexScript ?? new RichTextFont();

            // The hint and the eight per-script values are gathered first, because
            // WriteRFontsElement takes them all in a single call.
            ST_Hint? hint = fontSettings.Hint.ToST_Hint();
            string asciiVal = ascii.Name;
            string highAnsiVal = highAnsi.Name;
            string eastAsiaVal = eastAsia.Name;
            string complexVal = complex.Name;
            ST_Theme? asciiTheme = ascii.ThemeType.ToST_Theme(CharacterType.HighAnsi);
            ST_Theme? highAnsiTheme = highAnsi.ThemeType.ToST_Theme(CharacterType.HighAnsi);
            ST_Theme? eastAsiaTheme = eastAsia.ThemeType.ToST_Theme(CharacterType.EastAsian);
            ST_Theme? complexTheme = complex.ThemeType.ToST_Theme(CharacterType.ComplexScript);

            // rFonts is opened with all attributes at once and closed right away, because it has
            // no children.
            partManager.WriteRFontsElement(hint, asciiVal, highAnsiVal, eastAsiaVal, complexVal, asciiTheme, highAnsiTheme, eastAsiaTheme, complexTheme);
            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Converts paragraph indentation into one ind element, mapping Start to left, End to
        /// right, and the first-line setting to either hanging or firstLine.
        /// </summary>
        private static void SaveIndentation(this XmlPartManagerBase partManager, ParagraphIndentationSettings indentation)
        {
            // A null indentation writes no ind element at all.
            if (indentation == null)
                return;

            Indentation? start = indentation.Start;
            Indentation? end = indentation.End;
            FirstLineIndentation? firstLine = indentation.FirstLine;

            // Each measure starts as null, and GetIndentationValues fills a twips value and a
            // character-count value from each nullable indentation.
            ST_SignedTwipsMeasure? left = null;
            ST_DecimalNumber? leftChars = null;

            ST_SignedTwipsMeasure? right = null;
            ST_DecimalNumber? rightChars = null;

            ST_TwipsMeasure? hanging = null;
            ST_DecimalNumber? hangingChars = null;
            ST_TwipsMeasure? firstLineVal = null;
            ST_DecimalNumber? firstLineChars = null;

            GetIndentationValues(start, out left, out leftChars);
            GetIndentationValues(end, out right, out rightChars);

            // The first-line setting fills either the hanging pair or the firstLine pair, never
            // both, because IsHanging selects which out parameters receive the value.
            if (firstLine != null)
            {
                FirstLineIndentation fli = firstLine.Value;

                if (fli.IsHanging)
                    GetIndentationValues(fli.Indentation, out hanging, out hangingChars);
                else
                    GetIndentationValues(fli.Indentation, out firstLineVal, out firstLineChars);
            }

            // All eight values go to the element in a single call; those still null after the
            // steps above are passed as null.
            partManager.WriteIndElement(left, leftChars, right, rightChars, hanging, hangingChars, firstLineVal, firstLineChars);
            partManager.XmlWriteManager.WriteEndElement();
        }
        
        /// <summary>
        /// Save paragraph border settings from the specified <see cref="ParagraphBorderSettings"/> instance to the currently open paragraph border properties.
        /// </summary>
        /// <param name="partManager">The part manager whose current element is a pBdr element.</param>
        /// <param name="paragraphBorderSettings">The paragraph border settings to save.</param>
        public static void SaveParagraphBorderSettings( this XmlPartManagerBase partManager, ParagraphBorderSettings paragraphBorderSettings )
        {
            // A null settings object writes no pBdr element, so the caller need not check for null
            // first.
            if ( paragraphBorderSettings == null )
                return;

            // Opens pBdr. Each side is written inside it, and the closing call at the end of this
            // method ends it.
            partManager.WritePBdrElement();

            // The sides are written in the order top, left, bottom, right, between. The logical
            // Start and End sides are written as the left and right elements, and between uses the
            // InsideHorizontal side.
            SaveBorder(partManager, paragraphBorderSettings.Top, new BorderInfo(BorderSide.Top, false, TableCellBorderResolutionFlags.None), WordProcessingMLMain.WriteTopElement);
            SaveBorder( partManager, paragraphBorderSettings.Left, new BorderInfo( BorderSide.Start, false, TableCellBorderResolutionFlags.None ), WordProcessingMLMain.WriteLeftElement );
            SaveBorder(partManager, paragraphBorderSettings.Bottom, new BorderInfo(BorderSide.Bottom, false, TableCellBorderResolutionFlags.None), WordProcessingMLMain.WriteBottomElement);
            SaveBorder( partManager, paragraphBorderSettings.Right, new BorderInfo( BorderSide.End, false, TableCellBorderResolutionFlags.None ), WordProcessingMLMain.WriteRightElement );
            SaveBorder( partManager, paragraphBorderSettings.Between, new BorderInfo( BorderSide.InsideHorizontal, false, TableCellBorderResolutionFlags.None ), WordProcessingMLMain.WriteBetweenElement );

            partManager.XmlWriteManager.WriteEndElement();
        }

        /// <summary>
        /// Save paragraph settings from the specified <see cref="ParagraphSettings"/> instance to the currently open paragraph properties.
        /// </summary>
        /// <param name="partManager">The part manager whose current element is a pPr element.</param>
        /// <param name="paragraphSettings">The paragraph settings to save.</param>
        /// <param name="styleId">The style id to save in the style element. If <c>null</c> element is not written.</param>
        /// <param name="paragraphMarkSettings">Links the style element to the specific style to use for the run properties used when the paragraph mark is marked as deleted.</param>
        /// <param name="saveListInfo">Determines if the list number and list level elements are written based on the <see cref="ParagraphSettings.ListId"/> and <see cref="ParagraphSettings.ListLevel"/> settings.</param>
        public static void SaveParagraphSettings( this XmlPartManagerBase partManager, ParagraphSettings paragraphSettings, string styleId = null, CharacterSettings paragraphMarkSettings = null, bool saveListInfo = true )
        {
            // When all three inputs are null, nothing is written, not even an empty pPr.
            if ( paragraphSettings == null && styleId == null && paragraphMarkSettings == null )
                return;

            // If this is a list paragraph then additional settings are stored in the number config part.
            int? listNumId = null;
            // The list number id is resolved only when list info is requested and the paragraph
            // has a ListId; otherwise it stays null.
            if ( saveListInfo )
            {
                // The assertion fires only in debug builds. In release builds the null check on
                // the next line makes this branch do nothing when paragraphSettings is null.
                Debug.Assert( paragraphSettings != null, "Specifying saveListInfo == true when paragraphSettings == null is a noop." );
                // The model's list id is mapped to the numeric numbering id through the word
                // document manager, since list formatting is stored in the numbering part.
                if ( paragraphSettings != null && paragraphSettings.ListId != null )
                    listNumId = partManager.GetWordDocumentManager().GetListNumId( paragraphSettings.ListId );
            }
            else
            {
                // If we're not saving the list info and the paragraph is using the standard ListParagraph style
                // then don't write the style element because we want the style id to remain null in the converted document.
                if ( styleId == "ListParagraph" )
                    styleId = null;
            }

            // Hands the resolved list id, which may be null, together with the possibly cleared
            // styleId, to the overload that writes the pPr content.
            SaveParagraphSettings( partManager, paragraphSettings, listNumId, styleId, paragraphMarkSettings );
        }
    }
}
