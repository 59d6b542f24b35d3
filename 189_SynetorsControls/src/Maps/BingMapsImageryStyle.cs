namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Describes the style of imagery requested from the Bing Maps service.
    /// </summary>
    public enum BingMapsImageryStyle
    {
        /// <summary>
        /// Aerial imagery without labels.
        /// </summary>
        Aerial,

        /// <summary>
        /// Aerial imagery with labels.
        /// </summary>
        AerialWithLabels,

        /// <summary>
        /// Road map imagery.
        /// </summary>
        Road
    }
}
