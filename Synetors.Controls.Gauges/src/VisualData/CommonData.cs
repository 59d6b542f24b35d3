namespace Synetors.Controls.Gauges.VisualData
{
	/// <summary>
	/// Represents a serializable element that holds common visual properties such as border brush/thickness.
	/// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    public class CommonData
    {
        /// <summary>
        /// Gets or sets the border's color.
        /// </summary>
        public string BorderBrush { get; set; }
        /// <summary>
        /// Gets or sets the thickness of the border.
        /// </summary>
        public string BorderThickness { get; set; }
    }
}
