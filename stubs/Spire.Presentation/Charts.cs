// Stand-in for Spire.Presentation (not served), written from the calls of the simulator's
// PowerPoint report: a bar chart whose data sheet holds the series labels in row 0, the category
// labels in column 0 and the values in the cells between.
using System.Collections.Generic;
using System.Drawing;
using Spire.Presentation.Drawing;

namespace Spire.Presentation.Charts
{
    public enum ChartType { Bar }

    public enum ChartDataLabelPosition { OutEnd, InEnd, Center, InBase }

    public enum AxisPositionType { Bottom, Left, Right, Top }

    public enum TickLabelPositionType { NextTo, High, Low, None }

    public interface IChart : IShape
    {
        ChartData ChartData { get; }

        ChartSeriesFormatCollection Series { get; }

        ChartCategoryCollection Categories { get; }

        bool HasLegend { get; set; }

        ChartAxis PrimaryCategoryAxis { get; }
    }

    internal class Chart : IChart
    {
        public Chart()
        {
            Series = new ChartSeriesFormatCollection();
        }

        public RectangleF Frame { get; set; }

        public ChartData ChartData { get; } = new ChartData();

        public ChartSeriesFormatCollection Series { get; }

        public ChartCategoryCollection Categories { get; } = new ChartCategoryCollection();

        public bool HasLegend { get; set; } = true;

        public ChartAxis PrimaryCategoryAxis { get; } = new ChartAxis { Position = AxisPositionType.Left, TickLabelPosition = TickLabelPositionType.NextTo };
    }

    /// <summary>
    /// The chart's data sheet, addressed by row and column from 0.
    /// </summary>
    public class ChartData
    {
        private readonly Dictionary<(int, int), object> cells = new Dictionary<(int, int), object>();

        public CellRange this[int row, int column] => new CellRange(this, row, column, row, column);

        public CellRange this[int firstrow, int firstcolumn, int lastrow, int lastcolumn] => new CellRange(this, firstrow, firstcolumn, lastrow, lastcolumn);

        internal object Get(int row, int column)
        {
            object value;
            return cells.TryGetValue((row, column), out value) ? value : null;
        }

        internal void Set(int row, int column, object value)
        {
            cells[(row, column)] = value;
        }
    }

    /// <summary>
    /// A block of data-sheet cells; Text and Value read and write its first cell.
    /// </summary>
    public class CellRange
    {
        private readonly ChartData data;

        internal CellRange(ChartData data, int firstrow, int firstcolumn, int lastrow, int lastcolumn)
        {
            this.data = data;
            FirstRow = firstrow;
            FirstColumn = firstcolumn;
            LastRow = lastrow;
            LastColumn = lastcolumn;
        }

        internal int FirstRow { get; }

        internal int FirstColumn { get; }

        internal int LastRow { get; }

        internal int LastColumn { get; }

        public string Text
        {
            get { return data.Get(FirstRow, FirstColumn)?.ToString(); }
            set { data.Set(FirstRow, FirstColumn, value); }
        }

        public object Value
        {
            get { return data.Get(FirstRow, FirstColumn); }
            set { data.Set(FirstRow, FirstColumn, value); }
        }

        /// <summary>
        /// The cells of the block, row by row.
        /// </summary>
        internal IEnumerable<object> Values
        {
            get
            {
                for (int r = FirstRow; r <= LastRow; r++)
                    for (int c = FirstColumn; c <= LastColumn; c++)
                        yield return data.Get(r, c);
            }
        }
    }

    /// <summary>
    /// The series; setting SeriesLabel makes one series for each cell of the label block.
    /// </summary>
    public class ChartSeriesFormatCollection
    {
        private readonly List<ChartSeriesDataFormat> series = new List<ChartSeriesDataFormat>();
        private CellRange label;

        public CellRange SeriesLabel
        {
            get { return label; }
            set
            {
                label = value;
                series.Clear();
                foreach (var text in value.Values)
                {
                    series.Add(new ChartSeriesDataFormat { Name = text?.ToString() });
                }
            }
        }

        public int Count => series.Count;

        public ChartSeriesDataFormat this[int index] => series[index];

        internal IEnumerable<ChartSeriesDataFormat> All => series;
    }

    public class ChartSeriesDataFormat
    {
        internal string Name { get; set; }

        public CellRange Values { get; set; }

        public FillFormat Fill { get; } = new FillFormat();

        public ChartDataLabelCollection DataLabels { get; } = new ChartDataLabelCollection();

        public bool InvertIfNegative { get; set; } = true;
    }

    public class ChartDataLabelCollection
    {
        private readonly List<ChartDataLabel> labels = new List<ChartDataLabel>();

        public int Count => labels.Count;

        public ChartDataLabel this[int index] => labels[index];

        /// <summary>
        /// Labels added here carry no point index, and the writer applies only the first one, to
        /// every point of the series; in Spire.Presentation each added label belongs to the one
        /// data point it is given.
        /// </summary>
        public ChartDataLabel Add()
        {
            var label = new ChartDataLabel();
            labels.Add(label);
            return label;
        }
    }

    public class ChartDataLabel
    {
        public bool LabelValueVisible { get; set; }

        public ChartDataLabelPosition Position { get; set; }
    }

    public class ChartCategoryCollection
    {
        public CellRange CategoryLabels { get; set; }
    }

    public class ChartAxis
    {
        public AxisPositionType Position { get; set; }

        public TickLabelPositionType TickLabelPosition { get; set; }
    }
}
