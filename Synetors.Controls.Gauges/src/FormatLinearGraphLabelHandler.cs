namespace Synetors.Controls.Gauges
{
  /// <summary>
  /// Represents a callback method to receive notifications that the FormatLinearGraphLabel event has been fired.
  /// </summary>
  /// <param name="sender">The XamLinearGaugeView that has requested the FormatLinearGraphLabel event be fired.</param>
  /// <param name="args">An instance of FormatLinearGraphLabelEventArgs that contains information about the current state of the gauge and the label that will be displayed at the indicated mark.</param>
  public delegate void FormatLinearGraphLabelHandler(object sender, FormatLinearGraphLabelEventArgs args);
}
