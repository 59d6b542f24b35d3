/*
 * Code-behind for a chart view, plus value converters for its bindings. Clicking a pie slice flips
 * that slice's exploded state. A segment string is wrapped in parentheses. A chart type decides
 * whether an element is shown.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BRASATEC.Windows.Simulation.Conjoint {
  /// <summary>
  /// Interaction logic for ResultGraphsView.xaml
  /// </summary>
  internal partial class ResultGraphsView : Grid
  {
    public ResultGraphsView()
    {
      InitializeComponent();
    }

    private void pieChart_SliceClick(object sender, Synetors.Controls.Charts.SliceClickEventArgs e)
    {
      e.IsExploded=!e.IsExploded;
    }
  }

  internal class SegmentParenthesesConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var str = value as string;
      // Null or non-string values give null rather than "()".
      if (str == null)
      {
        return null;
      }
      return "(" + str + ")";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }

  internal class ChartTypeVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      ChartType ct = (ChartType)value;
      // Visible only when the chart type's description equals the ConverterParameter text; the
      // comparison is case-sensitive. Every other chart type, or a description that differs only
      // in case, gives Collapsed.
      if(String.Compare(ct.ToDescription(), (string)parameter)==0)
      {
        return "Visible";
      }
      return "Collapsed";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
