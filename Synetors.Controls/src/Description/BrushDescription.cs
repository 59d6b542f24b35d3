namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// A description of `Brush` target.
    /// </summary>
    public class BrushDescription
    : Synetors.Controls.Description.Description
    {
        /// <summary>Gets or sets the `Value` of this `BrushDescription`.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty()]
        [global::System.Runtime.CompilerServices.ClientName("value")]
        public string Value
        {
            // The brush is held as a string and is not converted to a Brush in this class.
            get;
            set;
        }
    }
}
