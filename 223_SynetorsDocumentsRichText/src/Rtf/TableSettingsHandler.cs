/*
 * Turns RTF table control words into table, row and cell settings held by an interpreter.
 * RegisterTagActions fills a caller's dictionary, keyed by control word, with lambdas that take
 * the interpreter and the tag. Each lambda either sets one property on a settings object fetched
 * through the interpreter's GetCurrent…Allocated calls, or calls one of the extension methods
 * below. State that spans several tags lives on the interpreter: the current border, the row
 * half-gap extent, and a set of flags recording which cell margin sides still follow that half
 * gap. ResetTableRowSettings, bound to trowd, clears that state together with the current row and
 * table settings.
 */
using Synetors.Documents.RichText.Serialization;
using Itenso.Rtf;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Handles the setting up of tag and table settings handling methods. These methods are used by the RTF interpreter to build up
    /// table settings.
    /// </summary>
    internal static class TableSettingsHandler
    {
        /// <summary>
        /// This method can be called by derived interpreters to register table settings tag actions
        /// </summary>
        /// <typeparam name="TInterpreter">The interpreter type derived from InterpreterBase.</typeparam>
        /// <param name="dictionary">The tag action dictionary to add entries to.</param>
        public static void RegisterTagActions<TInterpreter>(Dictionary<string, Action<TInterpreter, IRtfTag>> dictionary) where TInterpreter : InterpreterBase<TInterpreter>, ITableSettingsInterpreter, new()
        {
            // Entries are written through the dictionary indexer, so a word that is already
            // present has its action replaced rather than raising an error. The alias is the same
            // dictionary object the caller passed in. Each lambda uses the tag only for its number
            // or toggle value.
            Dictionary<string, Action<TInterpreter, IRtfTag>> m = dictionary;

            // row settings

            m["trqc"] = (i, t) =>
                {
                    // The three trq words set the whole table's horizontal alignment. trql and
                    // trqr map to Start and End rather than to left and right values.
                    i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.Center;
                };

            m["trql"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.Start;
                };

            m["trqr"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().Alignment = TableAlignment.End;
                };

            m["trautofit"] = (i, t) =>
                {
                    // The tag's toggle value chooses between auto-fit and fixed layout.
                    // SetTableAutoFit describes the case in which auto-fit is skipped.
                    i.SetTableAutoFit(RtfUtilities.GetTogglePropertyValue(t));
                };

            m["trbrdrb"] = (i, t) =>
                {
                    // Each trbrdr word selects one table-level border side, creating the side if
                    // needed, and makes it the interpreter's current border. The h and v words
                    // select the inside horizontal and inside vertical lines.
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.Bottom);
                };

            m["trbrdrh"] = (i, t) =>
                {
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.InsideHorizontal);
                };

            m["trbrdrl"] = (i, t) =>
                {
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.Start);
                };

            m["trbrdrr"] = (i, t) =>
                {
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.End);
                };

            m["trbrdrt"] = (i, t) =>
                {
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.Top);
                };

            m["trbrdrv"] = (i, t) =>
                {
                    i.InitializeCurrentTableSettingsBorder(TableBorderSide.InsideVertical);
                };

            m["clvertalb"] = (i, t) =>
                {
                    // Cell vertical alignment is stored on the current cell settings. The
                    // ts-prefixed words further down set the same property to the same values.
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Bottom;
                };

            m["clvertalc"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Center;
                };

            m["clvertalt"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Top;
                };

            m["clbrdrb"] = (i, t) =>
                {
                    // Cell border words work like the table border ones but act on the current
                    // cell's border set. cldgll and cldglu select the two diagonals.
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Bottom);
                };

            m["cldgll"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.BottomLeftToTopRight);
                };

            m["cldglu"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.BottomRightToTopLeft);
                };

            m["clbrdrl"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Start);
                };

            m["brdrnil"] = (i, t) =>
                {
                    // brdrnil clears only the interpreter's current-border reference. A border
                    // already stored on a table or cell side stays in place.
                    i.SetCurrentBorder(null);
                };

            m["clbrdrr"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.End);
                };

            m["clbrdrt"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Top);
                };

            m["clFitText"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().FitText = true;
                };

            m["cltxlrtb"] = (i, t) =>
                {
                    // The five cltx words map one-to-one onto LineFlowDirection values. The words
                    // ending in v select the rotated variants.
                    i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.LeftToRightThenTopToBottom;
                };

            m["cltxlrtbv"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.LeftToRightThenTopToBottomRotated;
                };

            m["cltxbtlr"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.BottomToTopThenLeftToRight;
                };

            m["cltxtbrl"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.TopToBottomThenRightToLeft;
                };

            m["cltxtbrlv"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().FlowDirection = LineFlowDirection.TopToBottomThenRightToLeftRotated;
                };

            m["clhidemark"] = (i, t) =>
                {
                    // clhidemark and clFitText only switch their flag on. No word registered here
                    // switches either flag off again.
                    i.GetCurrentTableCellSettingsAllocated().HideMark = true;
                };

            m["clwWidth"] = (i, t) =>
                {
                    // Preferred cell width arrives as two tags, a number and a units code. Each
                    // handler updates only its own half of the cell's PreferredWidth.
                    i.SetTableCellPreferredWidth(t.ValueAsNumber);
                };

            m["clftsWidth"] = (i, t) =>
                {
                    i.SetTableCellPreferredWidthUnits(t.ValueAsNumber);
                };

            m["clpadb"] = (i, t) =>
                {
                    // Each side's cell padding is split between a value tag (clpad) and a units
                    // tag (clpadf). The units tag can overwrite the value or leave it alone; see
                    // SetTableCellSettingsMarginUnits.
                    i.SetTableCellSettingsMargin(TableCellMarginSide.Bottom, t.ValueAsNumber);
                };

            m["clpadfb"] = (i, t) =>
                {
                    i.SetTableCellSettingsMarginUnits(TableCellMarginSide.Bottom, t.ValueAsNumber);
                };

            m["clpadl"] = (i, t) =>
                {
                    i.SetTableCellSettingsMargin(TableCellMarginSide.Start, t.ValueAsNumber);
                };

            m["clpadfl"] = (i, t) =>
                {
                    i.SetTableCellSettingsMarginUnits(TableCellMarginSide.Start, t.ValueAsNumber);
                };

            m["clpadr"] = (i, t) =>
                {
                    i.SetTableCellSettingsMargin(TableCellMarginSide.End, t.ValueAsNumber);
                };

            m["clpadfr"] = (i, t) =>
                {
                    i.SetTableCellSettingsMarginUnits(TableCellMarginSide.End, t.ValueAsNumber);
                };

            m["clpadt"] = (i, t) =>
                {
                    i.SetTableCellSettingsMargin(TableCellMarginSide.Top, t.ValueAsNumber);
                };

            m["clpadft"] = (i, t) =>
                {
                    i.SetTableCellSettingsMarginUnits(TableCellMarginSide.Top, t.ValueAsNumber);
                };

            m["clcbpat"] = (i, t) =>
                {
                    // clcbpat and clcfpat carry a color-table index. GetColorInfo resolves that
                    // index before the color is stored as the cell shading background or pattern
                    // color.
                    i.SetTableCellShadingBackground(i.GetColorInfo(t.ValueAsNumber));
                };

            m["clbgbdiag"] = (i, t) =>
                {
                    // Each clbg word names a fixed hatch pattern. The words containing dcross map
                    // to trellis patterns, the plain cross words map to grid patterns, and dk
                    // selects the dark variant.
                    i.SetTableCellShadingPattern(ShadingPattern.LightUpwardDiagonal);
                };

            m["clbgcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightGrid);
                };

            m["clbgdkbdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkUpwardDiagonal);
                };

            m["clbgdkcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkGrid);
                };

            m["clbgdkdcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkTrellis);
                };

            m["clbgdkfdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkDownwardDiagonal);
                };

            m["clbgdkhoriz"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkHorizontal);
                };

            m["clbgdkvert"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkVertical);
                };

            m["clbgdcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightTrellis);
                };

            m["clbgfdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightDownwardDiagonal);
                };

            m["clbghoriz"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightHorizontal);
                };

            m["clshdrawnil"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.Clear);
                };

            m["clcfpat"] = (i, t) =>
                {
                    i.SetTableCellShadingPatternColor(i.GetColorInfo(t.ValueAsNumber));
                };

            m["clshdng"] = (i, t) =>
                {
                    // clshdng carries a percentage, which RtfUtilities converts into a
                    // ShadingPattern before it goes through the same pattern setter as the named
                    // hatches.
                    i.SetTableCellShadingPattern(RtfUtilities.GetShadingPercentPropertyValue(t));
                };

            m["clbgvert"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightVertical);
                };

            // Chained assignment stores one lambda under all four side words. All four write the
            // single table-wide CellSpacing, so the last trspd tag in a row decides the value,
            // whatever its side.
            m["trspdb"] = m["trspdl"] = m["trspdr"] = m["trspdt"] = (i, t) =>
                {
                    i.SetTableCellSpacing(t.ValueAsNumber);
                };

            // The four units words also share one lambda. See SetTableCellSpacingUnits for the
            // only code that has an effect.
            m["trspdfb"] = m["trspdfl"] = m["trspdfr"] = m["trspdft"] = (i, t) =>
                {
                    i.SetTableCellSpacingUnits(t.ValueAsNumber);
                };

            m["clvmrg"] = (i, t) =>
                {
                    // clvmgf marks the first cell of a vertically merged range. clvmrg marks a
                    // cell that continues the range above it.
                    i.GetCurrentTableCellSettingsAllocated().VerticalMerge = TableCellVerticalMerge.Continue;
                };

            m["clvmgf"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().VerticalMerge = TableCellVerticalMerge.First;
                };

            m["tblind"] = (i, t) =>
                {
                    // tblind stores the indent in twips. tblindtype can then clear it or supply a
                    // zero default.
                    i.SetTableIndent(t.ValueAsNumber);
                };

            m["tblindtype"] = (i, t) =>
                {
                    i.SetTableIndentUnits(t.ValueAsNumber);
                };

            m["tdfrmtxtBottom"] = (i, t) =>
                {
                    // The tdfrmtxt, tpos, tph and tpv words all write into the floating settings
                    // of the current table. Every distance is stored in twips exactly as given.
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().BottomFromText = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tposxc"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Center;
                };

            m["tposxi"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Inside;
                };

            m["tposxl"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Left;
                };

            m["tposxo"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Outside;
                };

            m["tposxr"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAlignment = TextFrameHorizontalAlignment.Right;
                };

            m["tphcol"] = (i, t) =>
                {
                    // tphcol maps to TextFrameAnchor.Text, the same anchor that tpvpara uses in
                    // the vertical direction.
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Text;
                };

            m["tphmrg"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Margin;
                };

            m["tphpg"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().HorizontalAnchor = TextFrameAnchor.Page;
                };

            m["tdfrmtxtLeft"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().LeftFromText = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tabsnoovrlp"] = (i, t) =>
                {
                    // The value is inverted because tabsnoovrlp forbids overlap. A true toggle
                    // therefore stores AllowOverlap as false.
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().AllowOverlap = !RtfUtilities.GetTogglePropertyValue(t);
                };

            m["tdfrmtxtRight"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().RightFromText = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tposx"] = m["tposnegx"] = (i, t) =>
                {
                    // tposx and tposnegx share one action and store the tag's number unchanged.
                    // tposy and tposnegy below do the same for Y.
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().X = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tposy"] = m["tposnegy"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().Y = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tdfrmtxtTop"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().TopFromText = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
                };

            m["tposyb"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Bottom;
                };

            m["tposyc"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Center;
                };

            m["tposyil"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Inline;
                };

            m["tposyin"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Inside;
                };

            m["tposyout"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Outside;
                };

            m["tposyt"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAlignment = TextFrameVerticalAlignment.Top;
                };

            m["tpvmrg"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Margin;
                };

            m["tpvpg"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Page;
                };

            m["tpvpara"] = (i, t) =>
                {
                    i.GetCurrentTableSettingsAllocated().GetFloatingSettingsAllocated().VerticalAnchor = TextFrameAnchor.Text;
                };

            m["ltrrow"] = (i, t) =>
                {
                    // Row flow direction is kept on the interpreter itself, not in the row or
                    // table settings. ResetTableRowSettings therefore leaves it unchanged.
                    i.CurrentTableRowFlowDirection = FlowDirection.LeftToRight;
                };

            m["trwWidth"] = (i, t) =>
                {
                    // Table preferred width uses the same value-and-units split as cell width. The
                    // units stored here also decide whether trautofit takes effect.
                    i.SetTablePreferredWidth(t.ValueAsNumber);
                };

            m["trftsWidth"] = (i, t) =>
                {
                    i.SetTablePreferredWidthUnits(t.ValueAsNumber);
                };

            m["rtlrow"] = (i, t) =>
                {
                    i.CurrentTableRowFlowDirection = FlowDirection.RightToLeft;
                };

            m["trwWidthA"] = (i, t) =>
                {
                    // trwWidthA and trwWidthB size the empty areas after and before the row's
                    // cells. Each has its own separate units tag.
                    i.SetTableRowAfterWidth(t.ValueAsNumber);
                };

            m["trftsWidthA"] = (i, t) =>
                {
                    i.SetTableRowAfterWidthUnits(t.ValueAsNumber);
                };

            m["trwWidthB"] = (i, t) =>
                {
                    i.SetTableRowBeforeWidth(t.ValueAsNumber);
                };

            m["trftsWidthB"] = (i, t) =>
                {
                    i.SetTableRowBeforeWidthUnits(t.ValueAsNumber);
                };

            m["trowd"] = (i, t) =>
                {
                    // trowd begins a new row definition, so the per-row state collected for the
                    // previous row is dropped here.
                    i.ResetTableRowSettings();
                };

            m["trgaph"] = (i, t) =>
                {
                    // trgaph seeds all four default cell margins of the table from one number; see
                    // SetTableRowHalfGapTwips.
                    i.SetTableRowHalfGapTwips(t.ValueAsNumber);
                };

            m["trrh"] = (i, t) =>
                {
                    i.SetTableRowHeight(t.ValueAsNumber);
                };

            m["trkeep"] = (i, t) =>
                {
                    // trkeep only ever clears AllowSplit. Nothing registered here sets it back to
                    // true.
                    i.GetCurrentTableRowSettingsAllocated().AllowSplit = false;
                };

            m["trpaddb"] = (i, t) =>
                {
                    // The trpadd words set the table-wide default cell margins. They pair value
                    // and units the same way clpad does, but store into the table settings' cell
                    // margins instead of the current cell's.
                    i.SetTableSettingsCellMargin(TableCellMarginSide.Bottom, t.ValueAsNumber);
                };

            m["trpaddfb"] = (i, t) =>
                {
                    i.SetTableSettingsCellMarginUnits(TableCellMarginSide.Bottom, t.ValueAsNumber);
                };

            m["trpaddl"] = (i, t) =>
                {
                    i.SetTableSettingsCellMargin(TableCellMarginSide.Start, t.ValueAsNumber);
                };

            m["trpaddfl"] = (i, t) =>
                {
                    i.SetTableSettingsCellMarginUnits(TableCellMarginSide.Start, t.ValueAsNumber);
                };

            m["trpaddr"] = (i, t) =>
                {
                    i.SetTableSettingsCellMargin(TableCellMarginSide.End, t.ValueAsNumber);
                };

            m["trpaddfr"] = (i, t) =>
                {
                    i.SetTableSettingsCellMarginUnits(TableCellMarginSide.End, t.ValueAsNumber);
                };

            m["trpaddt"] = (i, t) =>
                {
                    i.SetTableSettingsCellMargin(TableCellMarginSide.Top, t.ValueAsNumber);
                };

            m["trpaddft"] = (i, t) =>
                {
                    i.SetTableSettingsCellMarginUnits(TableCellMarginSide.Top, t.ValueAsNumber);
                };

            m["tsvertalb"] = (i, t) =>
                {
                    // The ts words set the same cell properties as their cl counterparts. tsbrdrh
                    // and tsbrdrv also reach the inside horizontal and inside vertical cell border
                    // sides, which no cl word here selects.
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Bottom;
                };

            m["tsvertalc"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Center;
                };

            m["tsvertalt"] = (i, t) =>
                {
                    i.GetCurrentTableCellSettingsAllocated().VerticalAlignment = TableCellVerticalAlignment.Top;
                };

            m["tsbrdrb"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Bottom);
                };

            m["tsbrdrdgr"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.BottomLeftToTopRight);
                };

            m["tsbrdrdgl"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.BottomRightToTopLeft);
                };

            m["tsbrdrh"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.InsideHorizontal);
                };

            m["tsbrdrl"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Start);
                };

            m["tsbrdrr"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.End);
                };

            m["tsbrdrt"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.Top);
                };

            m["tsbrdrv"] = (i, t) =>
                {
                    i.InitializeCurrentTableCellSettingsBorder(TableCellBorderSide.InsideVertical);
                };

            m["tsnowrap"] = (i, t) =>
                {
                    // tsnowrap turns cell wrapping off. No word registered here turns it back on.
                    i.GetCurrentTableCellSettingsAllocated().Wrap = false;
                };

            m["tscellcbpat"] = (i, t) =>
                {
                    // The style shading words mirror the clcbpat, clbg, clcfpat and clshdng group
                    // and call the same helpers.
                    i.SetTableCellShadingBackground(i.GetColorInfo(t.ValueAsNumber));
                };

            m["tsbgbdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightUpwardDiagonal);
                };

            m["tsbgcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightGrid);
                };

            m["tsbgdkbdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkUpwardDiagonal);
                };

            m["tsbgdkcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkGrid);
                };

            m["tsbgdkdcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkTrellis);
                };

            m["tsbgdkfdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkDownwardDiagonal);
                };

            m["tsbgdkhor"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkHorizontal);
                };

            m["tsbgdkvert"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.DarkVertical);
                };

            m["tsbgdcross"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightTrellis);
                };

            m["tsbgfdiag"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightDownwardDiagonal);
                };

            m["tsbghoriz"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightHorizontal);
                };

            m["tscellcfpat"] = (i, t) =>
                {
                    i.SetTableCellShadingPatternColor(i.GetColorInfo(t.ValueAsNumber));
                };

            m["tscellpct"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(RtfUtilities.GetShadingPercentPropertyValue(t));
                };

            m["tsbgvert"] = (i, t) =>
                {
                    i.SetTableCellShadingPattern(ShadingPattern.LightVertical);
                };

            m["tbllkhdrcols"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    // The tbllkhdr and tbllklast words OR one flag into the table's area usage set
                    // and leave the other bits untouched, so several can combine. For example,
                    // tbllkhdrrows followed by tbllklastcol leaves both FirstRow and LastColumn
                    // set.
                    tableSettings.AreaUsageFlags |= TableAreaSettingsUsageFlags.FirstColumn;
                };

            m["tbllkhdrrows"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    tableSettings.AreaUsageFlags |= TableAreaSettingsUsageFlags.FirstRow;
                };

            m["tbllklastcol"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    tableSettings.AreaUsageFlags |= TableAreaSettingsUsageFlags.LastColumn;
                };

            m["tbllklastrow"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    tableSettings.AreaUsageFlags |= TableAreaSettingsUsageFlags.LastRow;
                };

            m["tbllknocolband"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    // The no-band words clear a single bit with and-not instead of setting one.
                    // Every other flag keeps its value.
                    tableSettings.AreaUsageFlags &= ~TableAreaSettingsUsageFlags.BandedColumns;
                };

            m["tbllknorowband"] = (i, t) =>
                {
                    TableSettings tableSettings = i.GetCurrentTableSettingsAllocated();

                    tableSettings.AreaUsageFlags &= ~TableAreaSettingsUsageFlags.BandedRows;
                };
        }

        /// <summary>
        /// Makes one cell border side the current border, creating the cell's border set and that
        /// side's RichTextBorder only when they are absent. A second tag for the same side reuses
        /// the existing object, so values already on it are kept and later changes amend it.
        /// </summary>
        public static void InitializeCurrentTableCellSettingsBorder(this ITableSettingsInterpreter interpreter, TableCellBorderSide side)
        {
            TableCellSettings tableCellSettings = interpreter.GetCurrentTableCellSettingsAllocated();
            if (tableCellSettings.Borders == null)
            {
                tableCellSettings.Borders = new TableCellBorderSettings();
            }
            TableCellBorderSettings borders = tableCellSettings.Borders;
            RichTextBorder border = borders.GetBorderSide(side);
            if (border == null)
            {
                border = new RichTextBorder();
                borders.SetBorderSide(side, border);
            }
            // The border becomes current whether it was just created or already existed.
            interpreter.SetCurrentBorder(border);
        }

        /// <summary>
        /// Table-level counterpart of the method above. It works on the current table settings'
        /// TableBorderSettings and uses TableBorderSide values, which include the inside horizontal
        /// and inside vertical sides.
        /// </summary>
        public static void InitializeCurrentTableSettingsBorder(this ITableSettingsInterpreter interpreter, TableBorderSide side)
        {
            TableSettings tableSettings = interpreter.GetCurrentTableSettingsAllocated();
            if (tableSettings.Borders == null)
            {
                tableSettings.Borders = new TableBorderSettings();
            }
            TableBorderSettings borders = tableSettings.Borders;
            RichTextBorder border = borders.GetBorderSide(side);
            if (border == null)
            {
                border = new RichTextBorder();
                borders.SetBorderSide(side, border);
            }
            interpreter.SetCurrentBorder(border);
        }

        /// <summary>
        /// Bound to trowd. Drops the current border, the half-gap extent, the flags for sides that
        /// follow the half gap, and the interpreter's references to the current row and table
        /// settings. It does not touch CurrentTableRowFlowDirection or the current cell settings.
        /// </summary>
        public static void ResetTableRowSettings(this ITableSettingsInterpreter interpreter)
        {
            interpreter.SetCurrentBorder(null);
            interpreter.CurrentTableCellMarginsUsingRowHalfGap = TableCellMarginSide.None;
            interpreter.CurrentTableRowHalfGapExtent = null;
            interpreter.CurrentTableRowSettings = null;
            interpreter.CurrentTableSettings = null;
        }

        /// <summary>
        /// A false value always gives FixedWidth. A true value gives AutoFit unless the table
        /// already has a preferred width in Percentage or NormalWidth units, in which case
        /// TableLayout is left exactly as it was.
        /// </summary>
        public static void SetTableAutoFit(this ITableSettingsInterpreter interpreter, bool value)
        {
            TableSettings tableSettings = interpreter.GetCurrentTableSettingsAllocated();
            if (value)
            {
                // The check reads PreferredWidth as it stands when trautofit arrives. For example,
                // trftsWidth setting percentage units followed by trautofit1 keeps the layout,
                // whereas trautofit1 before any width tag always yields AutoFit.
                if (tableSettings.PreferredWidth != null)
                {
                    TableExtentUnitType preferredWidthUnitType = tableSettings.PreferredWidth.Value.UnitType;
                    if (preferredWidthUnitType == TableExtentUnitType.Percentage || preferredWidthUnitType == TableExtentUnitType.NormalWidth)
                    {
                        return;
                    }
                }
                tableSettings.TableLayout = TableLayout.AutoFit;
            }
            else
            {
                tableSettings.TableLayout = TableLayout.FixedWidth;
            }
        }

        public static void SetTableCellPreferredWidth(this ITableSettingsInterpreter interpreter, int width)
        {
            TableCellSettings tableCellSettings = interpreter.GetCurrentTableCellSettingsAllocated();
            // UpdateCurrentExtentValue is applied to the existing width and its result is assigned
            // back. Only the number changes here; the units come from
            // SetTableCellPreferredWidthUnits.
            tableCellSettings.PreferredWidth = tableCellSettings.PreferredWidth.UpdateCurrentExtentValue(width);
        }

        public static void SetTableCellPreferredWidthUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            TableCellSettings tableCellSettings = interpreter.GetCurrentTableCellSettingsAllocated();
            // The units code is merged into the existing width the same way, leaving the number as
            // the value tag stored it.
            tableCellSettings.PreferredWidth = tableCellSettings.PreferredWidth.UpdateCurrentExtentUnitType(unitType);
        }

        /// <summary>
        /// Stores one side of the current cell's padding in twips. It then clears that side's bit
        /// in the half-gap flag set, so a later units code 3 for that side keeps this value instead
        /// of zeroing it.
        /// </summary>
        public static void SetTableCellSettingsMargin(this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int twips)
        {
            TableCellMargins margins = interpreter.GetCurrentTableCellSettingsAllocated().GetMarginsAllocated();
            Extent extent = new Extent(twips, ExtentUnitType.Twip);
            // The switch stores a value only when cellMarginSide names a single side. Any other
            // value leaves margins unchanged, but the bit clearing below still runs for every bit
            // it carries.
            switch (cellMarginSide)
            {
                case TableCellMarginSide.Start:
                    margins.Start = extent;
                    break;
                case TableCellMarginSide.Top:
                    margins.Top = extent;
                    break;
                case TableCellMarginSide.End:
                    margins.End = extent;
                    break;
                case TableCellMarginSide.Bottom:
                    margins.Bottom = extent;
                    break;
                case TableCellMarginSide.Start | TableCellMarginSide.Top:
                    break;
            }
            // this side no longer takes its margin from the row half gap
            interpreter.CurrentTableCellMarginsUsingRowHalfGap &= ~cellMarginSide;
        }

        /// <summary>
        /// Unit code 0 copies the row half-gap extent into the side and marks the side as following
        /// the gap. Code 3 zeroes the side only if it still follows the gap. Any other code leaves
        /// the extent null, and the method returns with margins unchanged.
        /// </summary>
        public static void SetTableCellSettingsMarginUnits(this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int unitType)
        {
            TableCellMargins margins = interpreter.GetCurrentTableCellSettingsAllocated().GetMarginsAllocated();
            Extent? extent = null;
            switch (unitType)
            {
                case 0:
                    // t_trgaph
                    extent = interpreter.CurrentTableRowHalfGapExtent;
                    // The bit is set even when CurrentTableRowHalfGapExtent is null, for example
                    // when no trgaph has appeared since the last trowd. In that case the method
                    // returns below without storing anything.
                    interpreter.CurrentTableCellMarginsUsingRowHalfGap |= cellMarginSide;
                    break;
                case 3:
                    // t_tlmargin
                    if ((interpreter.CurrentTableCellMarginsUsingRowHalfGap & cellMarginSide) == cellMarginSide)
                    {
                        // Example: trgaph108 flags all sides. A clpadfl3 with no clpadl before it
                        // finds Start still flagged, so it stores 0 twips there and clears the
                        // flag. If clpadl50 came first, the flag is already clear and Start stays
                        // at 50. These flags are shared with the table-level margin methods.
                        extent = new Extent(0, ExtentUnitType.Twip);
                        interpreter.CurrentTableCellMarginsUsingRowHalfGap &= ~cellMarginSide;
                    }
                    break;
            }
            if (extent == null)
            {
                return;
            }

            switch (cellMarginSide)
            {
                case TableCellMarginSide.Start:
                    margins.Start = extent;
                    break;
                case TableCellMarginSide.Top:
                    margins.Top = extent;
                    break;
                case TableCellMarginSide.End:
                    margins.End = extent;
                    break;
                case TableCellMarginSide.Bottom:
                    margins.Bottom = extent;
                    break;
                case TableCellMarginSide.Start | TableCellMarginSide.Top:
                    break;
            }
        }

        /// <summary>
        /// Gives RtfUtilities a getter and a setter for the current cell's Shading, so the helper
        /// reads and replaces it without knowing where it lives. Each delegate fetches the cell
        /// settings again when called rather than holding on to one object.
        /// </summary>
        public static void SetTableCellShadingBackground(this ITableSettingsInterpreter interpreter, ColorInfo background)
        {
            RtfUtilities.SetShadingBackground(background,
                delegate
                {
                    return interpreter.GetCurrentTableCellSettingsAllocated().Shading;
                },
                delegate(Shading s)
                {
                    interpreter.GetCurrentTableCellSettingsAllocated().Shading = s;
                });
        }

        /// <summary>
        /// Pattern counterpart of the method above. The pattern is nullable because the percentage
        /// conversion for clshdng and tscellpct is passed through here as well as the named hatch
        /// patterns.
        /// </summary>
        public static void SetTableCellShadingPattern(this ITableSettingsInterpreter interpreter, ShadingPattern? pattern)
        {
            RtfUtilities.SetShadingPattern(pattern,
                delegate
                {
                    return interpreter.GetCurrentTableCellSettingsAllocated().Shading;
                },
                delegate(Shading s)
                {
                    interpreter.GetCurrentTableCellSettingsAllocated().Shading = s;
                });
        }

        /// <summary>
        /// Pattern-color counterpart. It uses the same delegate pair, so background, pattern and
        /// pattern color all end up in the one Shading value of the current cell.
        /// </summary>
        public static void SetTableCellShadingPatternColor(this ITableSettingsInterpreter interpreter, ColorInfo patternColor)
        {
            RtfUtilities.SetShadingPatternColor(patternColor,
                delegate
                {
                    return interpreter.GetCurrentTableCellSettingsAllocated().Shading;
                },
                delegate(Shading s)
                {
                    interpreter.GetCurrentTableCellSettingsAllocated().Shading = s;
                });
        }

        /// <summary>
        /// One extent covers all sides, and every trspd side word calls this method, so the most
        /// recent value wins.
        /// </summary>
        public static void SetTableCellSpacing(this ITableSettingsInterpreter interpreter, int twips)
        {
            interpreter.GetCurrentTableSettingsAllocated().CellSpacing = new Extent(twips, ExtentUnitType.Twip);
        }

        /// <summary>
        /// Only units code 0 has an effect: it removes any spacing stored so far. A value tag
        /// arriving after a units 0 tag still stores its extent, because the two tags act
        /// independently.
        /// </summary>
        public static void SetTableCellSpacingUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            switch (unitType)
            {
                case 0:
                    interpreter.GetCurrentTableSettingsAllocated().CellSpacing = null;
                    break;
            }
        }

        /// <summary>
        /// The indent is stored in twips as given. tblindtype can later clear it or keep it.
        /// </summary>
        public static void SetTableIndent(this ITableSettingsInterpreter interpreter, int indent)
        {
            interpreter.GetCurrentTableSettingsAllocated().TableIndent = new Extent(indent, ExtentUnitType.Twip);
        }

        /// <summary>
        /// Code 0 drops the indent. Code 3 makes sure an indent exists, falling back to 0 twips
        /// only when none is set; for example, tblind200 then tblindtype3 keeps 200, while
        /// tblindtype3 alone gives 0. Any other code changes nothing.
        /// </summary>
        public static void SetTableIndentUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            TableSettings tableSettings = interpreter.GetCurrentTableSettingsAllocated();
            switch (unitType)
            {
                case 0:
                    tableSettings.TableIndent = null;
                    break;
                case 3:
                    if (tableSettings.TableIndent == null)
                    {
                        tableSettings.TableIndent = new Extent(0, ExtentUnitType.Twip);
                    }
                    break;
            }
        }

        public static void SetTablePreferredWidth(this ITableSettingsInterpreter interpreter, int width)
        {
            TableSettings tableSettings = interpreter.GetCurrentTableSettingsAllocated();
            // Same value-and-units update as for cell width. TableSettings.PreferredWidth is
            // nullable, which SetTableAutoFit relies on when it checks for a width.
            tableSettings.PreferredWidth = tableSettings.PreferredWidth.UpdateCurrentExtentValue(width);
        }

        public static void SetTablePreferredWidthUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            TableSettings tableSettings = interpreter.GetCurrentTableSettingsAllocated();
            // The unit type stored here is the one SetTableAutoFit tests for Percentage or
            // NormalWidth.
            tableSettings.PreferredWidth = tableSettings.PreferredWidth.UpdateCurrentExtentUnitType(unitType);
        }

        public static void SetTableRowAfterWidth(this ITableSettingsInterpreter interpreter, int width)
        {
            TableRowSettings tableRowSettings = interpreter.GetCurrentTableRowSettingsAllocated();
            // Width of the empty area after the row's last cell. The number and the units arrive
            // in separate tags, and each one updates its own half.
            tableRowSettings.TrailingEmptyAreaPreferredWidth = tableRowSettings.TrailingEmptyAreaPreferredWidth.UpdateCurrentExtentValue(width);
        }

        public static void SetTableRowAfterWidthUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            TableRowSettings tableRowSettings = interpreter.GetCurrentTableRowSettingsAllocated();
            tableRowSettings.TrailingEmptyAreaPreferredWidth = tableRowSettings.TrailingEmptyAreaPreferredWidth.UpdateCurrentExtentUnitType(unitType);
        }

        public static void SetTableRowBeforeWidth(this ITableSettingsInterpreter interpreter, int width)
        {
            TableRowSettings tableRowSettings = interpreter.GetCurrentTableRowSettingsAllocated();
            // Width of the empty area before the row's first cell, handled the same way as the
            // trailing area above.
            tableRowSettings.LeadingEmptyAreaPreferredWidth = tableRowSettings.LeadingEmptyAreaPreferredWidth.UpdateCurrentExtentValue(width);
        }

        public static void SetTableRowBeforeWidthUnits(this ITableSettingsInterpreter interpreter, int unitType)
        {
            TableRowSettings tableRowSettings = interpreter.GetCurrentTableRowSettingsAllocated();
            tableRowSettings.LeadingEmptyAreaPreferredWidth = tableRowSettings.LeadingEmptyAreaPreferredWidth.UpdateCurrentExtentUnitType(unitType);
        }

        /// <summary>
        /// Sets every default cell margin of the table to the same twips value, marks all four
        /// sides as following the half gap, and keeps the extent for later units code 0 tags. For
        /// example, trgaph108 gives 108 twips on each side until a trpadd or clpad value replaces
        /// one. Any trpadd values stored earlier in the row are overwritten.
        /// </summary>
        public static void SetTableRowHalfGapTwips(this ITableSettingsInterpreter interpreter, int twips)
        {
            // Every side gets the same Extent instance, built once from the single twips value.
            TableCellMargins margins = interpreter.GetCurrentTableSettingsAllocated().GetCellMarginsAllocated();
            Extent extent = new Extent(twips, ExtentUnitType.Twip);
            margins.Start = extent;
            margins.Top = extent;
            margins.End = extent;
            margins.Bottom = extent;
            interpreter.CurrentTableCellMarginsUsingRowHalfGap = TableCellMarginSide.Start | TableCellMarginSide.Top | TableCellMarginSide.End | TableCellMarginSide.Bottom;
            interpreter.CurrentTableRowHalfGapExtent = extent;
        }

        public static void SetTableRowHeight(this ITableSettingsInterpreter interpreter, int height)
        {
            TableRowSettings tableRowSettings = interpreter.GetCurrentTableRowSettingsAllocated();
            Extent? extent;
            ExtentRule extentRule;
            // GetExtentAndRule derives an extent and an ExtentRule from the raw trrh number. When
            // no extent comes back, a default Extent is stored together with the rule.
            RtfUtilities.GetExtentAndRule(height, out extent, out extentRule);
            tableRowSettings.Height = new TableRowHeight(extent ?? new Extent(), extentRule);
        }

        /// <summary>
        /// Table-level counterpart of SetTableCellSettingsMargin. It writes into the table
        /// settings' default cell margins and clears the same shared half-gap bits.
        /// </summary>
        public static void SetTableSettingsCellMargin(this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int twips)
        {
            TableCellMargins margins = interpreter.GetCurrentTableSettingsAllocated().GetCellMarginsAllocated();
            Extent extent = new Extent(twips, ExtentUnitType.Twip);
            switch (cellMarginSide)
            {
                case TableCellMarginSide.Start:
                    margins.Start = extent;
                    break;
                case TableCellMarginSide.Top:
                    margins.Top = extent;
                    break;
                case TableCellMarginSide.End:
                    margins.End = extent;
                    break;
                case TableCellMarginSide.Bottom:
                    margins.Bottom = extent;
                    break;
                case TableCellMarginSide.Start | TableCellMarginSide.Top:
                    break;
            }
            // this side no longer takes its margin from the row half gap
            interpreter.CurrentTableCellMarginsUsingRowHalfGap &= ~cellMarginSide;
        }

        /// <summary>
        /// Table-level counterpart of SetTableCellSettingsMarginUnits. Because the half-gap flags
        /// are shared, a clpad value on a side also stops a later trpaddf code 3 from zeroing that
        /// side's table default, and the reverse holds too.
        /// </summary>
        public static void SetTableSettingsCellMarginUnits(this ITableSettingsInterpreter interpreter, TableCellMarginSide cellMarginSide, int unitType)
        {
            TableCellMargins margins = interpreter.GetCurrentTableSettingsAllocated().GetCellMarginsAllocated();
            Extent? extent = null;
            switch (unitType)
            {
                case 0:
                    // t_trgaph
                    extent = interpreter.CurrentTableRowHalfGapExtent;
                    interpreter.CurrentTableCellMarginsUsingRowHalfGap |= cellMarginSide;
                    break;
                case 3:
                    // t_tlmargin
                    if ((interpreter.CurrentTableCellMarginsUsingRowHalfGap & cellMarginSide) == cellMarginSide)
                    {
                        // The zero extent replaces the half-gap value for this side only. Clearing
                        // the flag means a second code 3 tag for the same side will not store
                        // anything again.
                        extent = new Extent(0, ExtentUnitType.Twip);
                        interpreter.CurrentTableCellMarginsUsingRowHalfGap &= ~cellMarginSide;
                    }
                    break;
            }
            if (extent == null)
            {
                return;
            }

            switch (cellMarginSide)
            {
                case TableCellMarginSide.Start:
                    margins.Start = extent;
                    break;
                case TableCellMarginSide.Top:
                    margins.Top = extent;
                    break;
                case TableCellMarginSide.End:
                    margins.End = extent;
                    break;
                case TableCellMarginSide.Bottom:
                    margins.Bottom = extent;
                    break;
                case TableCellMarginSide.Start | TableCellMarginSide.Top:
                    break;
            }
        }
    }
}
