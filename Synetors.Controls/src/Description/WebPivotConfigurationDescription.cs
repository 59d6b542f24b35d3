/*
 * Describes a pivot configuration made of a row and a column dimension strategy, arrays of row,
 * column and filter dimensions, an array of values and a pivot keys object. Each setter stores the
 * given object or array and calls MarkDirty with the property name.
 * WebPivotConfigurationDescriptionMetadata registers the matching metadata and a constructor under
 * the name returned by Type.
 */
namespace Synetors.Controls.Description
{
    using Synetors.Controls;
    using System;
    using System.ComponentModel;
    using System.Dynamic;
    using System.Runtime.Versioning;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;

    [global::System.Runtime.CompilerServices.DontHideAttribute()]
    [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
    public class WebPivotConfigurationDescription : Description
    {
        /// <summary>
        /// RowStrategy and ColumnStrategy share one description type, and the metadata tags both as
        /// the same exported strategy type.
        /// </summary>
        private WebPivotDimensionStrategyDescription _rowStrategy;
        private WebPivotDimensionStrategyDescription _columnStrategy;
        /// <summary>
        /// Rows, Columns and Filters all hold WebPivotDimensionDescription arrays, so a
        /// WebPivotDateDimensionDescription, which derives from that type, can be placed in any of
        /// them.
        /// </summary>
        private WebPivotDimensionDescription[] _rows;
        private WebPivotDimensionDescription[] _columns;
        /// <summary>
        /// Values uses a separate value description type, registered through
        /// WebPivotValueDescriptionMetadata.
        /// </summary>
        private WebPivotValueDescription[] _values;
        private WebPivotDimensionDescription[] _filters;
        private WebPivotKeysDescription _pivotKeys;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PivotConfiguration";

        public virtual string Type
        {
            get
            {
                return "WebPivotConfiguration";
            }
        }

        public WebPivotConfigurationDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowStrategy")]
        public WebPivotDimensionStrategyDescription RowStrategy
        {
            get
            {
                return this._rowStrategy;
            }
            set
            {
                this._rowStrategy = value;
                MarkDirty("RowStrategy");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("columnStrategy")]
        public WebPivotDimensionStrategyDescription ColumnStrategy
        {
            get
            {
                return this._columnStrategy;
            }
            set
            {
                this._columnStrategy = value;
                MarkDirty("ColumnStrategy");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("rows")]
        public WebPivotDimensionDescription[] Rows
        {
            get
            {
                return this._rows;
            }
            // Arrays are stored by reference: replacing an element in place, as in Rows[0] = d,
            // bypasses this setter and so does not call MarkDirty; assign a new array to record
            // the change.
            set
            {
                this._rows = value;
                MarkDirty("Rows");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("columns")]
        public WebPivotDimensionDescription[] Columns
        {
            get
            {
                return this._columns;
            }
            set
            {
                this._columns = value;
                MarkDirty("Columns");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("values")]
        public WebPivotValueDescription[] Values
        {
            get
            {
                return this._values;
            }
            set
            {
                this._values = value;
                MarkDirty("Values");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("filters")]
        public WebPivotDimensionDescription[] Filters
        {
            get
            {
                return this._filters;
            }
            set
            {
                this._filters = value;
                MarkDirty("Filters");
            }
        }

        /// <summary>
        /// PivotKeys is a single object, not an array, and is registered through
        /// WebPivotKeysDescriptionMetadata.
        /// </summary>
        [global::System.Runtime.CompilerServices.ClientNameAttribute("pivotKeys")]
        public WebPivotKeysDescription PivotKeys
        {
            get
            {
                return this._pivotKeys;
            }
            set
            {
                this._pivotKeys = value;
                MarkDirty("PivotKeys");
            }
        }
    }
}
