namespace Synetors.Controls.Gauges
{
  /// <summary>
  /// Represents a callback method to receive notifications that the FormatRadialGaugeLabel event has been fired.
  /// </summary>
  /// <param name="sender">The XamRadialGauge that has requested the FormatRadialGaugeLabel event be fired.</param>
  /// <param name="args">An instance of FormatRadialGaugeLabelEventArgs that contains information about the current state of the gauge and the label that will be displayed at the indicated mark.</param>
  public delegate void FormatRadialGaugeLabelHandler(object sender, FormatRadialGaugeLabelEventArgs args);
}
