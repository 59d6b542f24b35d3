// Stand-in for Spire.Presentation (not served), written from the calls of the simulator's
// PowerPoint report: a presentation of slides holding text shapes, tables and bar charts, saved
// as a .pptx package through DocumentFormat.OpenXml (PptxWriter.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Spire.Presentation.Charts;
using Spire.Presentation.Drawing;

namespace Spire.Presentation
{
    public enum FileFormat { Pptx2007, Pptx2010, Pptx2013 }

    public enum SlideSizeType { Screen4x3, Screen16x9 }

    public enum ShapeType { Rectangle }

    public enum TextAutofitType { None, Normal, Shape }

    public enum TextAnchorType { Top, Center, Bottom }

    public enum TextAlignmentType { Left, Center, Right, Justify }

    public enum TextBulletType { None, Numbered }

    public enum NumberedBulletStyle { BulletArabicPeriod, BulletArabicParenRight }

    public enum TableStylePreset { None, MediumStyle2Accent1 }

    /// <summary>
    /// The slide size in points (72 to the inch).
    /// </summary>
    public class SlideSize
    {
        private SlideSizeType type = SlideSizeType.Screen4x3;

        public SlideSizeType Type
        {
            get { return type; }
            set { type = value; }
        }

        public SizeF Size => type == SlideSizeType.Screen16x9 ? new SizeF(960, 540) : new SizeF(720, 540);
    }

    /// <summary>
    /// A new presentation holds one empty slide.
    /// </summary>
    public class Presentation : IDisposable
    {
        public Presentation()
        {
            Slides.Append();
        }

        public SlideSize SlideSize { get; } = new SlideSize();

        public SlideCollection Slides { get; } = new SlideCollection();

        public void SaveToFile(string file, FileFormat format)
        {
            // The format argument is ignored, so every value writes the same .pptx package, while
            // Spire.Presentation writes the file in the format it is given.
            PptxWriter.Write(this, file);
        }

