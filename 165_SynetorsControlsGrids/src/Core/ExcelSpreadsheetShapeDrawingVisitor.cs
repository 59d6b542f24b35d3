/*
 * Renders worksheet shapes into WPF drawings as a visitor. SpreadsheetShapeDrawingContext.Draw
 * opens a drawing on a visual, sets its current rect, flip flags and drawing context, and then
 * sends the shape here through the shared Instance. Images are drawn with an optional fill and
 * outline behind them, and plain shapes go through ShapeGeometry. Shapes with text have their
 * paragraphs laid out inside the effective rect that the geometry reports. Groups call back into
 * Draw for each renderable child, so each child gets its own nested visual. Each visit returns
 * true once it has handled the shape; the image visit returns false when it drew nothing.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Grids.Primitives;
using Synetors.Documents.Excel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using DocumentsExcel = Synetors.Documents.Excel;

namespace Synetors.Controls.Grids.Core
{
    /// <summary>
    /// Holds no per-draw state; everything comes from the context argument, which is why one
    /// instance can be shared through Instance.
    /// </summary>
    internal class ExcelSpreadsheetShapeDrawingVisitor : WorksheetShapeVisitor<SpreadsheetShapeDrawingContext, bool>
    {
        internal static readonly WorksheetShapeVisitor<SpreadsheetShapeDrawingContext, bool> Instance = new ExcelSpreadsheetShapeDrawingVisitor();

        private ExcelSpreadsheetShapeDrawingVisitor()
            : base()
        {
        }

        public override bool VisitWorksheetImage(WorksheetImage value, SpreadsheetShapeDrawingContext argument)
        {
            // Only System.Drawing bitmaps are converted; any other image type, or a failed
            // conversion, skips drawing and returns false.
            if (value.Image is System.Drawing.Bitmap)
            {
                var img = SpreadsheetUtilities.ConvertToImageSource((System.Drawing.Bitmap)value.Image, value.PreferredFormat);
                if (null != img)
                {
                    var context = argument.CurrentDrawingContext;

                    // Fill and outline are drawn before the image, so they sit underneath it and
                    // show through where the bitmap is transparent.
                    if (value.CanHaveOutline || value.CanHaveFill)
                    {
                        var shapeFill = SpreadsheetUtilities.GetShapeFill(value);
                        var shapeOutline = SpreadsheetUtilities.GetShapeOutline(value);
                        var content = SpreadsheetUtilities.CreateShapeFillBrush(value.Worksheet, shapeFill);
                        var outline = SpreadsheetUtilities.CreateShapeOutlinePen(value.Worksheet, shapeOutline, 1);
                        var area = argument.CurrentRect;
                        if (null != outline)
                        {
                            // The rect grows by half the pen thickness so the centred stroke lies
                            // just outside the image area: with a 2-unit pen the rect grows by 1
                            // on each side, and the inner edge of the stroke lands on the original
                            // border. The rect is shrunk back before filling so the fill covers
                            // only the image area.
                            double halfW = outline.Thickness / 2;
                            area.Inflate(halfW, halfW);
                            context.DrawRectangle(null, outline, area);
                            area.Inflate(-halfW, -halfW);
                        }

                        if (null != content)
                        {
                            context.DrawRectangle(content, null, area);
                        }
                    }

                    // Freezing makes the WPF image source immutable before it is recorded into the
                    // drawing.
                    img.Freeze();

                    context.DrawImage(img, argument.CurrentRect);
                    return true;
                }
            }
            return false;
        }

        public override bool VisitWorksheetShape(WorksheetShape value, SpreadsheetShapeDrawingContext argument)
        {
            // ShapeGeometry draws the shape; the effective rect it returns is only needed when
            // text follows.
            DrawShape(value, argument);
            return true;
        }

        public override bool VisitWorksheetShapeGroup(WorksheetShapeGroupBase value, SpreadsheetShapeDrawingContext argument)
        {
            foreach (var shape in value.Shapes)
            {
                // Each child is drawn with no previous visual, so a fresh visual is built. Draw
                // saves and restores the context's current state around the nested visit, which is
                // why CurrentVisual still refers to this group's visual when the child is added.
                if (SpreadsheetUtilities.CanRenderShape(shape))
                {
                    var shv = argument.Draw(null, new SpreadsheetShape(shape), false);
                    argument.CurrentVisual.Children.Add(shv);
                }
            }
            return true;
        }

        public override bool VisitWorksheetShapeWithText(WorksheetShapeWithText value, SpreadsheetShapeDrawingContext argument)
        {
            // Text is laid out in the effective rect reported by the geometry, not in the full
            // shape bounds.
            var rect = DrawShape(value, argument);

            if (value.HasText)
            {
                var text = value.Text;
                var workbook = ((Sheet)value.Worksheet).Workbook;
                if (rect.Width > 0 && rect.Height > 0)
                {
                    var formattedLines = new List<MultilineFormattedText>();
                    double totalHeight = 0;
                    // When overflow is not allowed, lines that would be clipped are skipped, and
                    // vertical alignment is handled by the second branch below.
                    var noOverflow = !SpreadsheetUtilities.AllowOverflow(text);

                    foreach (var paragraph in text.Paragraphs)
                    {
                        IGTextAlignment ta;
                        // Distributed and ThaiDistributed share one mode, Justified and
                        // JustifiedLow both justify, and Left or any value not listed falls back
                        // to left alignment.
                        switch (paragraph.Alignment)
                        {
                            case HorizontalTextAlignment.Center:
                                ta = IGTextAlignment.Center;
                                break;
                            case HorizontalTextAlignment.Distributed:
                            case HorizontalTextAlignment.ThaiDistributed:
                                ta = IGTextAlignment.Distributed;
                                break;
                            case HorizontalTextAlignment.Justified:
                            case HorizontalTextAlignment.JustifiedLow:
                                ta = IGTextAlignment.Justify;
                                break;
                            case HorizontalTextAlignment.Right:
                                ta = IGTextAlignment.Right;
                                break;
                            case HorizontalTextAlignment.Left:
                            default:
                                ta = IGTextAlignment.Left;
                                break;
                        }

                        var renderCache = (WpfSpreadsheetRenderCache)argument.RenderCache;
                        // Uses the control's formatter when a WPF render cache exists and falls
                        // back to IGFormattedText.IdealTextFormatter otherwise.
                        var formatter = renderCache != null ? renderCache.Control.TextFormatter : IGFormattedText.IdealTextFormatter;
                        var src = new FormattedTextParagraphTextSource(workbook, paragraph, formatter);
                        // The first text run's properties become the paragraph's default
                        // properties, and every paragraph wraps at the effective rect's width.
                        var properties = src.GetTextRun(0).Properties;
                        var paragraphProperties = new IGTextParagraphProperties(FlowDirection.LeftToRight, properties, TextWrapping.Wrap, ta);
                        var para = new MultilineFormattedText(src, properties, paragraphProperties, rect.Width, src.Length, formatter);
                        para.SkipClippedLines = noOverflow;
                        totalHeight += para.Height;
                        formattedLines.Add(para);
                    }

                    var verticalAlignment = IGVerticalTextAlignment.Top;
                    // When the text fits, or overflow is allowed, the whole block moves by
                    // changing rect.Y. With Y 0, height 100 and 40 units of text, Bottom gives Y
                    // 60 and Center gives 0 + 50 - 20 = 30. Top and any other value keep Y.
                    if (totalHeight < rect.Height || noOverflow == false)
                    {
                        switch (text.VerticalAlignment)
                        {
                            case DocumentsExcel.VerticalTextAlignment.Bottom:
                                rect.Y = (rect.Bottom - totalHeight);
                                break;
                            case DocumentsExcel.VerticalTextAlignment.Center:
                                rect.Y = (rect.Top + rect.Height/2 - totalHeight/2);
                                break;
                        }
                    }
                    else if (formattedLines.Count == 1)
                    {
                        switch (text.VerticalAlignment)
                        {
                            case DocumentsExcel.VerticalTextAlignment.Bottom:
                                verticalAlignment = IGVerticalTextAlignment.Bottom;
                                break;
                            case DocumentsExcel.VerticalTextAlignment.Center:
                                verticalAlignment = IGVerticalTextAlignment.Center;
                                break;
                        }
                    }

                    // Exactly one flip in the visual's transform mirrors the glyphs. A horizontal
                    // mirror about the text rect's centre turns that reflection into a rotation,
                    // so the text is not drawn mirrored. With both flips the transform is already
                    // a 180-degree turn.
                    var needsFlip = argument.CurrentFlippedHorizontally != argument.CurrentFlippedVertically;
                    if (needsFlip)
                    {
                        argument.CurrentDrawingContext.PushTransform(new ScaleTransform(-1, 1, rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
                    }
                    foreach (var f in formattedLines)
                    {
                        double actualWidth;
                        f.Draw(argument.CurrentDrawingContext, null, rect, verticalAlignment, 1, 1, out actualWidth);
                        // Each paragraph starts where the previous one ended: with height 100 and
                        // paragraphs of 60 and 50, the second gets 40, then the height clamps to 0
                        // and any later paragraphs are not drawn.
                        rect.Y += f.Height;
                        rect.Height = Math.Max(rect.Height - f.Height, 0);
                        if (rect.Height == 0)
                            break;
                    }

                    if (needsFlip)
                    {
                        // This Pop balances the PushTransform above, so both must stay under the
                        // same condition.
                        argument.CurrentDrawingContext.Pop();
                    }
                }
            }
            return true;
        }

        private static Rect DrawShape(WorksheetShape value, SpreadsheetShapeDrawingContext argument)
        {
            var rect = argument.CurrentRect;
            Rect effectiveRect;
            // The geometry is drawn at the current rect's size and reports the inner area used for
            // text through effectiveRect.
            ShapeGeometry.Draw(argument.CurrentDrawingContext, rect.Width, rect.Height, value, out effectiveRect);
            return effectiveRect;
        }
    }
}
