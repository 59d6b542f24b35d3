/*
 * Builds the table that turns RTF border control words into edits of the border the interpreter is
 * currently building. Every registered action fetches that border through
 * GetCurrentBorderAllocated and writes one property: the color looked up from the tag's number,
 * the style, the spacing or the width. All style words write the same BorderType property, so when
 * several arrive for one border, the last one read decides the style.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
    /// <summary>
    /// Holds no state; its only member adds lambdas to a dictionary that the caller owns.
    /// </summary>
    internal static class BorderHandler
    {
        /// <summary>
        /// The constraints let the lambdas call the border members on the concrete interpreter type
        /// without casts. Entries are set through the indexer, so a key already in the map is
        /// replaced rather than raising an exception. The twips scaling below divides by 20f, so
        /// the division is floating-point and small values such as 15 are not truncated to zero.
        /// </summary>
        public static void RegisterTagActions<TInterpreter>( Dictionary<string, Action<TInterpreter, IRtfTag>> m ) where TInterpreter : 
            InterpreterBase<TInterpreter>, IBorderInterpreter, new()
        {
            // The tag number goes to GetColorInfo, and whatever it returns becomes the border
            // color.
            m[ "brdrcf" ] = ( i, t ) => i.GetCurrentBorderAllocated().Color = i.GetColorInfo( t.ValueAsNumber );
            // From here on, each style word ignores the tag's number and only overwrites
            // BorderType.
            m[ "brdrdashdotstr" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotStrikethrough;
            m[ "brdrdash" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Dash;
            m[ "brdrdashsm" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashSmall;
            m[ "brdrdashd" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotHeavyBorder;
            m[ "brdrdashdd" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotDotHeavyBorder;
            m[ "brdrdot" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Dot;
            m[ "brdrdb" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Double;
            m[ "brdrwavydb" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DoubleWavy;
            m[ "brdrinset" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Inset;
            m[ "brdrnone" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.None;
            m[ "brdroutset" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Outset;
            m[ "brdrs" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Single;
            // The raw tag number is in twips and is scaled to points, e.g. "brsp20" yields an
            // Extent of 1 point.
            m[ "brsp" ] = ( i, t ) => i.GetCurrentBorderAllocated().Spacing = new Extent( t.ValueAsNumber / 20f, ExtentUnitType.Point );
            // In the thick/thin family below, the entries differ only in the enum value chosen for
            // each gap size.
            m[ "brdrth" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Thick;
            m[ "brdrthtnlg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinLargeGap;
            m[ "brdrthtnmg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinMedGap;
            m[ "brdrthtnsg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinSmallGap;
            m[ "brdrtnthlg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickLargeGap;
            m[ "brdrtnthmg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickMedGap;
            m[ "brdrtnthsg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickSmallGap;
            m[ "brdrtnthtnlg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinLargeGap;
            m[ "brdrtnthtnmg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinMedGap;
            m[ "brdrtnthtnsg" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinSmallGap;
            m[ "brdremboss" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Emboss;
            m[ "brdrengrave" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Engrave;
            m[ "brdrtriple" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Triple;
            // Like every style line, this replaces any style that an earlier word set on the same
            // border.
            m[ "brdrwavy" ] = ( i, t ) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Wavy;
            // Like brsp, the number is in twips and is scaled to points, e.g. "brdrw15" gives a
            // 0.75-point width.
            m[ "brdrw" ] = ( i, t ) => i.GetCurrentBorderAllocated().Size = new Extent( t.ValueAsNumber / 20f, ExtentUnitType.Point );
        }
    }
}
