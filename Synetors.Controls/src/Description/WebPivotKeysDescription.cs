/*
 * Holds the pivot keys settings as a description with six string properties. Each property is kept
 * in its own field and reported by name to MarkDirty when set. The MarkDirty names match the
 * metadata table's keys, and the ClientName attributes give the camel-case client names. The
 * static marshal-by-value flag and the PivotKeys alias mark the type as passed by value under that
 * name.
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
    public  class WebPivotKeysDescription : Synetors.Description
    {
        private string _children;
        private string _records;
        private string _aggregations;
        private string _level;
        private string _columnDimensionSeparator;
        private string _rowDimensionSeparator;
        
        /// <summary>
        /// Hides the inherited member of the same name; the keys metadata records the matching
        /// __marshalByValue entry.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static new bool __marshalByValue = true;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotKeys";
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotKeys";
            }
        }
        
        public WebPivotKeysDescription()
        {
        }
        
        /// <summary>
        /// Children, Records and Aggregations are plain strings, both here and in the metadata. No
        /// check keeps them distinct from each other, so two properties may hold the same name.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("children")]
        public string Children
        {
            get
            {
                return this._children;
            }
            set
            {
                this._children = value;
                MarkDirty("Children");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("records")]
        public string Records
        {
            get
            {
                return this._records;
            }
            set
            {
                this._records = value;
                MarkDirty("Records");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("aggregations")]
        public string Aggregations
        {
            get
            {
                return this._aggregations;
            }
            set
            {
                this._aggregations = value;
                MarkDirty("Aggregations");
            }
        }
        
        /// <summary>
        /// Unlike the record description, where Level is a double, here Level is a string, matching
        /// its String entry in the keys metadata.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("level")]
        public string Level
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
        /// The setter does not compare with the current value, so assigning the same separator
        /// again still calls MarkDirty. Null and empty strings are stored as given.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("columnDimensionSeparator")]
        public string ColumnDimensionSeparator
        {
            get
            {
                return this._columnDimensionSeparator;
            }
            set
            {
                this._columnDimensionSeparator = value;
                MarkDirty("ColumnDimensionSeparator");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("rowDimensionSeparator")]
        public string RowDimensionSeparator
        {
            get
            {
                return this._rowDimensionSeparator;
            }
            set
            {
                this._rowDimensionSeparator = value;
                MarkDirty("RowDimensionSeparator");
            }
        }
    }
}
