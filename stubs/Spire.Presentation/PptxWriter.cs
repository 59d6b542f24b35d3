// Stand-in for Spire.Presentation (not served): writes a presentation as a .pptx package with
// DocumentFormat.OpenXml (one master, layout and theme; text shapes, tables and bar charts).
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Spire.Presentation.Charts;
using Spire.Presentation.Drawing;

namespace Spire.Presentation
{
    internal static class PptxWriter
    {
        private const string Ns = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string EmptyTree = "<p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>";
        private const string MediumStyle2Accent1 = "{5C22544A-7EE6-4342-B048-85BDC9FD1C3A}";

        public static void Write(Presentation presentation, string file)
        {
            using (var document = PresentationDocument.Create(file, PresentationDocumentType.Presentation))
            {
                var main = document.AddPresentationPart();
                var master = main.AddNewPart<SlideMasterPart>("rIdM");
                var layout = master.AddNewPart<SlideLayoutPart>("rIdL");
                layout.AddPart(master, "rIdM");
                var theme = master.AddNewPart<ThemePart>("rIdT");
                main.AddPart(theme, "rIdT");
                Feed(main.AddNewPart<TableStylesPart>("rIdS"), "<a:tblStyleLst xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" def=\"" + MediumStyle2Accent1 + "\"/>");
                Feed(theme, Theme);
                Feed(layout, "<p:sldLayout " + Ns + "><p:cSld>" + EmptyTree + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");
                Feed(master, "<p:sldMaster " + Ns + "><p:cSld>" + EmptyTree + "</p:spTree></p:cSld>" +
                    "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>" +
                    "<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rIdL\"/></p:sldLayoutIdLst></p:sldMaster>");

                var ids = new StringBuilder();
                for (int s = 0; s < presentation.Slides.Count; s++)
                {
                    var part = main.AddNewPart<SlidePart>("rIdP" + (s + 1));
                    part.AddPart(layout, "rIdL");
                    ids.AppendFormat("<p:sldId id=\"{0}\" r:id=\"rIdP{1}\"/>", 256 + s, s + 1);
                    Feed(part, SlideXml(presentation.Slides[s], part));
                }

                var size = presentation.SlideSize.Size;
                Feed(main, "<p:presentation " + Ns + "><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rIdM\"/></p:sldMasterIdLst>" +
                    "<p:sldIdLst>" + ids + "</p:sldIdLst>" +
                    string.Format("<p:sldSz cx=\"{0}\" cy=\"{1}\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>", Emu(size.Width), Emu(size.Height)));
            }
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml)))
            {
                part.FeedData(stream);
            }
        }

        private static long Emu(double points) => (long)Math.Round(points * 12700);

        private static string Xfrm(string prefix, RectangleF frame)
        {
            return string.Format("<{0}:xfrm><a:off x=\"{1}\" y=\"{2}\"/><a:ext cx=\"{3}\" cy=\"{4}\"/></{0}:xfrm>", prefix, Emu(frame.X), Emu(frame.Y), Emu(frame.Width), Emu(frame.Height));
        }

        private static string Rgb(Color color) => string.Format("{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B);

        private static string Fill(FillFormat fill)
        {
            return fill.FillType == FillFormatType.Solid && fill.SolidColor.Color.A != 0 ? "<a:solidFill><a:srgbClr val=\"" + Rgb(fill.SolidColor.Color) + "\"/></a:solidFill>" : "<a:noFill/>";
        }

        private static string SlideXml(ISlide slide, SlidePart part)
        {
            var xml = new StringBuilder("<p:sld " + Ns + "><p:cSld>" + EmptyTree);
            int id = 2, charts = 0;
            foreach (var shape in slide.Shapes)
            {
                string name = " id=\"" + id + "\" name=\"Shape " + id++ + "\"";
                if (shape is IAutoShape auto)
                {
                    xml.Append("<p:sp><p:nvSpPr><p:cNvPr" + name + "/><p:cNvSpPr/><p:nvPr/></p:nvSpPr><p:spPr>" + Xfrm("a", shape.Frame) +
                        "<a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>" + Fill(auto.Fill) + "<a:ln>" +
                        (auto.ShapeStyle.LineColor.Color.A == 0 ? "<a:noFill/>" : "<a:solidFill><a:srgbClr val=\"" + Rgb(auto.ShapeStyle.LineColor.Color) + "\"/></a:solidFill>") +
                        "</a:ln></p:spPr>" + TextBody("p", auto.TextFrame) + "</p:sp>");
                }
                else if (shape is Table table)
                {
                    xml.Append("<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr" + name + "/><p:cNvGraphicFramePr><a:graphicFrameLocks noGrp=\"1\"/></p:cNvGraphicFramePr><p:nvPr/></p:nvGraphicFramePr>" +
                        Xfrm("p", shape.Frame) + "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/table\"><a:tbl><a:tblPr firstRow=\"1\" bandRow=\"1\">" +
                        (table.StylePreset == TableStylePreset.MediumStyle2Accent1 ? "<a:tableStyleId>" + MediumStyle2Accent1 + "</a:tableStyleId>" : "") + "</a:tblPr><a:tblGrid>");
                    foreach (var width in table.Widths)
                        xml.Append("<a:gridCol w=\"" + Emu(width) + "\"/>");
                    xml.Append("</a:tblGrid>");
                    for (int r = 0; r < table.Heights.Length; r++)
                    {
                        xml.Append("<a:tr h=\"" + Emu(table.Heights[r]) + "\">");
                        for (int c = 0; c < table.Widths.Length; c++)
                            xml.Append("<a:tc>" + TextBody("a", table[c, r].TextFrame) + "<a:tcPr anchor=\"" + Anchor(table[c, r].TextFrame.AnchoringType) + "\"/></a:tc>");
                        xml.Append("</a:tr>");
                    }
                    xml.Append("</a:tbl></a:graphicData></a:graphic></p:graphicFrame>");
                }
                else if (shape is IChart chart)
                {
                    string rid = "rIdC" + ++charts;
                    Feed(part.AddNewPart<ChartPart>(rid), ChartXml(chart));
                    xml.Append("<p:graphicFrame><p:nvGraphicFramePr><p:cNvPr" + name + "/><p:cNvGraphicFramePr/><p:nvPr/></p:nvGraphicFramePr>" + Xfrm("p", shape.Frame) +
                        "<a:graphic><a:graphicData uri=\"http://schemas.openxmlformats.org/drawingml/2006/chart\"><c:chart xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" r:id=\"" + rid + "\"/></a:graphicData></a:graphic></p:graphicFrame>");
                }
            }

            return xml + "</p:spTree></p:cSld><p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>";
        }

        private static string Anchor(TextAnchorType anchor) => anchor == TextAnchorType.Center ? "ctr" : anchor == TextAnchorType.Bottom ? "b" : "t";

        private static string TextBody(string prefix, ITextFrameProperties frame)
        {
            var xml = new StringBuilder("<" + prefix + ":txBody><a:bodyPr wrap=\"square\" anchor=\"" + Anchor(frame.AnchoringType) + "\">" +
                (frame.AutofitType == TextAutofitType.Normal ? "<a:normAutofit/>" : frame.AutofitType == TextAutofitType.Shape ? "<a:spAutoFit/>" : "") + "</a:bodyPr><a:lstStyle/>");
            foreach (var paragraph in frame.Paragraphs)
            {
                var align = paragraph.Alignment == TextAlignmentType.Center ? "ctr" : paragraph.Alignment == TextAlignmentType.Right ? "r" : paragraph.Alignment == TextAlignmentType.Justify ? "just" : "l";
                var bullet = paragraph.BulletType == TextBulletType.Numbered
                    ? " marL=\"457200\" indent=\"-457200\"><a:buFont typeface=\"+mj-lt\"/><a:buAutoNum type=\"" + (paragraph.BulletStyle == NumberedBulletStyle.BulletArabicParenRight ? "arabicParenR" : "arabicPeriod") + "\"/></a:pPr>"
                    : "><a:buNone/></a:pPr>";
                var range = paragraph.FirstTextRange;
                var run = "<a:rPr lang=\"en-US\" dirty=\"0\"" + (range.FontHeight > 0 ? " sz=\"" + (int)Math.Round(range.FontHeight * 100) + "\"" : "") + ">" +
                    (range.Fill.FillType == FillFormatType.Solid ? Fill(range.Fill) : "") + "</a:rPr>";
                xml.Append("<a:p><a:pPr algn=\"" + align + "\"" + bullet);
                if (!string.IsNullOrEmpty(paragraph.Text))
                    xml.Append("<a:r>" + run + "<a:t>" + SecurityElement.Escape(paragraph.Text) + "</a:t></a:r>");
                xml.Append("</a:p>");
            }

            return xml + "</" + prefix + ":txBody>";
        }

        private static string ChartXml(IChart chart)
        {
            // Categories and values are written into the chart as literal points, with no workbook
            // stored behind the chart, unlike Spire.Presentation, which saves the chart's data
            // sheet as an embedded workbook.
            var categories = chart.Categories.CategoryLabels?.Values.Select(v => v?.ToString() ?? string.Empty).ToArray() ?? new string[0];
            var xml = new StringBuilder("<c:chartSpace xmlns:c=\"http://schemas.openxmlformats.org/drawingml/2006/chart\" xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                "<c:chart><c:autoTitleDeleted val=\"1\"/><c:plotArea><c:layout/><c:barChart><c:barDir val=\"bar\"/><c:grouping val=\"clustered\"/><c:varyColors val=\"0\"/>");
            int index = 0;
            foreach (var series in chart.Series.All)
            {
                var values = series.Values?.Values.ToArray() ?? new object[0];
                xml.AppendFormat("<c:ser><c:idx val=\"{0}\"/><c:order val=\"{0}\"/><c:tx><c:v>{1}</c:v></c:tx>", index++, SecurityElement.Escape(series.Name ?? string.Empty));
                if (series.Fill.FillType == FillFormatType.Solid)
                    xml.Append("<c:spPr>" + Fill(series.Fill) + "</c:spPr>");
                xml.Append("<c:invertIfNegative val=\"" + (series.InvertIfNegative ? 1 : 0) + "\"/>");
                if (series.DataLabels.Count > 0)
                {
                    var label = series.DataLabels[0];
                    var position = label.Position == ChartDataLabelPosition.InEnd ? "inEnd" : label.Position == ChartDataLabelPosition.Center ? "ctr" : label.Position == ChartDataLabelPosition.InBase ? "inBase" : "outEnd";
                    xml.Append("<c:dLbls><c:dLblPos val=\"" + position + "\"/><c:showLegendKey val=\"0\"/><c:showVal val=\"" + (label.LabelValueVisible ? 1 : 0) +
                        "\"/><c:showCatName val=\"0\"/><c:showSerName val=\"0\"/><c:showPercent val=\"0\"/><c:showBubbleSize val=\"0\"/></c:dLbls>");
                }
                xml.Append("<c:cat><c:strLit><c:ptCount val=\"" + categories.Length + "\"/>");
                for (int i = 0; i < categories.Length; i++)
                    xml.AppendFormat("<c:pt idx=\"{0}\"><c:v>{1}</c:v></c:pt>", i, SecurityElement.Escape(categories[i]));
                xml.Append("</c:strLit></c:cat><c:val><c:numLit><c:formatCode>General</c:formatCode><c:ptCount val=\"" + values.Length + "\"/>");
                for (int i = 0; i < values.Length; i++)
                    if (values[i] != null)
                        xml.AppendFormat("<c:pt idx=\"{0}\"><c:v>{1}</c:v></c:pt>", i, Convert.ToDouble(values[i], CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
                xml.Append("</c:numLit></c:val></c:ser>");
            }

            var axis = chart.PrimaryCategoryAxis;
            var axpos = axis.Position == AxisPositionType.Bottom ? "b" : axis.Position == AxisPositionType.Top ? "t" : axis.Position == AxisPositionType.Right ? "r" : "l";
            var ticks = axis.TickLabelPosition == TickLabelPositionType.Low ? "low" : axis.TickLabelPosition == TickLabelPositionType.High ? "high" : axis.TickLabelPosition == TickLabelPositionType.None ? "none" : "nextTo";
            xml.Append("<c:gapWidth val=\"150\"/><c:axId val=\"1\"/><c:axId val=\"2\"/></c:barChart>" +
                "<c:catAx><c:axId val=\"1\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling><c:delete val=\"0\"/><c:axPos val=\"" + axpos + "\"/><c:tickLblPos val=\"" + ticks + "\"/><c:crossAx val=\"2\"/><c:crosses val=\"autoZero\"/></c:catAx>" +
                "<c:valAx><c:axId val=\"2\"/><c:scaling><c:orientation val=\"minMax\"/></c:scaling><c:delete val=\"0\"/><c:axPos val=\"b\"/><c:numFmt formatCode=\"General\" sourceLinked=\"0\"/><c:tickLblPos val=\"nextTo\"/><c:crossAx val=\"1\"/><c:crosses val=\"autoZero\"/></c:valAx>" +
                "</c:plotArea>" + (chart.HasLegend ? "<c:legend><c:legendPos val=\"r\"/><c:overlay val=\"0\"/></c:legend>" : "") + "<c:plotVisOnly val=\"1\"/></c:chart></c:chartSpace>");
            return xml.ToString();
        }

        private const string Theme = "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office Theme\"><a:themeElements>" +
            "<a:clrScheme name=\"Office\"><a:dk1><a:sysClr val=\"windowText\" lastClr=\"000000\"/></a:dk1><a:lt1><a:sysClr val=\"window\" lastClr=\"FFFFFF\"/></a:lt1>" +
            "<a:dk2><a:srgbClr val=\"44546A\"/></a:dk2><a:lt2><a:srgbClr val=\"E7E6E6\"/></a:lt2><a:accent1><a:srgbClr val=\"4472C4\"/></a:accent1><a:accent2><a:srgbClr val=\"ED7D31\"/></a:accent2>" +
            "<a:accent3><a:srgbClr val=\"A5A5A5\"/></a:accent3><a:accent4><a:srgbClr val=\"FFC000\"/></a:accent4><a:accent5><a:srgbClr val=\"5B9BD5\"/></a:accent5><a:accent6><a:srgbClr val=\"70AD47\"/></a:accent6>" +
            "<a:hlink><a:srgbClr val=\"0563C1\"/></a:hlink><a:folHlink><a:srgbClr val=\"954F72\"/></a:folHlink></a:clrScheme>" +
            "<a:fontScheme name=\"Office\"><a:majorFont><a:latin typeface=\"Calibri Light\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:majorFont><a:minorFont><a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:minorFont></a:fontScheme>" +
            "<a:fmtScheme name=\"Office\"><a:fillStyleLst><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:fillStyleLst>" +
            "<a:lnStyleLst><a:ln w=\"6350\"><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:ln><a:ln w=\"12700\"><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:ln><a:ln w=\"19050\"><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:ln></a:lnStyleLst>" +
            "<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst>" +
            "<a:bgFillStyleLst><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill><a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill></a:bgFillStyleLst></a:fmtScheme>" +
            "</a:themeElements></a:theme>";
    }
}
