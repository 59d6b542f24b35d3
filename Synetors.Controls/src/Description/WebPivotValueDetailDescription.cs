/*
 * Holds a pivot value's details, field for field the same as WebPivotValueDescription, but under
 * the type name WebPivotValueDetail and the alias PivotValueDetail. Each setter stores its value
 * and hands the property name to MarkDirty, and those names match the keys in
 * WebPivotValueDetailDescriptionMetadata's table. The Detail property of
 * WebPivotValueEventArgsDescription holds an instance of this type.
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
    public  class WebPivotValueDetailDescription : Synetors.Description
    {
        private string _member;
        private string _displayName;
        /// <summary>
        /// The single aggregator and the aggregator array are stored separately. Assigning one
        /// leaves the other untouched, and no check requires them to agree.
        /// </summary>
        private Synetors.Controls.Description.WebPivotAggregatorDescription _aggregate;
        private Synetors.Controls.Description.WebPivotAggregatorDescription[] _aggregateList;
        private bool _enabled;
        /// <summary>
        /// Typed object and described as Unknown in the metadata, so any value, including null, is
        /// stored as given.
        /// </summary>
        private object _styles;
        private string _dataType;
        private string _formatter;
        
        /// <summary>
        /// Hides the inherited member of the same name; the detail metadata has a matching
        /// __marshalByValue entry.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static new bool __marshalByValue = true;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotValueDetail";
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotValueDetail";
            }
        }
        
        public WebPivotValueDetailDescription()
        {
        }
        
        /// <summary>
        /// Stored without validation; an empty or null member name is kept and marked dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("member")]
        public string Member
        {
            get
            {
                return this._member;
            }
            set
            {
                this._member = value;
                MarkDirty("Member");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("displayName")]
        public string DisplayName
        {
            get
            {
                return this._displayName;
            }
            set
            {
                this._displayName = value;
                MarkDirty("DisplayName");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("aggregate")]
        public Synetors.Controls.Description.WebPivotAggregatorDescription Aggregate
        {
            get
            {
                return this._aggregate;
            }
            set
            {
                this._aggregate = value;
                MarkDirty("Aggregate");
            }
        }
        
        /// <summary>
        /// The array is held by reference, so replacing an element in place is not reported to
        /// MarkDirty; assigning a new array is.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("aggregateList")]
        public Synetors.Controls.Description.WebPivotAggregatorDescription[] AggregateList
        {
            get
            {
                return this._aggregateList;
            }
            set
            {
                this._aggregateList = value;
                MarkDirty("AggregateList");
            }
        }
        
        /// <summary>
        /// Starts false in a new instance, because the constructor assigns nothing.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("enabled")]
        public bool Enabled
        {
            get
            {
                return this._enabled;
            }
            set
            {
                this._enabled = value;
                MarkDirty("Enabled");
            }
        }
        
        [System.Runtime.CompilerServices.ClientNameAttribute("styles")]
        public object Styles
        {
            get
            {
                return this._styles;
            }
            set
            {
                this._styles = value;
                MarkDirty("Styles");
            }
        }
        
        /// <summary>
        /// The metadata lists nine names for this string, but the setter accepts any string, so a
        /// name outside that list is still stored and marked dirty.
        /// </summary>
        [System.Runtime.CompilerServices.ClientNameAttribute("dataType")]
        public string DataType
        {
            get
            {
                return this._dataType;
            }
            set
            {
                this._dataType = value;
                MarkDirty("DataType");
            }
        }
        
        /// <summary>
        /// The backing field _formatter differs from the FormatterRef name used for the property,
        /// MarkDirty and the client. The metadata describes it as an event reference to a formatter
        /// handler, not as a formatted string.
        /// </summary>
        [System.Runtime.CompilerServices.NativePropertyAttribute()]
[System.Runtime.CompilerServices.ClientNameAttribute("formatterRef")]
        public string FormatterRef
        {
            get
            {
                return this._formatter;
            }
            set
            {
                this._formatter = value;
                MarkDirty("FormatterRef");
            }
        }
    }
}
