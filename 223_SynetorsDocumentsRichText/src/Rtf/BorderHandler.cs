/*
 * Fills a caller-supplied tag action map with handlers for RTF border control words, so that any
 * interpreter able to hand out a current border can fill one in from tags. Each handler fetches
 * that border through GetCurrentBorderAllocated and sets exactly one property: a color from the
 * color table, a style, the spacing or the width. Style words write only BorderType, so a style
 * tag and a width tag on the same border combine in either order, while a later style tag replaces
 * an earlier one.
 */
using System;
using System.Collections.Generic;
using Itenso.Rtf;

namespace Synetors.Documents.RichText.Rtf
{
  internal static class BorderHandler
  {
    /// <summary>
    /// Entries are added with the indexer, so registering into a map that already holds one of
    /// these keys replaces that handler instead of throwing.
    /// </summary>
    public static void RegisterTagActions<TInterpreter>(Dictionary<string, Action<TInterpreter, Itenso.Rtf.IRtfTag>> m)
      where TInterpreter : InterpreterBase<TInterpreter>, IBorderInterpreter, new()
    {
      // The tag value is a color table index that GetColorInfo resolves, and the result replaces
      // any earlier Color on the current border.
      m["brdrcf"] = (i, t) => i.GetCurrentBorderAllocated().Color = i.GetColorInfo(t.ValueAsNumber);
      m["brdrdashdotstr"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotStroked;
      m["brdrdash"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Dashed;
      m["brdrdashsm"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashedSmall;
      m["brdrdashd"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotted;
      m["brdrdashdd"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DashDotDotted;
      m["brdrdot"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Dotted;
      m["brdrdb"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Double;
      m["brdrwavydb"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.DoubleWavy;
      m["brdrinset"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Inset;
      m["brdrnone"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.None;
      m["brdroutset"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Outset;
      m["brdrs"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Single;
      // The number is taken as twips, so \brsp20 gives 20 twips of spacing, which is one point.
      m["brsp"] = (i, t) => i.GetCurrentBorderAllocated().Spacing = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
      m["brdrth"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickStandard;
      m["brdrthtnlg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinSpaceAroundLarge;
      m["brdrthtnmg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinSpaceAroundMedium;
      m["brdrthtnsg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThickThinSpaceAroundSmall;
      m["brdrtnthlg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickSpaceAroundLarge;
      m["brdrtnthmg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickSpaceAroundMedium;
      m["brdrtnthsg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickSpaceAroundSmall;
      m["brdrtnthtnlg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinGradientLarge;
      m["brdrtnthtnmg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinGradientMedium;
      m["brdrtnthtnsg"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.ThinThickThinGradientSmall;
      m["brdremboss"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Embossed;
      m["brdrengrave"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Engraved;
      m["brdrtriple"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Triple;
      m["brdrwavy"] = (i, t) => i.GetCurrentBorderAllocated().BorderType = RichTextBorderType.Wavy;
      // The width is also read as twips, so \brdrw15 gives a 15 twip border, three quarters of a
      // point.
      m["brdrw"] = (i, t) => i.GetCurrentBorderAllocated().Size = new Extent(t.ValueAsNumber, ExtentUnitType.Twip);
    }
  }
}
