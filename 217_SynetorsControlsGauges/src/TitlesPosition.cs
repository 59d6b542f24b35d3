namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Enum <see cref="TitlesPosition"/> values for the scale titles position.
    /// </summary>
    [System.Runtime.CompilerServices.DontHide()]
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public enum TitlesPosition
    {
        /// <summary>
        /// ScaleStart is 0, so it is the default for an unset field of this type.
        /// </summary>
        ScaleStart = 0,
        ScaleEnd = 1
    }
}
