/*
 * Describes a checkbox that adds an indeterminate flag to what WebCheckboxBaseDescription
 * provides, and reports the type key "WebCheckbox" through the overridden Type property.
 */
using System;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebCheckboxDescription : WebCheckboxBaseDescription
    {
        public override string Type { get { return "WebCheckbox"; } }
        public WebCheckboxDescription()
        {
        }

        /// <summary>
        /// Defaults to false until set; the setter marks "Indeterminate" dirty.
        /// </summary>
        private bool _indeterminate;
        [ClientName("indeterminate")]
        public bool Indeterminate
        {
            get
            {
                return this._indeterminate;
            }
            set
            {
                this._indeterminate = (bool)value;
                MarkDirty("Indeterminate");
            }
        }
    }
}
