/*
 * Describes the payload of a select item event: Detail holds the item, and setting it stores the
 * value and then calls MarkDirty with the property name.
 */
namespace Synetors.Controls.Description
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Defines a descriptive object for 'WebSelectItemComponentEventArgs'.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class WebSelectItemComponentEventArgsDescription : Description
    {
        private WebSelectItemDescription _detail;

        public virtual string Type => "WebSelectItemComponentEventArgs";
    
        public WebSelectItemComponentEventArgsDescription()
        {
        }

        [ClientName("detail")]
        public WebSelectItemDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = value;
                MarkDirty(nameof(Detail));
            }
        }

        /// <summary>
        /// The metadata table carries a matching __marshalByValue entry, and the alias equals the
        /// name after "String:" in that table's __qualifiedNameTS value.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "SelectItemComponentEventArgs";
    }
}
