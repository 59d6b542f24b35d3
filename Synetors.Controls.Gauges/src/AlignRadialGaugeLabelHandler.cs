namespace Synetors.Controls.Gauges
{
  /// <summary>
  /// Represents a callback method to receive notifications that the AlignRadialGaugeLabel event has been fired.
  /// </summary>
  /// <param name="sender">The <see cref="XamRadialGauge"/> that has requested the AlignRadialGaugeLabel event be fired.</param>
  /// <param name="args">An instance of <see cref="AlignRadialGaugeLabelEventArgs"/> that contains information about the current state of the gauge and the position (in device independent pixels) of the label that will be displayed at the indicated mark.</param>
  public delegate void AlignRadialGaugeLabelHangler(object sender, AlignRadialGaugeLabelEventArgs args);
}
