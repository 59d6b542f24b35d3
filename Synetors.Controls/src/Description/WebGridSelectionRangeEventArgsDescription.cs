/*
 * Wraps one WebGridSelectionRangeDetailDescription as Detail under the
 * WebGridSelectionRangeEventArgs type name.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridSelectionRangeEventArgsDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridSelectionRangeEventArgs";
            }
        }

        public WebGridSelectionRangeEventArgsDescription()
        {
        }

        /// <summary>
        /// May be null; the setter keeps the reference as given and marks Detail dirty, without
        /// validating the detail object.
        /// </summary>
        WebGridSelectionRangeDetailDescription _detail;

        [ClientName("detail")]
        public WebGridSelectionRangeDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                this._detail = value;
                this.MarkDirty("Detail");
            }
        }

        /// <summary>
        /// The alias GridSelectionRangeEventArgs matches the __qualifiedNameTS value in the
        /// metadata.
        /// </summary>
        [DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridSelectionRangeEventArgs";
    }
}
