namespace Synetors.Controls.Description
{
    using System.Windows;

    /// <summary>
    /// A description of `string` target.
    /// </summary>
    public class StringDescription
    : Synetors.Controls.Description.Description
    {
        /// <summary>Gets or sets the `Value` of this `StringDescription`.</summary>
        [global::System.Runtime.CompilerServices.NativeProperty()]
        [global::System.Runtime.CompilerServices.ClientName("value")]
        public string Value
        {
            // This is an auto-property, so setting it does not call MarkDirty.
            get;
            set;
        }
    }
}
