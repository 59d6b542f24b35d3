// A compile-only stand-in for the Synetors charts (XamDataChart with its axes and series, the pie
// chart), written from the members that 012, 014, 240 and their XAML use. WPF does not run here:
// the charts hold their axes and series and render nothing.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Every chart, axis and series here keeps its settings and does no work with them. Only the
    /// ItemsSource and member-path properties are registered as dependency properties, so WPF
    /// bindings can target just those, while every other property takes plain values only. Elements
    /// written inside a XamDataChart in XAML go into its Series collection through the content
    /// property.
    /// </summary>
    public enum CategoryTransitionInMode { Auto, FromZero, SweepFromLeft, SweepFromRight, Expand }

    public enum TransitionInSpeedType { Auto, Normal, ValueScaled, IndexScaled, Random, Constant }

    [ContentProperty(nameof(Series))]
    public class XamDataChart : Control
    {
        public ObservableCollection<Axis> Axes { get; } = new ObservableCollection<Axis>();
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();
        public bool IsHorizontalZoomEnabled { get; set; }
        public bool IsVerticalZoomEnabled { get; set; }
        public Visibility VerticalZoombarVisibility { get; set; }
    }

    public abstract class Axis : Control
    {
        /// <summary>
        /// A format string such as "{0:F2}", a "{Property}" path, or a DataTemplate.
        /// </summary>
        public object Label { get; set; }
        public object Title { get; set; }
        public Brush TickStroke { get; set; }
    }

    public abstract class NumericAxisBase : Axis
    {
        public double MinimumValue { get; set; } = double.NaN;
        public double MaximumValue { get; set; } = double.NaN;
        public double Interval { get; set; } = double.NaN;
    }

    public abstract class StraightNumericAxisBase : NumericAxisBase
    {
    }

    public class NumericXAxis : StraightNumericAxisBase
    {
    }

    public class NumericYAxis : StraightNumericAxisBase
    {
    }

    public abstract class CategoryAxisBase : Axis
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(CategoryAxisBase));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public double Interval { get; set; } = double.NaN;
        public double ZoomMaximumItemSpan { get; set; } = double.NaN;
        public double ZoomToItemSpan { get; set; } = double.NaN;
    }

    public class CategoryXAxis : CategoryAxisBase
    {
    }

    public class CategoryYAxis : CategoryAxisBase
    {
    }

    public abstract class Series : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(Series));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string Title { get; set; }
        public bool IsHighlightingEnabled { get; set; }
        public bool IsTransitionInEnabled { get; set; }
        public TimeSpan TransitionInDuration { get; set; }
        public TransitionInSpeedType TransitionInSpeedType { get; set; }
        public IEasingFunction TransitionInEasingFunction { get; set; }
    }

    public abstract class MarkerSeries : Series
    {
    }

    public abstract class CategorySeries : MarkerSeries
    {
        public CategoryTransitionInMode TransitionInMode { get; set; }
    }

    public abstract class AnchoredCategorySeries : CategorySeries
    {
        public static readonly DependencyProperty ValueMemberPathProperty = DependencyProperty.Register(
            nameof(ValueMemberPath), typeof(string), typeof(AnchoredCategorySeries));

        public string ValueMemberPath
        {
            get => (string)GetValue(ValueMemberPathProperty);
            set => SetValue(ValueMemberPathProperty, value);
        }
    }

    public abstract class HorizontalAnchoredCategorySeries : AnchoredCategorySeries
    {
        public CategoryXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
    }

    public abstract class VerticalAnchoredCategorySeries : AnchoredCategorySeries
    {
        public NumericXAxis XAxis { get; set; }
        public CategoryYAxis YAxis { get; set; }
    }

    public class ColumnSeries : HorizontalAnchoredCategorySeries
    {
    }

    public class LineSeries : HorizontalAnchoredCategorySeries
    {
    }

    public class BarSeries : VerticalAnchoredCategorySeries
    {
    }

    public abstract class ScatterBase : MarkerSeries
    {
        public static readonly DependencyProperty XMemberPathProperty = DependencyProperty.Register(
            nameof(XMemberPath), typeof(string), typeof(ScatterBase));

        public static readonly DependencyProperty YMemberPathProperty = DependencyProperty.Register(
            nameof(YMemberPath), typeof(string), typeof(ScatterBase));

        public string XMemberPath
        {
            get => (string)GetValue(XMemberPathProperty);
            set => SetValue(XMemberPathProperty, value);
        }

        public string YMemberPath
        {
            get => (string)GetValue(YMemberPathProperty);
            set => SetValue(YMemberPathProperty, value);
        }

        public NumericXAxis XAxis { get; set; }
        public NumericYAxis YAxis { get; set; }
    }

    public class ScatterSeries : ScatterBase
    {
    }

    public class ScatterLineSeries : ScatterBase
    {
    }

    public class XamPieChart : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            nameof(ItemsSource), typeof(IEnumerable), typeof(XamPieChart));

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string LabelMemberPath { get; set; }
        public string ValueMemberPath { get; set; }

        /// <summary>
        /// Nothing in this stub raises SliceClick, so handlers attached to it never run here.
        /// </summary>
        public event EventHandler<SliceClickEventArgs> SliceClick;
    }

    public class SliceClickEventArgs : EventArgs
    {
        public bool IsExploded { get; set; }
    }
}
