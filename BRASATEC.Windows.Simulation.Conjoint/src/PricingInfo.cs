/*
 * View-model types for pricing-analysis result charts. ResultGraphsInfoItem describes a single
 * chart, and its static factories each fill exactly one of the five chart-data properties.
 * ResultGraphsViewModel.Create converts keyed chart collections into a list of these items and
 * selects the first one. Setting SelectedIndex then copies that item's chart type and all five
 * data properties onto the view-model, so the properties for the other chart types become null.
 * SaveChartImage renders the chart passed as the command parameter into a PNG file chosen through
 * a save dialog. PricingInfoVMAggregator only pairs a PricingInfoViewModel with a Window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;


using BRASATEC.Desktop.Wpf.Application;
using BRASATEC.Windows.Simulation;


namespace BRASATEC.Windows.Simulation.Conjoint
{
    /// <summary>
    /// A view model class which collects all of the resultant data from 
    /// Pricing Analysis
    /// </summary>
    internal class PricingInfoVMAggregator
    {
        public PricingInfoViewModel InfoVM { get; set; }
        public System.Windows.Window Window { get; set; }
    }

    /// <summary>
    /// A view model class which contains the data needed by multiple 
    /// data visualization components to plot a graph.
    /// </summary>
    internal class ResultGraphsInfoItem
    {
        public string Label { get; private set; }
        public string Segment { get; private set; }
        public ChartType Type { get; private set; }

        /// <summary>
        /// The private constructor means items can only be made through the factories, which keeps
        /// Type consistent with the data property that is filled.
        /// </summary>
        private ResultGraphsInfoItem(){}

        /// <summary>
        /// An empty segment is stored as null, so both "" and null result in Segment being null.
        /// </summary>
        public static ResultGraphsInfoItem CreatePie(string label, string segment, CategoricalChartDataCollection info)
        {
            var obj = new ResultGraphsInfoItem(){ Label = label, Type = ChartType.Pie, PieInfo = info };
            if (!String.IsNullOrEmpty(segment))
                obj.Segment = segment;
            else
                obj.Segment = null;
            return obj;
        }
        /// <summary>
        /// Bar and column items never carry a segment.
        /// </summary>
        public static ResultGraphsInfoItem CreateBar(string label, ObservableCollection<CategoricalChartSeries> info)
        {
            return new ResultGraphsInfoItem() { Label = label, Segment = null, Type = ChartType.Bar, BarInfo = info };
        }
        public static ResultGraphsInfoItem CreateColumn(string label,ObservableCollection<CategoricalChartSeries> info)
        {
            return new ResultGraphsInfoItem() { Label = label, Segment = null, Type = ChartType.Column, ColumnInfo = info };
        }
        /// <summary>
        /// Line and scatter items keep the segment exactly as given, so an empty string is not
        /// turned into null here.
        /// </summary>
        public static ResultGraphsInfoItem CreateLine(string label, string segment, ObservableCollection<NumericChartSeries> info)
        {
            return new ResultGraphsInfoItem() { Label = label, Segment = segment, Type = ChartType.Line, LineInfo = info };
        }
        public static ResultGraphsInfoItem CreateScatter(string label, string segment, ObservableCollection<NumericChartSeries> info)
        {
            return new ResultGraphsInfoItem() { Label = label, Segment = segment, Type = ChartType.Scatter, ScatterInfo = info};
        }

        public CategoricalChartDataCollection PieInfo { get; private set; }
        public ObservableCollection<CategoricalChartSeries> BarInfo { get; private set; }
        public ObservableCollection<CategoricalChartSeries> ColumnInfo { get; private set; }
        public ObservableCollection<NumericChartSeries> LineInfo { get; private set; }
        public ObservableCollection<NumericChartSeries> ScatterInfo { get; private set; }
    }

    /// <summary>
    /// A view model class used to handle the user's selection of a graph item.
    /// </summary>
    internal class ResultGraphsViewModel : ViewModelBase
    {
        /// <summary>
        /// The save command is created here so that both Create overloads get it.
        /// </summary>
        private ResultGraphsViewModel()
        {
            this.SaveChartImageCommand = new BasicCommand(SaveChartImage);
        }

        /// <summary>
        /// Items are appended with all pie charts first, then all bar charts, then all column
        /// charts, with each group in its dictionary's key order. A null dictionary simply
        /// contributes nothing. Pie keys supply the label as element 0 and the segment as element
        /// 1.
        /// </summary>
        public static ResultGraphsViewModel Create(MultikeyDictionary<string, CategoricalChartDataCollection> piecharts,
                                                    Dictionary<string, ObservableCollection<CategoricalChartSeries>> barcharts,
                                                    Dictionary<string, ObservableCollection<CategoricalChartSeries>> columncharts)
        {
            var obj = new ResultGraphsViewModel();

            var newlist = new ObservableCollection<ResultGraphsInfoItem>();
            if (piecharts != null)
            {
                foreach (var key in piecharts.Keys)
                {
                    newlist.Add(ResultGraphsInfoItem.CreatePie(key[0], key[1], piecharts[key]));
                }
            }
            if (barcharts != null)
            {
                foreach (var key in barcharts.Keys)
                {
                    newlist.Add(ResultGraphsInfoItem.CreateBar(key, barcharts[key]));
                }
            }
            if (columncharts != null)
            {
                foreach (var key in columncharts.Keys)
                {
                    newlist.Add(ResultGraphsInfoItem.CreateColumn(key, columncharts[key]));
                }
            }
            obj.AvailableGraphs = newlist;
            // Selecting index 0 fills the chart properties. When the input is empty, SelectedIndex
            // stays at -1 and every chart property stays null.
            if (obj.AvailableGraphs.Count() > 0)
                obj.SelectedIndex = 0;
            return obj;
        }

        /// <summary>
        /// Each key supplies the x label, the y label and the segment as elements 0, 1 and 2. The
        /// chart type is read from the first series in each collection, so an empty collection
        /// makes First throw.
        /// </summary>
        public static ResultGraphsViewModel Create(MultikeyDictionary<string, ObservableCollection<NumericChartSeries>> numericseries)
        {
            var obj = new ResultGraphsViewModel();

            var newlist = new ObservableCollection<ResultGraphsInfoItem>();
            if (numericseries != null)
            {
                foreach (var key in numericseries.Keys)
                {
                    var xlabel = key[0];
                    var ylabel = key[1];
                    var segment = key[2];
                    // For example, x "Price" and y "Share" produce the label "[Price] Share" for a
                    // line chart and "Price x Share" for a scatter chart.
                    if (numericseries[key].First().Type == ChartType.Line)
                        newlist.Add(ResultGraphsInfoItem.CreateLine(
                                            String.Format("[{0}] {1}", xlabel, ylabel), 
                                            segment,
                                            numericseries[key]));
                    else
                        newlist.Add(ResultGraphsInfoItem.CreateScatter(
                                            String.Format("{0} x {1}", xlabel, ylabel),
                                            segment,
                                            numericseries[key]));
                }
            }
            obj.AvailableGraphs = newlist;
            if (obj.AvailableGraphs.Count() > 0)
                obj.SelectedIndex = 0;
            return obj;
        }

        private ObservableCollection<ResultGraphsInfoItem> availablegraphs;
        public ObservableCollection<ResultGraphsInfoItem> AvailableGraphs
        {
            get { return availablegraphs; }
            set 
            { 
                availablegraphs = value; 
                RaisePropertyChanged("AvailableGraphs");
            }
        }

        /// <summary>
        /// The value -1 means nothing is selected yet.
        /// </summary>
        private int selectedindex = -1;
        public int SelectedIndex
        {
            get { return selectedindex; }
            // The setter indexes AvailableGraphs directly, so AvailableGraphs must already be set
            // and the value must lie within its range. Both Create overloads meet this by
            // assigning the list before selecting.
            set 
            { 
                selectedindex = value;
                // Every chart property is overwritten, including with nulls for the other chart
                // types, so no data from a previous selection remains.
                var selectedgraph = this.AvailableGraphs[selectedindex];
                this.SelectedChartType = selectedgraph.Type;
                this.PieChartInfo = selectedgraph.PieInfo;
                this.BarChartInfo = selectedgraph.BarInfo;
                this.ColumnChartInfo = selectedgraph.ColumnInfo;
                this.LineChartInfo = selectedgraph.LineInfo;
                this.ScatterChartInfo = selectedgraph.ScatterInfo;
                // SelectedIndex raises its change notification only after the chart type and data
                // have already been updated.
                RaisePropertyChanged("SelectedIndex");
            }
        }

        private ChartType selectedcharttype;
        public ChartType SelectedChartType
        {
            get { return selectedcharttype; }
            private set 
            { 
                selectedcharttype = value;
                RaisePropertyChanged("SelectedChartType");
            }
        }

        private CategoricalChartDataCollection piechartinfo;
        public CategoricalChartDataCollection PieChartInfo
        {
            get { return piechartinfo; }
            private set 
            { 
                piechartinfo = value;
                RaisePropertyChanged("PieChartInfo");
            }
        }

        private ObservableCollection<CategoricalChartSeries> barchartinfo;
        public ObservableCollection<CategoricalChartSeries> BarChartInfo
        {
            get { return barchartinfo; }
            private set 
            { 
                barchartinfo = value;
                RaisePropertyChanged("BarChartInfo");
            }
        }

        private ObservableCollection<CategoricalChartSeries> columnchartinfo;
        public ObservableCollection<CategoricalChartSeries> ColumnChartInfo
        {
            get { return columnchartinfo; }
            private set 
            { 
                columnchartinfo = value;
                RaisePropertyChanged("ColumnChartInfo");
            }
        }

        private ObservableCollection<NumericChartSeries> linechartinfo;
        public ObservableCollection<NumericChartSeries> LineChartInfo
        {
            get { return linechartinfo; }
            private set 
            { 
                linechartinfo = value;
                RaisePropertyChanged("LineChartInfo");
            }
        }

        private ObservableCollection<NumericChartSeries> scatterchartinfo;
        public ObservableCollection<NumericChartSeries> ScatterChartInfo
        {
            get { return scatterchartinfo; }
            private set 
            { 
                scatterchartinfo = value;
                RaisePropertyChanged("ScatterChartInfo");
            }
        }

        /// <summary>
        /// Saves the chart image using a Save dialog to determine where to export to.
        /// </summary>
        /// <param name="parameter">The chart.</param>
        private void SaveChartImage(object parameter)
        {
            // Returns without effect for a null parameter or for any object that is neither a pie
            // chart nor a data chart.
            if (parameter == null)
                return;

            System.Windows.Media.Imaging.RenderTargetBitmap bitmap = null;
            if (parameter is Synetors.Controls.Charts.XamPieChart)
            {
                var chart = (Synetors.Controls.Charts.XamPieChart)parameter;
                // The chart is rendered at its current size at 96 DPI. The int cast truncates
                // fractional sizes, so an ActualWidth of 400.7 gives a 400-pixel-wide bitmap.
                bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap((int)chart.ActualWidth, (int)chart.ActualHeight, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
                bitmap.Render(chart);
            }
            else if (parameter is Synetors.Controls.Charts.XamDataChart)
            {
                var chart = (Synetors.Controls.Charts.XamDataChart)parameter;
                bitmap = new System.Windows.Media.Imaging.RenderTargetBitmap((int)chart.ActualWidth, (int)chart.ActualHeight, 96.0, 96.0, System.Windows.Media.PixelFormats.Pbgra32);
                bitmap.Render(chart);
            }
            else
            {
                return;
            }

            var dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Title = "Save Image";
            dlg.DefaultExt = ".png";
            dlg.Filter = "PNG Files (*.png)|*.png";
            // The suggested file name is the selected item's label followed by ".png".
            var item = AvailableGraphs[SelectedIndex];
            dlg.FileName = System.IO.Path.Combine(dlg.InitialDirectory, item.Label + ".png");
            if (dlg.ShowDialog() == true)
            {
                // OpenFile opens the file the user picked. The using block closes the stream
                // before the message box offers to open the file.
                using (var fs = dlg.OpenFile())
                {
                    var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
                    encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(bitmap));
                    encoder.Save(fs);
                }

                var result = System.Windows.MessageBox.Show("The file saved successfully.  Would you like to open it?",
                        "Export successful",
                        System.Windows.MessageBoxButton.YesNo,
                        System.Windows.MessageBoxImage.Question);
                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    // Process.Start is given the saved file path, so the file is opened with the
                    // program associated with its extension.
                    System.Diagnostics.Process.Start(dlg.FileName);
                }
            }
        }

        /// <summary>
        /// The command's parameter is expected to be the chart control that should be saved.
        /// </summary>
        public BasicCommand SaveChartImageCommand{ get; set; }
    }
}
