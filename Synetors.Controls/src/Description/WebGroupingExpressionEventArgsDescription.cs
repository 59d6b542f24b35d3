/*
 * Carries the payload of a grouping expression event: Detail holds an array of
 * WebGroupingExpressionDescription entries and is exposed to the client as detail. Assigning
 * Detail stores the array and calls MarkDirty with the C# property name.
 */
using System;
using Synetors.Controls.Primitives;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description {
    [DontObfuscate]
    [DontHide]
    public class WebGroupingExpressionEventArgsDescription : Description
    {
                                        
                                
        #region Constructor
        
        public WebGroupingExpressionEventArgsDescription(){        
            
            
        }
                                
        #endregion
        
                                
        
        #region Description
                                                        
        /// <summary>
        /// Static flag and alias shared by all instances. GroupingExpressionEventArgs is the alias,
        /// without the Web prefix that Type adds.
        /// </summary>
        [DontObfuscate]
        private static bool __marshalByValue = true;
        
        [DontObfuscate]
        private static string __marshalByValueAlias = "GroupingExpressionEventArgs";
                                        
        /// <summary>
        /// Returns WebGroupingExpressionEventArgs, the same Web-prefixed form each description type
        /// here uses as its registration key.
        /// </summary>
        public virtual string Type {
            get
            {
                return "WebGroupingExpressionEventArgs";
            }
        }
        
        #endregion
        
        #region Options
                
        /// <summary>
        /// Stored by reference, so MarkDirty runs only when a whole new array, or null, is
        /// assigned. Changes to the array's elements never reach it.
        /// </summary>
        private WebGroupingExpressionDescription[] _detail;
                
        [ClientName("detail")]
        public WebGroupingExpressionDescription[] Detail {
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
