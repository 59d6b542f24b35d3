/*
 * Reads WordprocessingML property elements into the rich-text model, one loader per element. Most
 * loaders first fetch their target settings object from the part manager's ContextStack and return
 * without reading the element when it is absent. Otherwise they call the matching W.Read* method
 * and convert its out values, often through DocXUtilities or other RichTextCommonPartHelpers
 * methods, into the model's types. The caller must push the right settings object before invoking
 * a loader, because that object alone decides whether and where a value lands. Border loaders go
 * through ParseBorderValues, and the bottom and end loaders can also mark the current cell's
 * border resolution flags.
 */
using System.Collections.Generic;
using Synetors.Documents;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers.Parsers;
using Synetors.Documents.OfficeOpenXml.Theming;
using Synetors.Documents.RichText;
using Synetors.Documents.RichText.Serialization;
using Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions;
using Synetors.Documents.OfficeOpenXml.Core;
using Synetors.Documents.OfficeOpenXml.Word;
using W = Synetors.Documents.OfficeOpenXml.Word.NamespaceDefinitions.WordProcessingMLMain;
using Synetors.Documents.OfficeOpenXml.Core.PartManagers.Serializers;
using Synetors.Documents.OfficeOpenXml.Packaging;

namespace Synetors.Documents.RichText.Docx.PartManagers
{
    #region RichTextCommonPartHelpers class

    internal static partial class RichTextCommonPartHelpers
    {
        #region Methods

        #region Load Helpers

        #region LoadBdrElement

        /// <summary>
        /// Loads a run-level border into CharacterSettings.Border. All border attributes are read,
        /// then colour, theme colour, tint, shade, width and spacing are converted by
        /// ParseBorderValues. The BorderInfo names the Top side, a non-cell border and no
        /// resolution flags, so this border never touches any table cell state.
        /// </summary>
        private static void LoadBdrElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            ST_Border border;
            ST_HexColor? borderColor;
            ST_ThemeColor? borderThemeColor;
            ST_UcharHexNumber? borderTint, borderShade;
            ST_EighthPointMeasure? borderWidth;
            ST_PointMeasure? borderSpacing;
            bool? borderShadow, borderFrame;
            W.ReadBdrElement(
                partManager,
                out border, out borderColor, out borderThemeColor, out borderTint, out borderShade, out borderWidth, out borderSpacing,
                out borderShadow, out borderFrame );

            // The cell-border result is discarded because a character border is never a table cell
            // border. Only the returned border value is stored.
            bool ignored;
            characterSettings.Border =
                RichTextCommonPartHelpers.ParseBorderValues(
                    partManager,
                    new BorderInfo( BorderSide.Top, false, TableCellBorderResolutionFlags.None ),
                    border, borderColor, borderThemeColor, borderTint, borderShade, borderWidth, borderSpacing, out ignored );
        }

        #endregion

        #region LoadBCsElement

        /// <summary>
        /// Sets ComplexScriptBold, which is kept apart from the plain Bold that LoadBElement sets.
        /// </summary>
        private static void LoadBCsElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool isBold;
            W.ReadBCsElement( partManager, out isBold );

