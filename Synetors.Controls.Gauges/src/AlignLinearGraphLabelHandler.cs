namespace Synetors.Controls.Gauges
{
  /// <summary>
  /// Represents a callback method to receive notifications that the AlignLinearGraphLabel event has been fired.
  /// </summary>
  /// <param name="sender">The <see cref="LinearGraph"/> that has requested the AlignLinearGraphLabel event be fired.</param>
  /// <param name="args">An instance of <see cref="AlignLinearGraphLabelEventArgs"/> that contains information about the current state of the gauge and the position (in device independent pixels) of the label that will be displayed at the indicated mark.</param>
  public delegate void AlignLinearGraphLabelHandler(object sender, AlignLinearGraphLabelEventArgs args);
}
