/*
 * Holds a row-toggle event's detail object as a description and reports each change of Detail to
 * the inherited MarkDirty.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebRowToggleEventArgsDescription : Description
    {
        private WebRowToggleEventArgsDetailDescription _detail;

        /// <summary>
        /// Returns the name that WebRowToggleEventArgsDescriptionMetadata uses to register this
        /// class's factory and metadata, so the two must change together.
        /// </summary>
        virtual public string Type
        {
            get
            {
                return "WebRowToggleEventArgs";
            }
        }

        /// <summary>
        /// Gets or sets the detail.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("detail")]
        public WebRowToggleEventArgsDetailDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = value;
                // Runs on every assignment, even one that repeats the current value, because the
                // setter does not compare values.
                MarkDirty("Detail");
            }
        }
        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;

        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "RowToggleEventArgs";

    }
}
