namespace Synetors.Controls.Description
{
    using System.Windows;

    /// <summary>
    /// A description of `double` target.
    /// </summary>
    public class NumberDescription
    : Synetors.Controls.Description.Description
    {
        /// <summary>Gets or sets the `Value` of this `NumberDescription`.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty()]
        [global::System.Runtime.CompilerServices.ClientName("value")]
        public double Value
        {
            // Defaults to 0 when it is never set, and like Value above it is not tracked by
            // MarkDirty.
            get;
            set;
        }
    }
}
