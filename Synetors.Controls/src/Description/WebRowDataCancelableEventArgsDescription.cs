/*
 * Describes the cancelable row data event arguments. The single Detail property holds a
 * WebRowDataCancelableEventArgsDetailDescription and is marked dirty under "Detail" on each
 * assignment.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRowDataCancelableEventArgsDescription : Synetors.Controls.Description.Description
    {
        
        /// <summary>
        /// These fields mirror the __marshalByValue entry in the metadata. The alias equals the
        /// qualified name there, RowDataCancelableEventArgs.
        /// </summary>
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        
        [DontObfuscate()]
        private static string __marshalByValueAlias = "RowDataCancelableEventArgs";
        
        /* Type 'RowDataCancelableEventArgs' */
        public virtual string Type
        { 
            get
            {
                return "WebRowDataCancelableEventArgs";
            }
        }
        
        private WebRowDataCancelableEventArgsDetailDescription _detail;
        public WebRowDataCancelableEventArgsDescription()
        {
        }
        
        [ClientName("detail")]
        public WebRowDataCancelableEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                // Any value, including null, is stored and marked dirty, with no comparison
                // against the previous detail.
                _detail = value;
                this.MarkDirty("Detail");
            }
        }
    }
}
