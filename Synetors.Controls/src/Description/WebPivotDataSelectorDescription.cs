/*
 * Describes a pivot data selector element. It has four bool flags for whether its columns, rows,
 * filters and values sections are expanded, a string reference to a grid, and four string
 * references for the matching change events. Each setter stores the value and calls MarkDirty with
 * the property's C# name. Unlike the event-argument and configuration descriptions here, it
 * declares no marshal-by-value static fields, and its metadata gives it an element tag name.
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
    public class WebPivotDataSelectorDescription : Description
    {
        /// <summary>
        /// The four Expanded flags are false in a new instance until they are set.
        /// </summary>
        private bool _columnsExpanded;
        private bool _rowsExpanded;
        private bool _filtersExpanded;
        private bool _valuesExpanded;
        /// <summary>
        /// GridRef is a string naming a grid, not the grid object itself; the metadata marks it as
        /// a data reference.
        /// </summary>
        private string _gridRef;
        /// <summary>
        /// The backing fields for the event references drop the Ref suffix, while the properties,
        /// their MarkDirty calls and the metadata keys keep it; for example, _columnsExpandedChange
        /// backs ColumnsExpandedChangeRef.
        /// </summary>
        private string _columnsExpandedChange;
        private string _rowsExpandedChange;
        private string _filtersExpandedChange;
        private string _valuesExpandedChange;

        public virtual string Type
        {
            get
            {
                return "WebPivotDataSelector";
            }
        }

        public WebPivotDataSelectorDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("columnsExpanded")]
        public bool ColumnsExpanded
        {
            get
            {
                return this._columnsExpanded;
            }
            // Setting a flag to the value it already has still calls MarkDirty.
            set
            {
                this._columnsExpanded = value;
                MarkDirty("ColumnsExpanded");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowsExpanded")]
        public bool RowsExpanded
        {
            get
            {
                return this._rowsExpanded;
            }
            set
            {
                this._rowsExpanded = value;
                MarkDirty("RowsExpanded");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("filtersExpanded")]
        public bool FiltersExpanded
        {
            get
            {
                return this._filtersExpanded;
            }
            set
            {
                this._filtersExpanded = value;
                MarkDirty("FiltersExpanded");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("valuesExpanded")]
        public bool ValuesExpanded
        {
            get
            {
                return this._valuesExpanded;
            }
            set
            {
                this._valuesExpanded = value;
                MarkDirty("ValuesExpanded");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("gridRef")]
        public string GridRef
        {
            get
            {
                return this._gridRef;
            }
            set
            {
                this._gridRef = value;
                MarkDirty("GridRef");
            }
        }

        /// <summary>
        /// NativePropertyAttribute is applied only to the four event reference properties. Their
        /// client names end in ChangeRef, while the metadata ties each one to an event name without
        /// Ref, such as columnsExpandedChange.
        /// </summary>
        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("columnsExpandedChangeRef")]
        public string ColumnsExpandedChangeRef
        {
            get
            {
                return this._columnsExpandedChange;
            }
            set
            {
                // The setter only stores the reference string and marks ColumnsExpandedChangeRef
                // dirty; it does nothing else with the event.
                this._columnsExpandedChange = value;
                MarkDirty("ColumnsExpandedChangeRef");
            }
        }

        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowsExpandedChangeRef")]
        public string RowsExpandedChangeRef
        {
            get
            {
                return this._rowsExpandedChange;
            }
            set
            {
                this._rowsExpandedChange = value;
                MarkDirty("RowsExpandedChangeRef");
            }
        }

        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("filtersExpandedChangeRef")]
        public string FiltersExpandedChangeRef
        {
            get
            {
                return this._filtersExpandedChange;
            }
            set
            {
                this._filtersExpandedChange = value;
                MarkDirty("FiltersExpandedChangeRef");
            }
        }

        [global::System.Runtime.CompilerServices.NativePropertyAttribute()]
        [global::System.Runtime.CompilerServices.ClientNameAttribute("valuesExpandedChangeRef")]
        public string ValuesExpandedChangeRef
        {
            get
            {
                return this._valuesExpandedChange;
            }
            set
            {
                this._valuesExpandedChange = value;
                MarkDirty("ValuesExpandedChangeRef");
            }
        }
    }
}
