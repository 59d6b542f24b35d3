namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// A description of `Color` target.
    /// </summary>
    public class ColorDescription
    : Synetors.Controls.Description.Description
    {
        /// <summary>Gets or sets the `Value` of this `ColorDescription`.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty()]
        [global::System.Runtime.CompilerServices.ClientName("value")]
        public string Value
        {
            // The color is held as a string and is not converted to a Color in this class.
            get;
            set;
        }
    }
}