            characterSettings.ComplexScriptBold = isBold;
        }

        #endregion

        #region LoadBElement

        /// <summary>
        /// Sets the plain Bold toggle. The boolean comes straight from the reader, so an element
        /// that reads as off stores false rather than leaving the property untouched.
        /// </summary>
        private static void LoadBElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool isBold;
            W.ReadBElement( partManager, out isBold );

            characterSettings.Bold = isBold;
        }

        #endregion

        #region LoadBottomElement
        /// <summary>
        /// The bottom element serves two contexts. A border settings object on the stack is checked
        /// first, and only when there is none is a TableCellMargins object tried. If neither is
        /// present, the element is not read at all.
        /// </summary>
        private static void LoadBottomElement( XmlPartManagerBase partManager )
        {
            #region Border Settings Base: Border Style, Color, and ThemeColor

            BorderSettingsBase borderSettings = partManager.ContextStack.Get<BorderSettingsBase>();
            

            if ( borderSettings != null )
            {
                // The border counts as a cell border when a TableCellNode is anywhere on the
                // context stack. This value is passed to ParseBorderValues and also gates the
                // resolution-flag update below.
                bool isCellBorder = partManager.ContextStack.Get<TableCellNode>() != null;
                ST_Border border;
                ST_HexColor? borderColor;
                ST_ThemeColor? borderThemeColor;
                ST_UcharHexNumber? borderThemeTint, borderThemeShade;
                ST_EighthPointMeasure? borderWidth;
                ST_PointMeasure? borderSpacing;
                bool? borderShadow, borderFrame;
                W.ReadBottomElement(
                    partManager,
                    out border, out borderColor, out borderThemeColor, out borderThemeTint, out borderThemeShade, out borderWidth, out borderSpacing,
                    out borderShadow, out borderFrame );

                bool addsCellBorder;
                // ParseBorderValues builds the border and reports through addsCellBorder whether
                // this border should be counted for the cell. That output is used only when
                // isCellBorder is true.
                borderSettings.Bottom = RichTextCommonPartHelpers.ParseBorderValues(
                    partManager,
                    new BorderInfo( BorderSide.Bottom, isCellBorder ),
                    border, borderColor, borderThemeColor,
                    borderThemeTint, borderThemeShade, borderWidth, borderSpacing, out addsCellBorder );

                // When the border is a cell border that adds a border, the Bottom bit is ORed into
                // the cell's flags so bits set by other sides survive. For example, flags holding
                // End become End | Bottom after this line.
                if ( isCellBorder && addsCellBorder )
                {
                    TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
                    // Without TableCellSettings the border has already been stored and only the
                    // flag update is skipped.
                    if ( cellSettings == null )
                        return;

                    cellSettings.BorderResolutionFlags |= TableCellBorderResolutionFlags.Bottom;
                }

                // Returning here keeps a border context from also being read as a margin.
                return;
            }

            #endregion 

            #region Table Cell Margins: Bottom

            // Margin path: the other ReadBottomElement overload supplies a width value and a width
            // type instead of border attributes.
            TableCellMargins tableCellMargins = partManager.ContextStack.Get<TableCellMargins>();
            if ( tableCellMargins != null )
            {
                ST_MeasurementOrPercent w;
                ST_TblWidth type;
                W.ReadBottomElement( partManager, out w, out type );

                // ParseTableExtentValuesAsExtent combines the width and its type into the margin
                // extent that is stored as the bottom margin.
                tableCellMargins.Bottom = ParseTableExtentValuesAsExtent( w, type );
                return;
            }

            #endregion
        }
        #endregion // LoadBottomElement

        #region LoadCantSplitElement
        /// <summary>
        /// Works on TableRowSettingsBase, so it applies to any derived row settings object found on
        /// the stack.
        /// </summary>
        private static void LoadCantSplitElement( XmlPartManagerBase partManager )
        {
            TableRowSettingsBase tableRowSettings = partManager.ContextStack.Get<TableRowSettingsBase>();
            if ( tableRowSettings == null )
                return;

            bool cantSplit;
            W.ReadCantSplitElement( partManager, out cantSplit );

            // The element states that the row cannot split, while the model stores whether it may,
            // hence the negation. For example, cantSplit true gives AllowSplit false.
            tableRowSettings.AllowSplit = !cantSplit;
        }
        #endregion // LoadCantSplitElement

        #region LoadCapsElement
        /// <summary>
        /// Stores the all-caps toggle as read.
        /// </summary>
        private static void LoadCapsElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool allCaps;
            W.ReadCapsElement( partManager, out allCaps );

            characterSettings.AllCaps = allCaps;
        }
        #endregion // LoadCapsElement

        #region LoadColorElement
        /// <summary>
        /// Run colour: the reader returns the hex value, theme colour, theme tint and theme shade.
        /// ParseColorInfoValues merges these four into the single Color value.
        /// </summary>
        private static void LoadColorElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            ST_HexColor? themeColor;
            ST_ThemeColor? themeColorScheme;
            ST_UcharHexNumber? threeColorTint, themeColorShade;
            W.ReadColorElement( partManager, out themeColor, out themeColorScheme, out threeColorTint, out themeColorShade );

            characterSettings.Color = RichTextCommonPartHelpers.ParseColorInfoValues( partManager, themeColor, themeColorScheme, threeColorTint, themeColorShade );
        }
        #endregion // LoadColorElement

        #region LoadContextualSpacingElement
        /// <summary>
        /// Stores contextual spacing on the paragraph settings.
        /// </summary>
        private static void LoadContextualSpacingElement( XmlPartManagerBase partManager )
        {
            ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if ( paragraphSettings == null )
                return;

            bool isContextualSpacing;
            W.ReadContextualSpacingElement( partManager, out isContextualSpacing );

            paragraphSettings.ContextualSpacing = isContextualSpacing;
        }
        #endregion // LoadContextualSpacingElement

        #region LoadCsElement
        /// <summary>
        /// Stores whether the run uses complex-script formatting.
        /// </summary>
        private static void LoadCsElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool useComplexScriptFormatting;
            W.ReadCsElement( partManager, out useComplexScriptFormatting );

            characterSettings.UseComplexScriptFormatting = useComplexScriptFormatting;
        }
        #endregion // LoadCsElement

        #region LoadDStrikeElement
        /// <summary>
        /// The reader method is ReadDstrikeElement; the value goes to DoubleStrikeThrough.
        /// </summary>
        private static void LoadDStrikeElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool isDoubleStrikethrough;
            W.ReadDstrikeElement( partManager, out isDoubleStrikethrough );

            characterSettings.DoubleStrikeThrough = isDoubleStrikethrough;
        }
        #endregion // LoadDStrikeElement

        #region LoadEmbossElement
        /// <summary>
        /// Stores the emboss toggle.
        /// </summary>
        private static void LoadEmbossElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool useEmboss;
            W.ReadEmbossElement( partManager, out useEmboss );

            characterSettings.Emboss = useEmboss;
        }
        #endregion // LoadEmbossElement

        #region LoadEmElement
        /// <summary>
        /// The ST_Em value is mapped to the model's emphasis-mark type by
        /// DocXUtilities.ToCharacterEmphasisMark.
        /// </summary>
        private static void LoadEmElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            ST_Em emphasisMark;
            W.ReadEmElement( partManager, out emphasisMark );

            characterSettings.Emphasis = DocXUtilities.ToCharacterEmphasisMark( emphasisMark );
        }
        #endregion // LoadEmElement

        #region LoadEndElement
        /// <summary>
        /// Default entry point: it always asks the reader to verify the element name.
        /// </summary>
        private static void LoadEndElement( XmlPartManagerBase partManager )
        {
            LoadEndElement( partManager, true );
        }

        /// <summary>
        /// Callers can pass false for verifyElementName to skip the name check. The flag is
        /// forwarded to both ReadEndElement overloads. The control flow matches LoadBottomElement,
        /// except that the border context is a TableBorderSettingsBase and the flag bit set is End.
        /// </summary>
        private static void LoadEndElement( XmlPartManagerBase partManager, bool verifyElementName )
        {
            #region Border Settings Base: Border Style, Color, and ThemeColor

            TableBorderSettingsBase borderSettings = partManager.ContextStack.Get<TableBorderSettingsBase>();
            if ( borderSettings != null )
            {
                // As with the bottom border, any TableCellNode on the stack makes this a cell
                // border.
                bool isCellBorder = partManager.ContextStack.Get<TableCellNode>() != null;
                ST_Border border;
                ST_HexColor? borderColor;
                ST_ThemeColor? borderThemeColor;
                ST_UcharHexNumber? borderThemeTint, borderThemeShade;
                ST_EighthPointMeasure? borderWidth;
                ST_PointMeasure? borderSpacing;
                bool? borderShadow, borderFrame;
                W.ReadEndElement(
                    partManager,
                    out border, out borderColor, out borderThemeColor, out borderThemeTint, out borderThemeShade, out borderWidth, out borderSpacing,
                    out borderShadow, out borderFrame, verifyElementName );

                bool addsCellBorder;
                // The parsed border is stored as the End side of the table border settings.
                borderSettings.End = RichTextCommonPartHelpers.ParseBorderValues(
                    partManager,
                    new BorderInfo( BorderSide.End, isCellBorder ),
                    border, borderColor, borderThemeColor,
                    borderThemeTint, borderThemeShade, borderWidth, borderSpacing, out addsCellBorder );

                // An adding cell border ORs in the End bit and keeps any bits already set, such as
                // Bottom.
                if ( isCellBorder && addsCellBorder )
                {
                    TableCellSettings cellSettings = partManager.ContextStack.Get<TableCellSettings>();
                    // Without TableCellSettings only the flag update is skipped; the End border
                    // has already been stored.
                    if ( cellSettings == null )
                        return;

                    cellSettings.BorderResolutionFlags |= TableCellBorderResolutionFlags.End;
                }

                // Returning here keeps a border context from also being read as a cell margin.
                return;
            }

            #endregion 

            #region Table Cell Margins: End

            // Margin path: with no border context, a TableCellMargins object takes the end width
            // and its type.
            TableCellMargins tableCellMargins = partManager.ContextStack.Get<TableCellMargins>();
            if ( tableCellMargins != null )
            {
                ST_MeasurementOrPercent w;
                ST_TblWidth type;
                W.ReadEndElement( partManager, out w, out type, verifyElementName );

                // The width and its type are combined into the end margin extent.
                tableCellMargins.End = ParseTableExtentValuesAsExtent( w, type );
                return;
            }

            #endregion
        }
        #endregion // LoadEndElement

        #region LoadFramePrElement
        /// <summary>
        /// Builds a new TextFrameSettings on each call and assigns it to paragraphSettings.Frame,
        /// so a second framePr replaces the first instead of merging with it.
        /// </summary>
        private static void LoadFramePrElement( XmlPartManagerBase partManager )
        {
            ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if ( paragraphSettings == null )
                return;

            ST_DropCap? dropCap;
            ST_DecimalNumber? dropCapLines;
            ST_TwipsMeasure? width, frameHeight, vSpace, hSpace;
            ST_Wrap? wrap;
            ST_HAnchor? hAnchor;
            ST_VAnchor? vAnchor;
            ST_SignedTwipsMeasure? xFrameLocation;
            ST_XAlign? xAlign;
            ST_SignedTwipsMeasure? yFrameLocation;
            ST_YAlign? yAlign;
            ST_HeightRule? hRule;
            bool? isTextFrameAnchorLocked;

            // Every attribute comes back nullable. An absent attribute therefore reaches the
            // converters below as null.
            W.ReadFramePrElement(
                partManager,
                out dropCap, out dropCapLines, out width, out frameHeight, out vSpace, out hSpace, out wrap, out hAnchor, out vAnchor,
                out xFrameLocation, out xAlign, out yFrameLocation, out yAlign,
                out hRule, out isTextFrameAnchorLocked );

            // Each attribute is converted on its own through DocXUtilities. The lock flag and
            // drop-cap line count are stored exactly as read.
            TextFrameSettings textFrameSettings = new TextFrameSettings();
            textFrameSettings.AnchorLock = isTextFrameAnchorLocked;
            textFrameSettings.DropCap = DocXUtilities.ToTextFrameDropCap( dropCap );
            textFrameSettings.DropCapLines = dropCapLines;
            textFrameSettings.HorizontalAlignment = DocXUtilities.ToTextFrameHorizontalAlignment( xAlign );
            textFrameSettings.HorizontalAnchor = DocXUtilities.ToTextFrameAnchor( hAnchor );
            textFrameSettings.HorizontalPadding = DocXUtilities.ToExtent( hSpace );
            textFrameSettings.VerticalAlignment = DocXUtilities.ToTextFrameVerticalAlignment( yAlign );
            textFrameSettings.VerticalAnchor = DocXUtilities.ToTextFrameAnchor( vAnchor );
            textFrameSettings.VerticalPadding = DocXUtilities.ToExtent( vSpace );
            textFrameSettings.Width = DocXUtilities.ToExtent( width );
            textFrameSettings.Wrap = DocXUtilities.ToTextFrameWrap( wrap );
            textFrameSettings.X = DocXUtilities.ToExtent( xFrameLocation );
            textFrameSettings.Y = DocXUtilities.ToExtent( yFrameLocation );

            // Height is built only when the height or the height rule is present. If neither is
            // present, Height stays unset.
            Extent? height = DocXUtilities.ToExtent( frameHeight );
            ExtentRule? rule = DocXUtilities.ToExtentRule( hRule );
            if ( height.HasValue || rule.HasValue )
            {
                // A missing rule defaults to Auto, and an Auto rule discards any height. For
                // example, a height of 400 twips with no rule gives TextFrameHeight(null, Auto).
                // Any other rule keeps the converted height.
                ExtentRule safeRule = rule.HasValue ? rule.GetValueOrDefault() : ExtentRule.Auto;
                if ( safeRule == ExtentRule.Auto )
                    height = null;

                textFrameSettings.Height = new TextFrameHeight( height, safeRule );
            }
            paragraphSettings.Frame = textFrameSettings;
        }
        #endregion // LoadFramePrElement

        #region LoadGridAfterElement
        /// <summary>
        /// gridAfter gives the number of grid cells left empty after the row's last cell. It is
        /// stored as TrailingEmptyCellCount.
        /// </summary>
        private static void LoadGridAfterElement( XmlPartManagerBase partManager )
        {
            TableRowSettings tableRowSettings = partManager.ContextStack.Get<TableRowSettings>();
            if ( tableRowSettings == null )
                return;

            ST_DecimalNumber gridCellCount;
            W.ReadGridAfterElement( partManager, out gridCellCount );

            tableRowSettings.TrailingEmptyCellCount = gridCellCount;
        }
        #endregion // LoadGridAfterElement

        #region LoadGridBeforeElement
        /// <summary>
        /// gridBefore gives the number of empty grid cells before the row's first cell. It is
        /// stored as LeadingEmptyCellCount.
        /// </summary>
        private static void LoadGridBeforeElement( XmlPartManagerBase partManager )
        {
            TableRowSettings tableRowSettings = partManager.ContextStack.Get<TableRowSettings>();
            if ( tableRowSettings == null )
                return;

            ST_DecimalNumber gridCellCount;
            W.ReadGridBeforeElement( partManager, out gridCellCount );

            tableRowSettings.LeadingEmptyCellCount = gridCellCount;
        }
        #endregion // LoadGridBeforeElement

        #region LoadGridSpanElement
        /// <summary>
        /// The gridSpan count is stored as the cell's ColumnSpan.
        /// </summary>
        private static void LoadGridSpanElement( XmlPartManagerBase partManager )
        {
            TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
            if ( tableCellSettings == null )
                return;

            ST_DecimalNumber colspan;
            W.ReadGridSpanElement( partManager, out colspan );

            tableCellSettings.ColumnSpan = colspan;
        }
        #endregion // LoadGridSpanElement

        #region LoadHeaderElement
        /// <summary>
        /// Each header element adds one header cell id to the cell's comma-separated
        /// AssociatedHeaderCellIds.
        /// </summary>
        private static void LoadHeaderElement(XmlPartManagerBase partManager)
        {
            TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
            if (tableCellSettings == null)
                return;

            string id;
            W.ReadHeaderElement( partManager, out id);

            // When the string is null or empty, the id becomes the whole value; otherwise it is
            // appended after a comma. For example, "h1" followed by id "h2" gives "h1,h2". An id
            // that is already present is appended again.
            string associatedHeaderCellIds = tableCellSettings.AssociatedHeaderCellIds;
            if (string.IsNullOrEmpty(associatedHeaderCellIds))
                associatedHeaderCellIds = id;
            else
                associatedHeaderCellIds += "," + id;

            tableCellSettings.AssociatedHeaderCellIds = associatedHeaderCellIds;
        }
        #endregion // LoadHeaderElement

        #region LoadHeadersElement

        private static void LoadHeadersElement( XmlPartManagerBase partManager )
        {
        }

        #endregion // LoadHeadersElement

        #region LoadHiddenElement
        /// <summary>
        /// The hidden element is read before any context check, unlike the other loaders, so it is
        /// consumed even when nothing stores it.
        /// </summary>
        private static void LoadHiddenElement( XmlPartManagerBase partManager )
        {
            bool isHidden;
            W.ReadHiddenElement( partManager, out isHidden );

            // A row context takes precedence over a style context: the row's Hidden is set to the
            // read value, true or false.
            TableRowSettings tableRowSettings = partManager.ContextStack.Get<TableRowSettings>();
            if ( tableRowSettings != null )
            {
                tableRowSettings.Hidden = isHidden;
                return;
            }

            // For a style, only true changes anything, setting DisplayMode to UIInvisible. A false
            // value leaves the current display mode as it was.
            RichTextStyleBase styleBase = partManager.ContextStack.Get<RichTextStyleBase>();
            if ( styleBase != null )
            {
                if ( isHidden )
                    styleBase.DisplayMode = StyleDisplayMode.UIInvisible;
                return;
            }
        }
        #endregion // LoadHiddenElement

        #region LoadHideMarkElement
        /// <summary>
        /// Stores whether the cell's end mark is hidden.
        /// </summary>
        private static void LoadHideMarkElement( XmlPartManagerBase partManager )
        {
            TableCellSettings tableCellSettings = partManager.ContextStack.Get<TableCellSettings>();
            if ( tableCellSettings == null )
                return;

            bool hideCellMark;
            W.ReadHideMarkElement( partManager, out hideCellMark );

            tableCellSettings.HideMark = hideCellMark;
        }
        #endregion // LoadHideMarkElement

        #region LoadHighlightElement
        /// <summary>
        /// The highlight value is mapped by DocXUtilities.ToHighlightColor.
        /// </summary>
        private static void LoadHighlightElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            ST_HighlightColor color;
            W.ReadHighlightElement( partManager, out color );

            characterSettings.HighlightColor = DocXUtilities.ToHighlightColor( color );
        }
        #endregion // LoadHighlightElement

        #region LoadICsElement
        /// <summary>
        /// Sets ComplexScriptItalics, which is kept apart from the plain Italics that LoadIElement
        /// sets.
        /// </summary>
        private static void LoadICsElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool isComplexScriptItalic;
            W.ReadICsElement( partManager, out isComplexScriptItalic );

            characterSettings.ComplexScriptItalics = isComplexScriptItalic;
        }
        #endregion // LoadICsElement

        #region LoadIElement
        /// <summary>
        /// Stores the plain italics toggle.
        /// </summary>
        private static void LoadIElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool isItalic;
            W.ReadIElement( partManager, out isItalic );

            characterSettings.Italics = isItalic;
        }
        #endregion // LoadIElement

        #region LoadIlvlElement
        /// <summary>
        /// The ilvl number is stored unchanged as the paragraph's ListLevel.
        /// </summary>
        private static void LoadIlvlElement( XmlPartManagerBase partManager )
        {
            ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if ( paragraphSettings == null )
                return;

            ST_DecimalNumber listLevel;
            W.ReadIlvlElement( partManager, out listLevel );

            paragraphSettings.ListLevel = listLevel;
        }
        #endregion // LoadIlvlElement

        #region LoadImprintElement
        /// <summary>
        /// The imprint element maps to the model's Engrave property.
        /// </summary>
        private static void LoadImprintElement( XmlPartManagerBase partManager )
        {
            CharacterSettings characterSettings = partManager.ContextStack.Get<CharacterSettings>();
            if ( characterSettings == null )
                return;

            bool useEngrave;
            W.ReadImprintElement( partManager, out useEngrave );

            characterSettings.Engrave = useEngrave;
        }
        #endregion // LoadImprintElement

        #region LoadIndElement
        /// <summary>
        /// Each ind element gets a fresh ParagraphIndentationSettings, which replaces whatever the
        /// paragraph held before.
        /// </summary>
        private static void LoadIndElement( XmlPartManagerBase partManager )
        {
            ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if ( paragraphSettings == null )
                return;

            #region Read the element properties

            ST_SignedTwipsMeasure? start;
            ST_DecimalNumber? charStart;
            ST_SignedTwipsMeasure? end;
            ST_DecimalNumber? charEnd;
            ST_TwipsMeasure? hanging;
            ST_DecimalNumber? charHanging;
            ST_TwipsMeasure? firstLine;
            ST_DecimalNumber? charFirstLine;
            // Each side has two forms: a twips measure and a character-unit number.
            // CreateIndentation turns each pair into a single optional Indentation.
            W.ReadIndElement( partManager,
                out start, out charStart, out end, out charEnd, out hanging,
                out charHanging, out firstLine, out charFirstLine );

            #endregion 

            ParagraphIndentationSettings indentationSettings = new ParagraphIndentationSettings();
            paragraphSettings.Indentation = indentationSettings;

            // Start and End are always assigned, even when both of their inputs are null.
            indentationSettings.Start = RichTextCommonPartHelpers.CreateIndentation( start, charStart );
            indentationSettings.End = RichTextCommonPartHelpers.CreateIndentation( end, charEnd );

            // Hanging wins over firstLine. If either hanging attribute is present, the firstLine
            // attributes are ignored even when the hanging pair produces no value. For example,
            // hanging=360 with firstLine=720 gives a hanging first-line indentation built from
            // 360.
            if ( hanging != null || charHanging != null )
            {
                // The true argument marks the first-line indentation as hanging.
                Indentation? indentation = RichTextCommonPartHelpers.CreateIndentation( hanging, charHanging );
                // Only set indentation if it has a value
                if ( indentation != null )
                    indentationSettings.FirstLine = new FirstLineIndentation( indentation.Value, true );
            }
            else if ( firstLine != null || charFirstLine != null )
            {
                // Reached only when no hanging attribute is present. The false argument marks a
                // positive first-line indent.
                Indentation? indentation = RichTextCommonPartHelpers.CreateIndentation( firstLine, charFirstLine );

                // Only set indentation if it has a value
                if ( indentation != null )
                    indentationSettings.FirstLine = new FirstLineIndentation( indentation.Value, false );
            }
        }
        #endregion // LoadIndElement

        #region LoadInsideHElement
        /// <summary>
        /// Stores the inside-horizontal border of a table or cell. The cell-border output is
        /// discarded, so this side never sets resolution flags.
        /// </summary>
        private static void LoadInsideHElement( XmlPartManagerBase partManager )
        {
            TableBorderSettingsBase borderSettings = partManager.ContextStack.Get<TableBorderSettingsBase>();
            if ( borderSettings == null )
                return;

            // Whether a TableCellNode is on the stack only shapes how ParseBorderValues treats the
            // border.
            bool isCellBorder = partManager.ContextStack.Get<TableCellNode>() != null;
            ST_Border border;
            ST_HexColor? borderColor;
            ST_ThemeColor? borderThemeColor;
            ST_UcharHexNumber? borderThemeTint, borderThemeShade;
            ST_EighthPointMeasure? borderWidth;
            ST_PointMeasure? borderSpacing;
            bool? borderShadow, borderFrame;
            W.ReadInsideHElement(
                partManager,
                out border, out borderColor, out borderThemeColor, out borderThemeTint, out borderThemeShade, out borderWidth, out borderSpacing,
                out borderShadow, out borderFrame );

            bool ignored;
            borderSettings.InsideHorizontal = RichTextCommonPartHelpers.ParseBorderValues(
                partManager,
                new BorderInfo( BorderSide.InsideHorizontal, isCellBorder ),
                border, borderColor, borderThemeColor, borderThemeTint, borderThemeShade, borderWidth, borderSpacing, out ignored );
        }
        #endregion // LoadInsideHElement

        #region LoadInsideVElement
        /// <summary>
        /// Same as the inside-horizontal loader, but the result goes to InsideVertical. No
        /// resolution flags are set.
        /// </summary>
        private static void LoadInsideVElement( XmlPartManagerBase partManager )
        {
            TableBorderSettingsBase borderSettings = partManager.ContextStack.Get<TableBorderSettingsBase>();
            if ( borderSettings == null )
                return;

            bool isCellBorder = partManager.ContextStack.Get<TableCellNode>() != null;
            ST_Border border;
            ST_HexColor? borderColor;
            ST_ThemeColor? borderThemeColor;
            ST_UcharHexNumber? borderThemeTint, borderThemeShade;
            ST_EighthPointMeasure? borderWidth;
            ST_PointMeasure? borderSpacing;
            bool? borderShadow, borderFrame;
            W.ReadInsideVElement(
                partManager,
                out border, out borderColor, out borderThemeColor, out borderThemeTint, out borderThemeShade, out borderWidth, out borderSpacing,
                out borderShadow, out borderFrame );

            bool ignored;
            borderSettings.InsideVertical = RichTextCommonPartHelpers.ParseBorderValues(
                partManager,
                new BorderInfo( BorderSide.InsideVertical, isCellBorder ),
                border, borderColor, borderThemeColor, borderThemeTint, borderThemeShade, borderWidth, borderSpacing, out ignored );
        }
        #endregion // LoadInsideVElement

        #region LoadBetweenElement
        /// <summary>
        /// Loads the border drawn between grouped paragraphs. It is passed to ParseBorderValues as
        /// an InsideHorizontal side and is never treated as a cell border.
        /// </summary>
        private static void LoadBetweenElement( XmlPartManagerBase partManager )
        {
            ParagraphBorderSettings paragraphBorderSettings = partManager.ContextStack.Get<ParagraphBorderSettings>();
            if ( paragraphBorderSettings == null )
                return;

            ST_Border border;
            ST_HexColor? borderColor;
            ST_ThemeColor? borderThemeColor;
            ST_UcharHexNumber? borderThemeTint, borderThemeShade;
            ST_EighthPointMeasure? borderWidth;
            ST_PointMeasure? borderSpacing;
            bool? borderShadow, borderFrame;
            W.ReadBetweenElement(
                partManager,
                out border, out borderColor, out borderThemeColor, out borderThemeTint, out borderThemeShade, out borderWidth, out borderSpacing,
                out borderShadow, out borderFrame );

            bool ignored;
            paragraphBorderSettings.Between = RichTextCommonPartHelpers.ParseBorderValues(
                partManager,
                new BorderInfo( BorderSide.InsideHorizontal, false ),
                border, borderColor, borderThemeColor, borderThemeTint, borderThemeShade, borderWidth, borderSpacing, out ignored );
        }
        #endregion // LoadBetweenElement

        #region LoadBidiElement
        /// <summary>
        /// Stores the paragraph's right-to-left direction.
        /// </summary>
        private static void LoadBidiElement( XmlPartManagerBase partManager )
        {
            ParagraphSettings paragraphSettings = partManager.ContextStack.Get<ParagraphSettings>();
            if ( paragraphSettings == null )
                return;

            bool rightToLeft;
            W.ReadBidiElement( partManager, out rightToLeft );

            paragraphSettings.RightToLeft = rightToLeft;
        }
        #endregion // LoadBidiElement

        #region LoadBidiVisualElement
        /// <summary>
        /// Table direction: true selects FlowDirection.RightToLeft and false selects LeftToRight,
        /// so the value is always set explicitly.
        /// </summary>
        private static void LoadBidiVisualElement( XmlPartManagerBase partManager )
        {
            TableSettings tableSettings = partManager.ContextStack.Get<TableSettings>();
            if ( tableSettings == null )
                return;

            bool isTableFlowDirectionRightToLeft;
            W.ReadBidiVisualElement( partManager, out isTableFlowDirectionRightToLeft );

            tableSettings.FlowDirection = isTableFlowDirectionRightToLeft ? System.Windows.FlowDirection.RightToLeft : System.Windows.FlowDirection.LeftToRight;
        }
        #endregion // LoadBidiVisualElement

        #endregion // Load Helpers

        #endregion // Methods
    }

    #endregion // RichTextCommonPartHelpers class
}
