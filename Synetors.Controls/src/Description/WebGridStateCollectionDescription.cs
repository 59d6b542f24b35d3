/*
 * Describes one entry of a grid state collection: an id string, an untyped parent row identifier,
 * and a nested WebGridStateInfoDescription held under State. Each setter stores its value and then
 * calls MarkDirty with the C# property name, which matches the key in the companion metadata
 * class. Because grid state info in turn holds an array of these entries, the two types nest
 * inside each other.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [DontHide]
    public class WebGridStateCollectionDescription : Description
    {
                                        
                                
        #region Constructor
        
        public WebGridStateCollectionDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Mirrors the __marshalByValue entry in the metadata. The GridStateCollection alias below
        /// is also the element alias of the RowIslands entry in the grid state info metadata.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridStateCollection";
                                        
        public virtual string Type {
            get
            {
                return "WebGridStateCollection";
            }
        }
        
        #endregion
        
        #region Options
                
        private string _id;
                
        [ClientName("id")]
        public string Id {
            get{ 
                return this._id;
            }
            set {                
                this._id = value;
                this.MarkDirty("Id");                
            }
        }        
        private object _parentRowID;
                
        /// <summary>
        /// Typed as object and described as Unknown, so any row identifier value, or null, is
        /// stored as given.
        /// </summary>
        [ClientName("parentRowID")]
        public object ParentRowID {
            get{ 
                return this._parentRowID;
            }
            set {                
                this._parentRowID = value;
                this.MarkDirty("ParentRowID");                
            }
        }        
        WebGridStateInfoDescription _state;
                        
        /// <summary>
        /// Holds a reference to a nested description. Changes made inside that object go through
        /// its own setters, not through this one, so this MarkDirty call happens only when the
        /// whole State object is replaced.
        /// </summary>
        [ClientName("state")]
        public WebGridStateInfoDescription State {
            get{ 
                return this._state;
            }
            set {                
                this._state = value;
                this.MarkDirty("State");                
            }
        }        
        #endregion        
    }
}
