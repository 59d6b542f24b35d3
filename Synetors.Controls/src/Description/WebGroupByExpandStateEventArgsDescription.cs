/*
 * Carries the payload of a group-by expand state event: an array of
 * WebGroupByExpandStateDescription entries under Detail, exposed to the client as detail. As in
 * the other descriptions, the setter stores the value and calls MarkDirty with the C# property
 * name.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [DontHide]
    public class WebGroupByExpandStateEventArgsDescription : Description
    {
                                        
                                
        #region Constructor
        
        public WebGroupByExpandStateEventArgsDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Mirrors the __marshalByValue entry in the metadata. The alias matches its
        /// __qualifiedNameTS value.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        [DontObfuscate]
        private static string __marshalByValueAlias = "GroupByExpandStateEventArgs";
                                        
        public virtual string Type {
            get
            {
                return "WebGroupByExpandStateEventArgs";
            }
        }
        
        #endregion
        
        #region Options
                
        /// <summary>
        /// Assigning a new array calls MarkDirty. Editing elements of the current array does not,
        /// because the setter runs only on assignment. A null array is stored as is.
        /// </summary>
        private WebGroupByExpandStateDescription[] _detail;
                
        [ClientName("detail")]
        public WebGroupByExpandStateDescription[] Detail {
            get{ 
                return this._detail;
            }
            set {                
                this._detail = value;
                this.MarkDirty("Detail");                
            }
        }        
        #endregion        
    }
}
