/*
 * Describes the row data event arguments in the same way as the cancelable variant. The one Detail
 * property, here a WebRowDataEventArgsDetailDescription, is stored and marked dirty under "Detail"
 * when set.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRowDataEventArgsDescription : Synetors.Controls.Description.Description
    {
        
        /// <summary>
        /// The marshal-by-value flag and its alias. The alias matches the Type string with its Web
        /// prefix removed.
        /// </summary>
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        
        [DontObfuscate()]
        private static string __marshalByValueAlias = "RowDataEventArgs";

		private WebRowDataEventArgsDetailDescription _detail;

        /* Type 'RowDataEventArgs' */
        public virtual string Type
        { 
            get
            {
                return "WebRowDataEventArgs";
            }
        }
        
        public WebRowDataEventArgsDescription()
        {
        }
        
        [ClientName("detail")]
        public WebRowDataEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                // There is no equality or null check, so every assignment marks Detail dirty.
                _detail = value;
                this.MarkDirty("Detail");
            }
        }
    }
}
