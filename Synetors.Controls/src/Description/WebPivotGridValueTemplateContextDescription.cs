/*
 * Carries what a pivot grid value template receives, as a single Implicit property that marks
 * itself dirty on every set. The static marshal-by-value flag and the alias
 * PivotGridValueTemplateContext give the client-side name this description is passed by value as.
 * The metadata table lists the same flag.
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
    public  class WebPivotGridValueTemplateContextDescription : Synetors.Description
    {
        private Synetors.Controls.Description.WebPivotValueDescription _implicit;
        
        /// <summary>
        /// Declared with new because it hides an inherited member of the same name from
        /// Description; the alias field has no such base member.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static new bool __marshalByValue = true;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotGridValueTemplateContext";
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotGridValueTemplateContext";
            }
        }
        
        public WebPivotGridValueTemplateContextDescription()
        {
        }
        
        /// <summary>
        /// Null is stored and marked dirty like any other value; no check ties the value to a
        /// registered pivot value.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("implicit")]
        public Synetors.Controls.Description.WebPivotValueDescription Implicit
        {
            get
            {
                return this._implicit;
            }
            set
            {
                this._implicit = value;
                MarkDirty("Implicit");
            }
        }
    }
}