        /// <summary>
        /// Does nothing in this stub, unlike Spire.Presentation, whose Dispose releases the
        /// resources the presentation holds.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public class SlideCollection : IEnumerable<ISlide>
    {
        private readonly List<ISlide> slides = new List<ISlide>();

        public int Count => slides.Count;

        public ISlide this[int index] => slides[index];

        public ISlide Append()
        {
            var slide = new Slide();
            slides.Add(slide);
            return slide;
        }

        public IEnumerator<ISlide> GetEnumerator() => slides.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface ISlide
    {
        ShapeCollection Shapes { get; }
    }

    internal class Slide : ISlide
    {
        public ShapeCollection Shapes { get; } = new ShapeCollection();
    }

    public interface IShape
    {
        RectangleF Frame { get; }
    }

    public class ShapeCollection : IEnumerable<IShape>
    {
        private readonly List<IShape> shapes = new List<IShape>();

        public int Count => shapes.Count;

        public IShape this[int index] => shapes[index];

        public IAutoShape AppendShape(ShapeType type, RectangleF rect)
        {
            // The shape type is ignored and every shape is written as a rectangle, unlike
            // Spire.Presentation, which draws the shape type it is given.
            return Add(new AutoShape { Frame = rect });
        }

        public IChart AppendChart(ChartType type, RectangleF rect)
        {
            return Add(new Chart { Frame = rect });
        }

        /// <summary>
        /// A table at (x, y) with the given column widths and row heights in points.
        /// </summary>
        public ITable AppendTable(float x, float y, double[] widths, double[] heights)
        {
            return Add(new Table(x, y, widths, heights));
        }

        private T Add<T>(T shape) where T : IShape
        {
            shapes.Add(shape);
            return shape;
        }

        public IEnumerator<IShape> GetEnumerator() => shapes.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public interface IAutoShape : IShape
    {
        ShapeStyle ShapeStyle { get; }

        FillFormat Fill { get; }

        ITextFrameProperties TextFrame { get; }

        ITextFrameProperties AppendTextFrame(string text);
    }

    internal class AutoShape : IAutoShape
    {
        public RectangleF Frame { get; set; }

        public ShapeStyle ShapeStyle { get; } = new ShapeStyle();

        public FillFormat Fill { get; } = new FillFormat { FillType = FillFormatType.Solid };

        public ITextFrameProperties TextFrame { get; } = new TextFrameProperties();

        public ITextFrameProperties AppendTextFrame(string text)
        {
            TextFrame.Text = text;
            return TextFrame;
        }
    }

    public class ShapeStyle
    {
        public ColorFormat LineColor { get; } = new ColorFormat { Color = Color.Black };
    }

    public interface ITextFrameProperties
    {
        /// <summary>
        /// The text of the first paragraph; setting it keeps that paragraph's format.
        /// </summary>
        string Text { get; set; }

        TextRange TextRange { get; }

        TextAutofitType AutofitType { get; set; }

        TextAnchorType AnchoringType { get; set; }

        ParagraphCollection Paragraphs { get; }
    }

    internal class TextFrameProperties : ITextFrameProperties
    {
        public TextFrameProperties()
        {
            Paragraphs.Append(new TextParagraph());
        }

        public string Text
        {
            get { return Paragraphs[0].Text; }
            set { Paragraphs[0].Text = value; }
        }

        public TextRange TextRange => Paragraphs[0].FirstTextRange;

        public TextAutofitType AutofitType { get; set; }

        public TextAnchorType AnchoringType { get; set; }

        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();
    }

    public class ParagraphCollection : IEnumerable<TextParagraph>
    {
        private readonly List<TextParagraph> paragraphs = new List<TextParagraph>();

        public int Count => paragraphs.Count;

        public TextParagraph this[int index] => paragraphs[index];

        public void Append(TextParagraph paragraph)
        {
            paragraphs.Add(paragraph);
        }

        public IEnumerator<TextParagraph> GetEnumerator() => paragraphs.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TextParagraph
    {
        public string Text { get; set; } = string.Empty;

        public TextAlignmentType Alignment { get; set; }

        public TextBulletType BulletType { get; set; }

        public NumberedBulletStyle BulletStyle { get; set; }

        public TextRange FirstTextRange { get; } = new TextRange();
    }

    /// <summary>
    /// The character format of a run of text; FontHeight in points, 0 for the default size.
    /// </summary>
    public class TextCharacterProperties
    {
        public FillFormat Fill { get; } = new FillFormat();

        public float FontHeight { get; set; }
    }

    public class TextRange : TextCharacterProperties
    {
    }

    public interface ITable : IShape
    {
        TableStylePreset StylePreset { get; set; }

        /// <summary>
        /// The cell in the given column and row.
        /// </summary>
        Cell this[int column, int row] { get; }
    }

    internal class Table : ITable
    {
        public Table(float x, float y, double[] widths, double[] heights)
        {
            Widths = widths;
            Heights = heights;
            Cells = new Cell[widths.Length, heights.Length];
            for (int c = 0; c < widths.Length; c++)
                for (int r = 0; r < heights.Length; r++)
                    Cells[c, r] = new Cell();
            double width = 0, height = 0;
            Array.ForEach(widths, w => width += w);
            Array.ForEach(heights, h => height += h);
            Frame = new RectangleF(x, y, (float)width, (float)height);
        }

        public RectangleF Frame { get; }

        public double[] Widths { get; }

        public double[] Heights { get; }

        public Cell[,] Cells { get; }

        public TableStylePreset StylePreset { get; set; }

        public Cell this[int column, int row] => Cells[column, row];
    }

    public class Cell
    {
        public ITextFrameProperties TextFrame { get; } = new TextFrameProperties();
    }
}

namespace Spire.Presentation.Drawing
{
    public enum FillFormatType { None, Solid }

    public class FillFormat
    {
        public FillFormatType FillType { get; set; }

        public ColorFormat SolidColor { get; } = new ColorFormat { Color = Color.Black };
    }

    public class ColorFormat
    {
        public Color Color { get; set; }
    }
}
