/*
 * Holds the pivot grid's UI settings as a description with two flags and two string choices. Each
 * setter stores the value and passes the property name to MarkDirty, so changes are tracked per
 * property. Unlike the pivot value and keys descriptions, this class declares no marshal-by-value
 * flag, and its metadata marks it only as a plain object.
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
    public  class WebPivotUISettingsDescription : Synetors.Description
    {
        /// <summary>
        /// The constructor sets nothing, so both flags start false and both strings start null in a
        /// new instance.
        /// </summary>
        private bool _showConfiguration;
        private bool _showRowHeaders;
        private string _rowLayout;
        private string _horizontalSummariesPosition;
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotUISettings";
            }
        }
        
        public WebPivotUISettingsDescription()
        {
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("showConfiguration")]
        public bool ShowConfiguration
        {
            get
            {
                return this._showConfiguration;
            }
            set
            {
                this._showConfiguration = value;
                MarkDirty("ShowConfiguration");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("showRowHeaders")]
        public bool ShowRowHeaders
        {
            get
            {
                return this._showRowHeaders;
            }
            set
            {
                this._showRowHeaders = value;
                MarkDirty("ShowRowHeaders");
            }
        }
        
        /// <summary>
        /// RowLayout is a free string here. The metadata lists Vertical and Horizontal as its
        /// names, but this setter also stores a value outside that list, such as Diagonal, and
        /// marks it dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("rowLayout")]
        public string RowLayout
        {
            get
            {
                return this._rowLayout;
            }
            set
            {
                this._rowLayout = value;
                MarkDirty("RowLayout");
            }
        }
        
        /// <summary>
        /// As with RowLayout, the metadata lists Top and Bottom, but the setter stores and marks
        /// any string, including null.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("horizontalSummariesPosition")]
        public string HorizontalSummariesPosition
        {
            get
            {
                return this._horizontalSummariesPosition;
            }
            set
            {
                this._horizontalSummariesPosition = value;
                MarkDirty("HorizontalSummariesPosition");
            }
        }
    }
}
