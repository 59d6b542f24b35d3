/*
 * Wraps the context passed to a grid toolbar template. Its single option, Implicit, holds a
 * WebGridBaseDirectiveDescription reference that is exposed to the client as implicit. The setter
 * stores the reference and calls MarkDirty with Implicit, and changes made inside the referenced
 * directive do not pass through it.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [DontHide]
    public class WebGridToolbarTemplateContextDescription : Description
    {
                                        
                                
        #region Constructor
        
        public WebGridToolbarTemplateContextDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Mirrors the __marshalByValue entry in the companion metadata. The alias below matches
        /// its __qualifiedNameTS value.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridToolbarTemplateContext";
                                        
        /// <summary>
        /// WebGridToolbarTemplateContext is the key the metadata class uses for both its
        /// constructor delegate and its dictionary.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebGridToolbarTemplateContext";
            }
        }
        
        #endregion
        
        #region Options
                
        /// <summary>
        /// Declared without an access modifier, so it is private. Reassigning the property replaces
        /// the whole directive reference.
        /// </summary>
        WebGridBaseDirectiveDescription _implicit;
                        
        [ClientName("implicit")]
        public WebGridBaseDirectiveDescription Implicit {
            get{ 
                return this._implicit;
            }
            set {                
                this._implicit = value;
                this.MarkDirty("Implicit");                
            }
        }        
        #endregion        
    }
}
