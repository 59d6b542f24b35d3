/*
 * A user control that holds a sequence of BoxPlot values and a maximum label width as dependency
 * properties, so both can be set from XAML, styles or data binding.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Charts;
using BRASATEC.Analysis.BoxPlots;

namespace BRASATEC.Desktop.Wpf.BoxPlots
{
    public partial class BoxPlotChart : UserControl
    {
        /// <summary>
        /// Registered with a null default, so BoxPlots reads null until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty BoxPlotsProperty =
            DependencyProperty.Register(
                "BoxPlots",
                typeof(IEnumerable<BoxPlot>),
                typeof(BoxPlotChart),
                new PropertyMetadata(null));

        /// <summary>
        /// Defaults to double.NaN rather than zero, so an unset width can be told apart from an
        /// explicit width of zero.
        /// </summary>
        public static readonly DependencyProperty MaxLabelWidthProperty =
            DependencyProperty.Register(
                "MaxLabelWidth",
                typeof(double),
                typeof(BoxPlotChart),
                new PropertyMetadata(double.NaN));

        public BoxPlotChart()
        {
            this.InitializeComponent();
        }

        public IEnumerable<BoxPlot> BoxPlots
        {
            get { return (IEnumerable<BoxPlot>)this.GetValue(BoxPlotsProperty); }
            set { this.SetValue(BoxPlotsProperty, value); }
        }

        public double MaxLabelWidth
        {
            get { return (double)this.GetValue(MaxLabelWidthProperty); }
            set { this.SetValue(MaxLabelWidthProperty, value); }
        }
    }
}
