/*
 * Holds a pivot grid record's settable state as a description object. Each property keeps its
 * value in a private field and, when set, passes its own name to MarkDirty so that changes are
 * tracked per property. The MarkDirty names match the keys in
 * WebPivotGridRecordDescriptionMetadata's table, and the ClientName attributes give the camel-case
 * names used on the client side.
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
    public  class WebPivotGridRecordDescription : Synetors.Description
    {
        private string _recordsRef;
        private double _level;
        private Synetors.Controls.Description.WebPivotDimensionDescription[] _dimensions;
        private string _totalRecordDimensionName;
        private double _dataIndex;
        
        /// <summary>
        /// Returns the same name that the record metadata class registers its factory and table
        /// under, so the two strings must change together.
        /// </summary>
        public  virtual string Type
        {
            get
            {
                return "WebPivotGridRecord";
            }
        }
        
        public WebPivotGridRecordDescription()
        {
        }
        
        /// <summary>
        /// Holds a reference string rather than the records themselves; the metadata describes this
        /// property as a data reference of kind object.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("recordsRef")]
        public string RecordsRef
        {
            get
            {
                return this._recordsRef;
            }
            set
            {
                this._recordsRef = value;
                MarkDirty("RecordsRef");
            }
        }
        
        /// <summary>
        /// Stored as a double to match the Number:double entry in the metadata. No range check is
        /// made, so negative, fractional or NaN values are kept as given and still marked dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("level")]
        public double Level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
                MarkDirty("Level");
            }
        }
        
        /// <summary>
        /// The array reference is stored as given. Changing its elements later does not go through
        /// this setter and so is not marked dirty; only assigning a new array is.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dimensions")]
        public Synetors.Controls.Description.WebPivotDimensionDescription[] Dimensions
        {
            get
            {
                return this._dimensions;
            }
            set
            {
                this._dimensions = value;
                MarkDirty("Dimensions");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("totalRecordDimensionName")]
        public string TotalRecordDimensionName
        {
            get
            {
                return this._totalRecordDimensionName;
            }
            set
            {
                this._totalRecordDimensionName = value;
                MarkDirty("TotalRecordDimensionName");
            }
        }
        
        /// <summary>
        /// Like Level, this is a double with no range check; an index such as 3 is held as 3.0.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dataIndex")]
        public double DataIndex
        {
            get
            {
                return this._dataIndex;
            }
            set
            {
                this._dataIndex = value;
                MarkDirty("DataIndex");
            }
        }
    }
}
