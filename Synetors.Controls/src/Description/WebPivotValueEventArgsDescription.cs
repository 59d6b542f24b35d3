/*
 * Wraps a pivot value event's payload as a description with a single Detail property, which holds
 * a pivot value detail and marks itself dirty on each set. The static marshal-by-value flag and
 * the PivotValueEventArgs alias give the name it is passed by value as.
 */
namespace Synetors.Controls.Description 
{
    using System;
    using Synetors;
    using Synetors.Controls;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Media3D;
    using Synetors;

    [System.Runtime.CompilerServices.DontHideAttribute()]
[System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public  class WebPivotValueEventArgsDescription : Synetors.Description
    {
        private Synetors.Controls.Description.WebPivotValueDetailDescription _detail;
        
        /// <summary>
        /// Hides the inherited member of the same name; the event args metadata lists the matching
        /// __marshalByValue entry.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static new bool __marshalByValue = true;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotValueEventArgs";
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotValueEventArgs";
            }
        }
        
        public WebPivotValueEventArgsDescription()
        {
        }
        
        /// <summary>
        /// Only assigning a new detail is marked dirty. Changes made inside the held detail go
        /// through that object's own setters.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("detail")]
        public Synetors.Controls.Description.WebPivotValueDetailDescription Detail
        {
            get
            {
                return this._detail;
            }
            set
            {
                this._detail = value;
                MarkDirty("Detail");
            }
        }
    }
}
