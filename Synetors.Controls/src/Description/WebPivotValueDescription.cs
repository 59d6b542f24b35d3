/*
 * Holds one pivot value definition as a description. It stores the member it reads, a display
 * name, a single aggregator, an array of aggregators, an enabled flag, styles, a data type and a
 * formatter reference. Every setter stores into its field and passes the property name to
 * MarkDirty; those names are the keys of WebPivotValueDescriptionMetadata's table. The static
 * marshal-by-value flag and the PivotValue alias mark the type as passed by value under that name.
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
    public  class WebPivotValueDescription : Synetors.Description
    {
        private string _member;
        private string _displayName;
        /// <summary>
        /// Aggregate and AggregateList are independent fields. Setting one neither changes nor
        /// checks the other, so Aggregate need not be an element of AggregateList.
        /// </summary>
        private Synetors.Controls.Description.WebPivotAggregatorDescription _aggregate;
        private Synetors.Controls.Description.WebPivotAggregatorDescription[] _aggregateList;
        private bool _enabled;
        /// <summary>
        /// Styles accepts any object. The metadata records its kind as Unknown, so nothing in this
        /// class constrains its shape.
        /// </summary>
        private object _styles;
        private string _dataType;
        private string _formatter;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static new bool __marshalByValue = true;
        
        [System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotValue";
        
        public  virtual string Type
        {
            get
            {
                return "WebPivotValue";
            }
        }
        
        public WebPivotValueDescription()
        {
        }
        
        /// <summary>
        /// Member is stored as given, with no check that it names an existing field of the data.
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
        /// The array is kept by reference. Editing its elements afterwards bypasses the setter and
        /// is not marked dirty.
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
        /// Defaults to false in a new instance, because the constructor sets nothing.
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
        
        /// <summary>
        /// Since Styles is typed object, a value type assigned here is boxed before it is stored.
        /// </summary>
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
        /// The metadata lists nine names for this string, from String through Image, but this
        /// setter stores any string, including null.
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
        /// The backing field is _formatter, while the property, the MarkDirty name and the client
        /// name all use FormatterRef. The metadata marks it as an event reference, so the string
        /// refers to a handler rather than holding formatted text.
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
