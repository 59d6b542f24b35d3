/*
 * Describes WebGridTemplateContext, whose single property Implicit refers to a
 * WebGridBaseDirectiveDescription.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Runtime.CompilerServices;


    [DontHide()]
    [DontObfuscate()]
    public class WebGridTemplateContextDescription : Synetors.Controls.Description.Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridTemplateContext";
            }
        }

        public WebGridTemplateContextDescription()
        {
        }

        /// <summary>
        /// Stored by reference and may be null; assigning the same object again still marks
        /// Implicit dirty.
        /// </summary>
        WebGridBaseDirectiveDescription _implicit;

        [ClientName("implicit")]
        public WebGridBaseDirectiveDescription Implicit
        {
            get
            {
                return _implicit;
            }
            set
            {
                this._implicit = value;
                this.MarkDirty("Implicit");
            }
        }

        /// <summary>
        /// The alias GridTemplateContext matches the __qualifiedNameTS value in the metadata.
        /// </summary>
        [DontObfuscateAttribute()]
        private static bool __marshalByValue = true;
        [DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "GridTemplateContext";
    }
}
