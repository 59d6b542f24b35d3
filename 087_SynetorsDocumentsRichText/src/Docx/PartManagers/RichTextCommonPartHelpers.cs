/*
 * Converts rich-text model values (indentation, borders, colors, fonts, line spacing, paragraph
 * spacing, shading and table widths) to and from the nullable attribute values of WordprocessingML
 * simple types. The Get* methods split one model value into out parameters for writing, and the
 * Parse* and Create* methods rebuild model values from attributes that were read. Border and
 * shading parsing route every color through the ColorInfo pair, so theme color, tint and shade
 * follow one path in both directions. Some methods take the part manager only to reach the
 * document's conformance class or its root node.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    using Synetors.Documents.OfficeOpenXml.Core;
    using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
    using Synetors.Documents.OfficeOpenXml.Word;
    using Synetors.Documents.RichText.Serialization;

    internal static partial class RichTextCommonPartHelpers
    {
        #region ApplyIdToNode

        public static void ApplyIdToNode(
          XmlPartManagerBase partManager,
          NodeBase node)
        {
            // Any Id already on the node is overwritten by the one obtained through the part
            // manager.
            node.Id = DocXUtilities.GetNodeId(partManager);
        }

        #endregion ApplyIdToNode

        #region CreateIndentation

        /// <summary>
        /// An absolute measure takes precedence over a character count, so when both are present
        /// the character value is dropped. Returns null only when neither is present.
        /// </summary>
        private static Indentation? CreateIndentation(ST_SignedTwipsMeasure? value, int? charsValue)
        {
            if (value != null)
                return new Indentation(value.Value.ToExtent());
            else if (charsValue != null)
                return new Indentation(charsValue.Value);

            return null;
        }

        /// <summary>
        /// Uses the same precedence as the signed overload, but for the unsigned twips measure
        /// type.
        /// </summary>
        private static Indentation? CreateIndentation(ST_TwipsMeasure? value, int? charsValue)
        {
            if (value != null)
                return new Indentation(value.Value.ToExtent());
            else if (charsValue != null)
                return new Indentation(charsValue.Value);

            return null;
        }

        #endregion /CreateIndentation

        #region GetIndentationValues

        /// <summary>
        /// Both outputs start as null, so a null indentation writes neither attribute. Unlike
        /// CreateIndentation, this writes both the extent and the character percent when both
        /// exist.
        /// </summary>
        private static void GetIndentationValues(Indentation? indentation,
        out ST_SignedTwipsMeasure? value, out ST_DecimalNumber? charsValue)
        {
            value = null;
            charsValue = null;
            if (indentation != null)
            {
                value = indentation.Value.Extent.ToST_SignedTwipsMeasure();
                charsValue = indentation.Value.CharacterPercent is null ? null : (ST_DecimalNumber)indentation.Value.CharacterPercent.GetValueOrDefault();
            }
        }

        private static void GetIndentationValues(Indentation? indentation,
        out ST_TwipsMeasure? value, out ST_DecimalNumber? charsValue)
        {
            value = null;
            charsValue = null;
            if (indentation != null)
            {
                // The twips attribute is set only when an extent exists. Its twips value is cast
                // through ulong into the unsigned decimal type.
                if (indentation.Value.Extent != null)
                    value = new ST_TwipsMeasure((ST_UnsignedDecimalNumber)(ulong)indentation.Value.Extent.Value.Twips);
                charsValue = indentation.Value.CharacterPercent is null ? null : (ST_DecimalNumber)indentation.Value.CharacterPercent.GetValueOrDefault();
            }
        }

        #endregion /GetIndentationValues

        #region Borders

        /// <summary>
        /// Returns false only when the border is null and the cell side does not need an explicit
        /// border. In that case no values are produced. A null border on a table-cell side that
        /// must ignore table-area cell settings is written as a marker: Single, size 0, space 0,
        /// auto color. ParseBorderValues recognizes this marker and turns it back into a null
        /// border.
        /// </summary>
        public static bool GetBorderValues(XmlPartManagerBase partManager, RichTextBorder border, RichTextCommonPartHelpers.BorderInfo borderInfo,
        out ST_Border val,
        out ST_HexColor? color, out ST_ThemeColor? themeColor, out ST_UcharHexNumber? themeTint, out ST_UcharHexNumber? themeShade,
        out ST_EighthPointMeasure? sz, out ST_PointMeasure? space, out ST_OnOff? shadow, out ST_OnOff? frame)
        {
            color = null; themeColor = null; themeTint = null; themeShade = null;
            sz = null; space = null; shadow = null; frame = null;
            // These defaults make up the marker form and are also the comparison values used at
            // the end of the method.
            ST_EighthPointMeasure defaultMeasureVal = new ST_EighthPointMeasure((ST_UnsignedDecimalNumber)0);
            ST_PointMeasure defaultPointMeasureVal = new ST_PointMeasure((ST_UnsignedDecimalNumber)0);
            ST_HexColor defaultColor = new ST_HexColor(ST_HexColorAuto.Auto);

            if (border == null)
            {
                if (borderInfo.IsInTableCell && borderInfo.BorderSide.ShouldIgnoreTableAreaCellSettings(borderInfo.BorderResolutionFlags))
                {
                    val = ST_Border.Single;
                    sz = defaultMeasureVal;
                    space = defaultPointMeasureVal;
                    color = defaultColor;
                    return true;
                }
                else
                {
                    val = ST_Border.None;
                    return false;
                }
            }

            val = border.BorderType.ToST_Border();
            if (border.Color != null)
            {
                ST_HexColor? newColor; ST_ThemeColor? newThemeColor; ST_UcharHexNumber? newThemeTint; ST_UcharHexNumber? newThemeShade;
                // The four color attributes come from the shared color conversion, so a theme
                // color also brings its resolved RGB value.
                GetColorInfoValues(partManager, border.Color, out newColor, out newThemeColor, out newThemeTint, out newThemeShade);
                color = newColor; themeColor = newThemeColor; themeTint = newThemeTint; themeShade = newThemeShade;
            }
            if (border.Size != null)
                sz = new ST_EighthPointMeasure((ST_UnsignedDecimalNumber)(ulong)(border.Size.Value.Points * 8));
            if (border.Spacing != null)
                space = new ST_PointMeasure((ST_UnsignedDecimalNumber)(ulong)(border.Spacing.Value.Points));

            // A None-typed border whose mapped value is Single, with default size, space and
            // color, would read back as the ignore marker and become null. It is therefore written
            // as None instead.
            if (borderInfo.IsInTableCell &&
                border.BorderType == RichTextBorderType.None &&
                val == ST_Border.Single &&
                sz.GetValueOrDefault(defaultMeasureVal) == defaultMeasureVal &&
                space.GetValueOrDefault(defaultPointMeasureVal) == defaultPointMeasureVal &&
                color.GetValueOrDefault(defaultColor) == defaultColor)
            {
                val = ST_Border.None;
            }

            return true;
        }

        /// <summary>
        /// Reverses GetBorderValues. For table-cell sides that carry an ignore flag, the marker
        /// pattern yields null and sets the out flag to true. Any other input yields a new border
        /// whose color, size and spacing are set only when the attributes are present.
        /// </summary>
        public static RichTextBorder ParseBorderValues(XmlPartManagerBase partManager, RichTextCommonPartHelpers.BorderInfo borderInfo, ST_Border val,
        ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade,
        ST_EighthPointMeasure? sz, ST_PointMeasure? space, out bool shouldIgnoreTableAreaCellSettings)
        {
            shouldIgnoreTableAreaCellSettings = false;

            if (borderInfo.IsInTableCell && SerializationUtilities.GetIgnoreTableAreaCellSettingsBorderResolutionFlag(borderInfo.BorderSide) != TableCellBorderResolutionFlags.None)
            {
                var defaultMeasureVal = new ST_EighthPointMeasure((ST_UnsignedDecimalNumber)0);
                var defaultPointMeasureVal = new ST_PointMeasure((ST_UnsignedDecimalNumber)0);
                var defaultColor = new ST_HexColor(ST_HexColorAuto.Auto);

                // Missing size, space or color count as defaults. A bare Single border with no
                // other attributes therefore also matches the marker.
                if (val == ST_Border.Single &&
                    sz.GetValueOrDefault(defaultMeasureVal) == defaultMeasureVal &&
                    space.GetValueOrDefault(defaultPointMeasureVal) == defaultPointMeasureVal &&
                    color.GetValueOrDefault(defaultColor) == defaultColor)
                {
                    shouldIgnoreTableAreaCellSettings = true;
                    return null;
                }
            }

            var border = new RichTextBorder();
            border.BorderType = val.ToBorderType();
            border.Color = ParseColorInfoValues(partManager, color, themeColor, themeTint, themeShade);
            if (sz != null)
                border.Size = new Extent((ulong)sz.Value / 8d, ExtentUnitType.Points);
            if (space != null)
                border.Spacing = new Extent((ulong)space.Value, ExtentUnitType.Points);
            
            return border;
        }

        #endregion /Borders

        #region ColorInfo

        /// <summary>
        /// An automatic color writes only the auto color value. Otherwise the tint is split into
        /// separate tint and shade bytes. An explicit RGB color takes precedence over a theme
        /// color. A theme color also writes its RGB value, resolved against the document root node
        /// for text usage. That path requires the part manager's document manager to be a
        /// RichTextWordDocumentManager, or the cast throws.
        /// </summary>
        public static void GetColorInfoValues(XmlPartManagerBase partManager, ColorInfo colorInfo,
                                              out ST_HexColor? color, out ST_ThemeColor? themeColor, out ST_UcharHexNumber? themeTint, out ST_UcharHexNumber? themeShade)
        {
            color = null; themeColor = null; themeTint = null; themeShade = null;
            if (colorInfo.IsAutomatic)
            {
                color = ST_HexColorAuto.Auto;
                return;
            }
            else
            {
                byte? tint, shade;
                colorInfo.Tint.GetTintAndShadeValues(out tint, out shade);
                themeTint = tint is null ? null : (ST_UcharHexNumber)tint.GetValueOrDefault();
                themeShade = shade is null ? null : (ST_UcharHexNumber)shade.GetValueOrDefault();

                if (colorInfo.Color != null)
                    color = new ST_HexColor((ST_HexColorRGB)colorInfo.Color.GetValueOrDefault());
                else if (colorInfo.ThemeColorType != null)
                {
                    themeColor = colorInfo.ThemeColorType.Value.ToST_ThemeColor();
                    color = new ST_HexColor((ST_HexColorRGB)colorInfo.GetResolvedColor(((RichTextWordDocumentManager)(object)partManager.DocumentManager).DocumentRootNode, AutomaticColorUsageType.Text));
                } 
            }
        }

        public static ColorInfo ParseColorInfoValues(XmlPartManagerBase partManager, ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade)
        {
            // Tint and shade are merged into one signed tint before the color kind is chosen.
            double? tint = ((byte?)themeTint).MergeTintAndShadeValues((byte?)themeShade);
            // The theme color is checked first, so an RGB value written next to a theme color is
            // ignored when reading. Returns null when there is no theme color and the color is
            // neither auto nor RGB.
            if (themeColor != null)
            {
                ColorInfo colorInfo;
                if (tint != null)
                    colorInfo = new ColorInfo(themeColor.Value.ToThemeColorType(), tint.Value);
                else
                    colorInfo = new ColorInfo(themeColor.Value.ToThemeColorType());
                return colorInfo;
            }
            else if (color is ST_HexColor stColor)
            {
                if (stColor.IsAuto)
                    return ColorInfo.Automatic;
                else if (stColor.IsRGB)
                {
                    if (tint != null)
                        return new ColorInfo((System.Windows.Media.Color)(ST_HexColorRGB)stColor, tint.Value);
                    else
                        return new ColorInfo((System.Windows.Media.Color)(ST_HexColorRGB)stColor);
                }
            }

            return null;
        }

        #endregion /ColorInfo

        #region CreateFont

        /// <summary>
        /// Without a theme type, the font name alone decides the result, giving a named font or
        /// null. With a theme type, the name is ignored and the result comes from an implicit
        /// conversion from ThemeFontType.
        /// </summary>
        private static RichTextFont? CreateFont(string fontName, ST_Theme? themeType)
        {
            if (themeType == null)
            {
                if (fontName != null)
                    return new RichTextFont(fontName);
                else
                    return null;
            }

            switch (themeType.Value)
            {
                // Every major variant collapses to the major theme font. The script-specific
                // distinction is lost.
                case ST_Theme.MajorAscii:
                case ST_Theme.MajorEastAsia:
                case ST_Theme.MajorHAnsi:
                case ST_Theme.MajorBidi:
                    return ThemeFontType.Major;

                case ST_Theme.MinorAscii:
                case ST_Theme.MinorEastAsia:
                case ST_Theme.MinorHAnsi:
                case ST_Theme.MinorBidi:
                // Minor variants and any unlisted value map to the minor theme font.
                default:
                    return ThemeFontType.Minor;
            }
        }

        #endregion /CreateFont

        #region LineSpacing

        /// <summary>
        /// A line factor is written in 240ths of a line with the Auto rule, so 1.5 becomes 360. Any
        /// fraction of a 240th is truncated. Otherwise the extent and its rule are written.
        /// </summary>
        private static void GetLineSpacingValues(LineSpacing? lineSpacing,
        out ST_SignedTwipsMeasure? line, out ST_LineSpacingRule? lineRule)
        {
            line = null;
            lineRule = null;
            if (lineSpacing == null)
                return;
            if (lineSpacing.Value.LineFactor != null)
            {
                line = new ST_SignedTwipsMeasure((int)(lineSpacing.Value.LineFactor.Value * 240));
                lineRule = ST_LineSpacingRule.Auto;
            }
            else
            {
                line = lineSpacing.Value.Extent.ToST_SignedTwipsMeasure();
                lineRule = lineSpacing.Value.Rule.ToST_LineSpacingRule();
            }
        }

        /// <summary>
        /// A missing line defaults to 0 and a missing rule to Auto. The Auto rule divides by 240,
        /// so 360 becomes 1.5, and a rule given without a line yields a factor of 0.
        /// </summary>
        private static LineSpacing? ParseLineSpacingValues(ST_SignedTwipsMeasure? line, ST_LineSpacingRule? lineRule)
        {
            if (line == null && lineRule == null)
                return null;

            ST_SignedTwipsMeasure lineXml = line ?? new ST_SignedTwipsMeasure(0);
            ST_LineSpacingRule lineRuleXml = lineRule ?? ST_LineSpacingRule.Auto;
            if (lineRuleXml == ST_LineSpacingRule.Auto)
                return new LineSpacing((float)(lineXml.GetTwips() / 240d));
            else
                return new LineSpacing(lineXml.ToExtent(), lineRuleXml.ToExtentRule());
        }

        #endregion /LineSpacing

        #region ParagraphVerticalSpacing

        /// <summary>
        /// Auto spacing sets autospacing to true and also writes a fixed value of 100 twips next to
        /// it. Otherwise a line percent is written if present, else the extent.
        /// </summary>
        private static void GetParagraphVerticalSpacingValues(
          ParagraphVerticalSpacing? spacing,
          out ST_TwipsMeasure? value, out ST_DecimalNumber? lines, out bool? autospacing)
        {
            value = null;
            lines = null;
            autospacing = null;
            if (spacing == null)
                return;
            if (spacing.Value.IsAuto)
            {
                autospacing = true;
                value = new ST_TwipsMeasure((ST_UnsignedDecimalNumber)100);
            }
            else if (spacing.Value.LinePercent != null)
                lines = (ST_DecimalNumber)spacing.Value.LinePercent.Value;
            else
                value = spacing.Value.Extent.ToST_TwipsMeasure();
        }

        private static ParagraphVerticalSpacing? ParseParagraphVerticalSpacingValues(
          ST_TwipsMeasure? value, ST_DecimalNumber? lines, bool? autospacing)
        {
            if (autospacing == true)
                return ParagraphVerticalSpacing.Auto;
            else if (lines != null && (int)lines != 0)
                return new ParagraphVerticalSpacing((int)lines.Value);
            else if (value != null)
                return new ParagraphVerticalSpacing(value.Value.ToExtent());
            else if (lines != null)
                return new ParagraphVerticalSpacing((int)lines.Value);

            return null;
        }

        #endregion /ParagraphVerticalSpacing

        #region Shading

        /// <summary>
        /// The fill is always parsed, even when it comes out null. When the pattern color is
        /// absent, a fill-only shading is returned and the pattern value is ignored.
        /// </summary>
        public static Shading ParseShadingValues(XmlPartManagerBase partManager,
                                                 ST_Shd val, ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade,
                                                 ST_HexColor? fill, ST_ThemeColor? themeFill, ST_UcharHexNumber? themeFillTint, ST_UcharHexNumber? themeFillShade)
        {
            ColorInfo fillColorInfo = ParseColorInfoValues(partManager, fill, themeFill, themeFillTint, themeFillShade);
            ColorInfo colorColorInfo = ParseColorInfoValues(partManager, color, themeColor, themeTint, themeShade);

            if (colorColorInfo == null)
                return new Shading(fillColorInfo);

            return new Shading(fillColorInfo, val.ToShadingPattern(), colorColorInfo);
        }

        #endregion /Shading

        #region TableExtent

        /// <summary>
        /// Percent widths depend on conformance. Strict writes the plain percentage with a false
        /// flag. Other conformance classes write fiftieths of a percent with a true flag, so 25
        /// becomes 1250.
        /// </summary>
        public static void GetTableExtentValues(XmlPartManagerBase partManager,
          TableExtent extent, out ST_MeasurementOrPercent w, out ST_TblWidth type)
        {
            type = extent.UnitType.ToST_TblWidth();
            if (type == ST_TblWidth.Pct)
            {
                if (partManager.DocumentManager.Conformance == ST_ConformanceClass.Strict)
                    w = (ST_MeasurementOrPercent)new ST_DecimalNumberOrPercent((ST_Percentage)extent.Value, false);
                else
                    w = (ST_MeasurementOrPercent)new ST_DecimalNumberOrPercent((ST_Percentage)(extent.Value * 50), true);

                return;
            }

            // Non-percent widths pass their value through unchanged, with a true flag.
            w = (ST_MeasurementOrPercent)new ST_DecimalNumberOrPercent((ST_Percentage)extent.Value, true);
        }

        /// <summary>
        /// Returns null when the value cannot be read. Percent values are divided by 50 only when
        /// GetDoubleValue reports fiftieths, so 1250 becomes 25. Other units pass through
        /// unchanged.
        /// </summary>
        public static TableExtent? ParseTableExtentValues(ST_MeasurementOrPercent w, ST_TblWidth type)
        {
            bool usesFiftiethsOfPercent;
            double? val = w.GetDoubleValue(out usesFiftiethsOfPercent);
            if (val is null)
                return null;
            var localVal = val.GetValueOrDefault();

            if (type == ST_TblWidth.Pct)
            {
                if (usesFiftiethsOfPercent)
                    localVal /= 50;
            }

            return new TableExtent(localVal, type.ToTableWidthUnitType());
        }

        #endregion /TableExtent
    }
}
