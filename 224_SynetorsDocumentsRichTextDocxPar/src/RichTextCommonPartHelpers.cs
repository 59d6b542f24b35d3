/*
 * Converts rich-text model values to and from the WordprocessingML attribute types used when
 * writing and reading .docx parts, covering fonts, indentation, borders, colors, line and
 * paragraph spacing, shading and table widths. Most write-direction helpers set their out
 * parameters to null first and fill only those backed by a model value. Parse-direction helpers
 * return null when the needed attributes are absent. Borders and shading go through the color
 * helpers, and theme colors are resolved against the document root held by the part's word
 * document manager. A single border with zero size, zero spacing and automatic color serves as a
 * table-cell marker for ignoring table-area cell settings, both when writing and when reading.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Word;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.RichText.Serialization;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    static partial class RichTextCommonPartHelpers
    {
        /// <summary>
        /// Asks DocXUtilities for an identifier based on the part manager and overwrites whatever
        /// Id the node already had.
        /// </summary>
        public static void ApplyIdToNode( XmlPartManagerBase partManager, NodeBase node )
        {
            node.Id = DocXUtilities.GetNodeId( partManager );
        }

        #region Font

        /// <summary>
        /// The theme takes precedence over the name: when themeType is set, fontName is ignored and
        /// a major or minor theme font reference comes back. Without a theme, a non-null name gives
        /// a named font and a null name gives null.
        /// </summary>
        private static RichTextFont? CreateFont( string fontName, ST_Theme? themeType )
        {
            if( null == themeType )
            {
                if( null != fontName )
                {
                    return new RichTextFont( fontName );
                }
                return null;
            }

            // Only the four MAJOR_* values map to the major theme font, and every other theme
            // value falls through to Minor.
            switch( themeType.Value )
            {
                case ST_Theme.MAJOR_ASCII:
                case ST_Theme.MAJOR_BIDI:
                case ST_Theme.MAJOR_EAST_ASIA:
                case ST_Theme.MAJOR_HANSI:
                    return (RichTextFont)ThemeFontType.Major;
                default:
                    return (RichTextFont)ThemeFontType.Minor;
            }
        }

        #endregion Font

        #region Indentation

        /// <summary>
        /// An absolute measure wins over the character count. The character value is used only when
        /// no measure is present, and null comes back when neither is given.
        /// </summary>
        private static Indentation? CreateIndentation( ST_SignedTwipsMeasure? value, int? charsValue )
        {
            if( null != value )
            {
                return new Indentation( DocXUtilities.ToExtent( value.Value ) );
            }
            if( null != charsValue )
            {
                return new Indentation( charsValue.Value );
            }
            return null;
        }

        /// <summary>
        /// Uses the same precedence as the signed overload, but for the unsigned twips measure.
        /// </summary>
        private static Indentation? CreateIndentation( ST_TwipsMeasure? value, int? charsValue )
        {
            if( null != value )
            {
                return new Indentation( DocXUtilities.ToExtent( value.Value ) );
            }
            if( null != charsValue )
            {
                return new Indentation( charsValue.Value );
            }
            return null;
        }

        /// <summary>
        /// Converts a single indentation into both attributes, so the extent and the character
        /// percent may both be written. Both stay null when indentation is null.
        /// </summary>
        private static void GetIndentationValues( Indentation? indentation, out ST_SignedTwipsMeasure? value, out ST_DecimalNumber? charsValue )
        {
            value = null;
            charsValue = null;

            if( null != indentation )
            {
                value = DocXUtilities.ToST_SignedTwipsMeasure( indentation.Value.Extent );
                charsValue = (ST_DecimalNumber?)indentation.Value.CharacterPercent;
            }
        }

        /// <summary>
        /// In this unsigned variant, value stays null when the indentation has no Extent, while the
        /// character percent is still copied.
        /// </summary>
        private static void GetIndentationValues( Indentation? indentation, out ST_TwipsMeasure? value, out ST_DecimalNumber? charsValue )
        {
            value = null;
            charsValue = null;

            if( null != indentation )
            {
                if( null != indentation.Value.Extent )
                {
                    var extent = indentation.Value.Extent.Value;
                    // The twips value is cast directly to ulong to build the unsigned measure.
                    value = new ST_TwipsMeasure( (ulong)extent.Twips );
                }

                charsValue = (ST_DecimalNumber?)indentation.Value.CharacterPercent;
            }
        }

        #endregion Indentation

        #region Border

        /// <summary>
        /// Returns false only when border is null and the table-cell marker case does not apply,
        /// and val is then nil. Callers can use a false result to leave the element out.
        /// </summary>
        public static bool GetBorderValues( XmlPartManagerBase partManager, RichTextBorder border, BorderInfo borderInfo, out ST_Border val, out ST_HexColor? color, out ST_ThemeColor? themeColor, out ST_UcharHexNumber? themeTint, out ST_UcharHexNumber? themeShade, out ST_EighthPointMeasure? sz, out ST_PointMeasure? space, out ST_OnOff? shadow, out ST_OnOff? frame )
        {
            color = null;
            themeColor = null;
            themeTint = null;
            themeShade = null;
            sz = null;
            space = null;
            shadow = null;
            frame = null;

            // Zero size, zero spacing and automatic color make up the marker signature that is
            // tested here and again in ParseBorderValues.
            var szZero = new ST_EighthPointMeasure(0ul);
            var spaceZero = new ST_PointMeasure(0ul);
            var colorAuto = new ST_HexColor(ST_HexColorAuto.Auto);
            if( null == border )
            {
                // When a table cell has no border and its side and resolution flags say table-area
                // settings should be ignored, the marker border is written so that reading can
                // detect it.
                if( borderInfo.IsInTableCell && SerializationUtilities.ShouldIgnoreTableAreaCellSettings( borderInfo.BorderSide, borderInfo.BorderResolutionFlags ) )
                {
                    val = ST_Border.@single;
                    sz = szZero;
                    space = spaceZero;
                    color = colorAuto;
                    return true;
                }

                val = ST_Border.nil;
                return false;
            }

            val = DocXUtilities.ToST_Border( border.BorderType );

            if( border.Color != null )
            {
                GetColorInfoValues( partManager, border.Color, out color, out themeColor, out themeTint, out themeShade );
            }

            if( null != border.Size )
            {
                // Border sizes are stored in eighths of a point. For example, 1.5 pt becomes 12,
                // and 1.3 pt gives 10.4, which the ulong cast truncates to 10.
                sz = new ST_EighthPointMeasure( (ulong)(border.Size.Value.Points * 8.0) );
            }

            if( null != border.Spacing )
            {
                // Spacing is stored in whole points, and the cast truncates, so 2.7 pt becomes 2.
                space = new ST_PointMeasure( (ulong)border.Spacing.Value.Points );
            }

            // A None border in a table cell that converts to single with default size, spacing and
            // color would look like the ignore marker, so it is written as nil instead.
            if( borderInfo.IsInTableCell && border.BorderType == RichTextBorderType.None && val == ST_Border.single && sz.GetValueOrDefault( szZero ) == szZero && space.GetValueOrDefault( spaceZero ) == spaceZero && color.GetValueOrDefault( colorAuto ) == colorAuto )
            {
                // applicable only in table header/footer contexts - which are treated as cells
                // these would usually map to the table cell defaults - so let's test the default
                // inheritance meaning...
                // in fact the cell borders don't support an inheritance like that
                val = ST_Border.nil;
            }

            return true;
        }

        /// <summary>
        /// Reverses GetBorderValues. For a table-cell side that has an ignore flag, the marker
        /// signature returns null and sets the out flag. Missing size, spacing and color count as
        /// zero, zero and auto when the signature is checked.
        /// </summary>
        public static RichTextBorder ParseBorderValues( XmlPartManagerBase partManager, BorderInfo borderInfo, ST_Border val, ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade, ST_EighthPointMeasure? sz, ST_PointMeasure? space, out bool shouldIgnoreTableAreaCellSettings )
        {
            shouldIgnoreTableAreaCellSettings = false;
            if( borderInfo.IsInTableCell && SerializationUtilities.GetIgnoreTableAreaCellSettingsBorderResolutionFlag( borderInfo.BorderSide ) != TableCellBorderResolutionFlags.None )
            {
                var szZero = new ST_EighthPointMeasure( 0ul );
                var spaceZero = new ST_PointMeasure( 0ul );
                var colorAuto = new ST_HexColor( ST_HexColorAuto.Auto );

                if( val == ST_Border.single && sz.GetValueOrDefault( szZero ) == szZero && space.GetValueOrDefault( spaceZero ) == spaceZero && color.GetValueOrDefault( colorAuto ) == colorAuto )
                {
                    // applicable only in table header/footer contexts - which are treated as cells
                    // these would usually map to the table cell defaults - so let's test the default
                    // inheritance meaning...
                    // in fact the cell borders don't support an inheritance like that
                    shouldIgnoreTableAreaCellSettings = true;
                    return null;
                }            
            }

            // Outside the marker case a border is always returned. Its Color may still be null
            // when the color attributes give nothing usable.
            RichTextBorder result = new RichTextBorder();

            result.BorderType = DocXUtilities.ToBorderType( val );
            result.Color = ParseColorInfoValues( partManager, color, themeColor, themeTint, themeShade );

            if( null != sz )
            {
                // Reverses the eighth-point encoding, so sz 12 becomes 1.5 pt.
                result.Size = new Extent( ((double)sz.Value / 8.0), ExtentUnitType.Point );
            }

            if( null != space )
            {
                result.Spacing = new Extent( (double)space.GetValueOrDefault(), ExtentUnitType.Point );
            }

            return result;
        }

        #endregion Border

        #region ColorInfo

        /// <summary>
        /// An automatic color writes only the auto value and skips tint, shade and theme. Otherwise
        /// the single model tint is split into separate tint and shade bytes. An explicit RGB takes
        /// precedence over a theme color.
        /// </summary>
        public static void GetColorInfoValues( XmlPartManagerBase partManager, ColorInfo colorInfo, out ST_HexColor? color, out ST_ThemeColor? themeColor, out ST_UcharHexNumber? themeTint, out ST_UcharHexNumber? themeShade )
        {
            color = null;
            themeColor = null;
            themeTint = null;
            themeShade = null;

            if( colorInfo.IsAutomatic )
            {
                color = ST_HexColorAuto.Auto;
                return;
            }

            byte? tint, shade;
            SerializationUtilities.GetTintAndShadeValues( colorInfo.Tint, out tint, out shade );
            themeTint = null != tint ? (ST_UcharHexNumber)tint.GetValueOrDefault() : (ST_UcharHexNumber?)null;
            themeShade = null != shade ? (ST_UcharHexNumber)shade.GetValueOrDefault() : (ST_UcharHexNumber?)null;

            if( colorInfo.Color.HasValue )
            {
                color = new ST_HexColor( (ST_HexColorRGB)colorInfo.Color.GetValueOrDefault() );
            }
            else if( colorInfo.ThemeColorType.HasValue )
            {
                themeColor = DocXUtilities.ToST_ThemeColor( colorInfo.ThemeColorType.Value );
                // For a theme color, the resolved RGB is written as well, next to themeColor. It
                // is resolved as a foreground color against the document root.
                color = new ST_HexColor( (ST_HexColorRGB)colorInfo.GetResolvedColor( partManager.GetWordDocumentManager().DocumentRootNode, AutomaticColorUsageType.Foreground ) );
            }
        }

        /// <summary>
        /// Tint and shade are first merged into one value. A theme color wins over the hex color.
        /// Auto gives ColorInfo.Automatic, and RGB gives a color with the merged tint when there is
        /// one. In every other case the result is null.
        /// </summary>
        public static ColorInfo ParseColorInfoValues( XmlPartManagerBase partManager, ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade )
        {
            double? resolvedTintAndShade = SerializationUtilities.MergeTintAndShadeValues( (byte?)themeTint, (byte?)themeShade );
            if( themeColor.HasValue )
            {
                return resolvedTintAndShade != null
                    ? new ColorInfo( DocXUtilities.ToThemeColorType( themeColor.Value ), resolvedTintAndShade.Value )
                    : new ColorInfo( DocXUtilities.ToThemeColorType( themeColor.Value ) );
            }
            if( color.HasValue )
            {
                ST_HexColor c = color.GetValueOrDefault();
                if( c.IsAuto )
                {
                    return ColorInfo.Automatic;
                }
                if( c.IsRGB )
                {
                    return resolvedTintAndShade != null
                        ? new ColorInfo( (Color)(ST_HexColorRGB)c, resolvedTintAndShade.Value )
                        : new ColorInfo( (Color)(ST_HexColorRGB)c );
                }
            }
            return null;
        }

        #endregion ColorInfo

        #region LineSpacing

        /// <summary>
        /// A line factor is written in 240ths of a line with the auto rule, so a factor of 1.5
        /// becomes 360. The int cast truncates any remainder. Otherwise the extent and the rule are
        /// converted.
        /// </summary>
        private static void GetLineSpacingValues( LineSpacing? lineSpacing, out ST_SignedTwipsMeasure? line, out ST_LineSpacingRule? lineRule )
        {
            line = null;
            lineRule = null;

            if( null == lineSpacing )
                return;

            LineSpacing value = lineSpacing.Value;

            if( null != value.LineFactor )
            {
                line = new ST_SignedTwipsMeasure( (int)( value.LineFactor.Value * 240 ) );
                lineRule = ST_LineSpacingRule.auto;
            }
            else
            {
                line = DocXUtilities.ToST_SignedTwipsMeasure( value.Extent );
                lineRule = DocXUtilities.ToST_LineSpacingRule( value.Rule );
            }
        }

        /// <summary>
        /// Returns null only when both attributes are missing. A missing line defaults to 0, and a
        /// missing rule defaults to auto.
        /// </summary>
        private static LineSpacing? ParseLineSpacingValues( ST_SignedTwipsMeasure? line, ST_LineSpacingRule? lineRule )
        {
            if( null == line && null == lineRule )
                return null;

            ST_SignedTwipsMeasure lineValue = line ?? new ST_SignedTwipsMeasure( 0 );
            ST_LineSpacingRule ruleValue = lineRule ?? ST_LineSpacingRule.auto;

            if( ruleValue == ST_LineSpacingRule.auto )
            {
                // Under the auto rule the value is read as 240ths of a line, so 360 gives a factor
                // of 1.5.
                return new LineSpacing( (float)( lineValue.GetTwips() / 240.0 ) );
            }

            return new LineSpacing( DocXUtilities.ToExtent( lineValue ), DocXUtilities.ToExtentRule( ruleValue ) );
        }

        #endregion LineSpacing

        #region ParagraphVerticalSpacing

        /// <summary>
        /// Precedence runs auto first, then the line percent, then the extent. Auto also writes a
        /// value of 100 twips next to the autospacing flag.
        /// </summary>
        private static void GetParagraphVerticalSpacingValues( ParagraphVerticalSpacing? spacing, out ST_TwipsMeasure? value, out ST_DecimalNumber? lines, out bool? autospacing )
        {
            value = null;
            lines = null;
            autospacing = null;

            if( null == spacing )
                return;

            ParagraphVerticalSpacing vspace = spacing.Value;
            if( vspace.IsAuto )
            {
                autospacing = true;
                value = new ST_TwipsMeasure( 100ul );
            }
            else if( vspace.LinePercent != null )
            {
                lines = (ST_DecimalNumber)vspace.LinePercent.Value;
            }
            else
            {
                value = DocXUtilities.ToST_TwipsMeasure( vspace.Extent );
            }
        }

        private static ParagraphVerticalSpacing? ParseParagraphVerticalSpacingValues( ST_TwipsMeasure? value, ST_DecimalNumber? lines, bool? autospacing )
        {
            if( autospacing == true )
                return ParagraphVerticalSpacing.Auto;

            if( lines != null && (int?)lines != 0 ) // If lines is zero then it was probably improperly "set" when it wasnt supposed to be
                return new ParagraphVerticalSpacing( (int)lines );

            if( null != value )
                return new ParagraphVerticalSpacing( DocXUtilities.ToExtent( value.Value ) );

            if( null != lines )
                return new ParagraphVerticalSpacing( (int)lines );

            return null;
        }

        #endregion ParagraphVerticalSpacing

        #region Shading

        /// <summary>
        /// The background always comes from the fill attributes and may be null. Without a usable
        /// foreground color, val is ignored and only the background shading is returned.
        /// </summary>
        public static Shading ParseShadingValues( XmlPartManagerBase partManager, ST_Shd val, ST_HexColor? color, ST_ThemeColor? themeColor, ST_UcharHexNumber? themeTint, ST_UcharHexNumber? themeShade, ST_HexColor? fill, ST_ThemeColor? themeFill, ST_UcharHexNumber? themeFillTint, ST_UcharHexNumber? themeFillShade )
        {
            ColorInfo backgroundColor = ParseColorInfoValues( partManager, fill, themeFill, themeFillTint, themeFillShade );
            ColorInfo foregroundColor = ParseColorInfoValues( partManager, color, themeColor, themeTint, themeShade );

            if( foregroundColor == null )
            {
                return new Shading( backgroundColor );
            }

            ShadingPattern pattern = DocXUtilities.ToShadingPattern( val );

            return new Shading( backgroundColor, pattern, foregroundColor );
        }
        #endregion Shading

        #region TableExtent

        /// <summary>
        /// For pct widths, strict conformance writes the value as it is with the flag set to false.
        /// Otherwise the value is scaled by 50 and the flag is set to true, so 100 becomes 5000.
        /// All other unit types pass the value through unchanged.
        /// </summary>
        public static void GetTableExtentValues( XmlPartManagerBase partManager, TableExtent extent, out ST_MeasurementOrPercent w, out ST_TblWidth type )
        {
            type = DocXUtilities.ToST_TblWidth( extent.UnitType );

            if( type == ST_TblWidth.pct )
            {
                // pct units are specified in 50ths(!!)
                if( partManager.DocumentManager.Conformance == ST_ConformanceClass.strict )
                    w = new ST_DecimalNumberOrPercent( (ST_Percentage)extent.Value, false );
                else
                    w = new ST_DecimalNumberOrPercent( (ST_Percentage)(extent.Value * 50.0), true );

            }
            else
            {
                w = new ST_DecimalNumberOrPercent( (ST_Percentage)extent.Value, true );
            }
        }

        /// <summary>
        /// Returns null when w holds no numeric value. The value is divided by 50 only for pct
        /// widths that GetDoubleValue reports as percent, so 5000 becomes 100.
        /// </summary>
        public static TableExtent? ParseTableExtentValues( ST_MeasurementOrPercent w, ST_TblWidth type )
        {
            bool isPercent;
            double? value = w.GetDoubleValue( out isPercent );

            if( null == value )
                return null;

            double dvalue = value.GetValueOrDefault();
            if( ST_TblWidth.pct == type && isPercent )
                dvalue /= 50.0;

            var utype = DocXUtilities.ToTableWidthUnitType( type );
            return new TableExtent( dvalue, utype );
        }

        /// <summary>
        /// Only dxa widths become extents, read as twips. Every other type, or a missing value,
        /// gives null.
        /// </summary>
        public static Extent? ParseTableExtentValuesAsExtent( ST_MeasurementOrPercent w, ST_TblWidth type )
        {
            bool isPercent;
            double? value = w.GetDoubleValue( out isPercent );

            if( null == value )
                return null;

            if( ST_TblWidth.dxa != type )
                return null;

            return new Extent( value.Value, ExtentUnitType.Twip );
        }

        #endregion TableExtent

        #region Extension methods

        /// <summary>
        /// A direct cast, so it throws InvalidCastException if the document manager is of another
        /// type.
        /// </summary>
        private static RichTextWordDocumentManager GetWordDocumentManager( this XmlPartManagerBase partManager )
        {
            return (RichTextWordDocumentManager)partManager.DocumentManager;
        }

        #endregion Extension methods

        /// <summary>
        /// Reads the adjust-right-indent element and stores the isSet result on the
        /// ParagraphSettings in the context stack. When there are no paragraph settings, nothing is
        /// read.
        /// </summary>
        private static void LoadAdjustRightIndElement( XmlPartManagerBase partManager )
        {
            var paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();

            if( null == paragraphSettings )
                return;

            bool isSet;
            WordProcessingMLMain.ReadAdjustRightIndElement( partManager, out isSet );

            paragraphSettings.AdjustRightIndent = isSet;
        }
    }
}
