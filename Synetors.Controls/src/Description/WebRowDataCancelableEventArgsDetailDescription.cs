/*
 * Describes the detail of a cancelable row data event as nine tracked properties: two described
 * types (CellID and Owner), one bool and six untyped objects. Each setter stores its value and
 * then calls MarkDirty with the property's own name. That name matches the key under which
 * WebRowDataCancelableEventArgsDetailDescriptionMetadata types the property, and the
 * marshal-by-value fields mirror that metadata's __marshalByValue entry.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Windows.Markup;
    using System.Runtime.CompilerServices;
    using Synetors.Controls.Description;
    
    
    [DontObfuscate()]
    [DontHide()]
    public class WebRowDataCancelableEventArgsDetailDescription : Synetors.Controls.Description.Description
    {
        
        [DontObfuscate()]
        private static bool __marshalByValue = true;
        
        [DontObfuscate()]
        private static string __marshalByValueAlias = "RowDataCancelableEventArgsDetail";
        
        /* Type 'RowDataCancelableEventArgsDetail' */
        public virtual string Type
        { 
            get
            {
                return "WebRowDataCancelableEventArgsDetail";
            }
        }
        
        /// <summary>
        /// The two described-type fields match ExportedType entries in the metadata, and the object
        /// fields match its Unknown entries.
        /// </summary>
        private WebGridCellIdentifierDescription _cellID;
        private object _oldValue;
        private object _newValue;
        /// <summary>
        /// Defaults to false until it is set. Only an explicit assignment marks IsAddRow dirty.
        /// </summary>
        private bool _isAddRow;
        private WebGridBaseDirectiveDescription _owner;
        private object _data;
        private object _rowData;
        private object _primaryKey;
        private object _rowKey;
        /// <summary>
        /// The constructor sets nothing, so every field starts at its default and nothing is marked
        /// dirty here.
        /// </summary>
        public WebRowDataCancelableEventArgsDetailDescription()
        {
        }
        
        [ClientName("cellID")]
        public WebGridCellIdentifierDescription CellID
        {
            get
            {
                return _cellID;
            }
            set
            {
                _cellID = value;
                this.MarkDirty("CellID");
            }
        }
        
        [ClientName("oldValue")]
        public object OldValue
        {
            get
            {
                return _oldValue;
            }
            set
            {
                // Held as an object with no conversion, so any value, boxed or reference, is kept
                // exactly as assigned.
                _oldValue = value;
                this.MarkDirty("OldValue");
            }
        }
        
        [ClientName("newValue")]
        public object NewValue
        {
            get
            {
                return _newValue;
            }
            set
            {
                _newValue = value;
                this.MarkDirty("NewValue");
            }
        }
        
        [ClientName("isAddRow")]
        public bool IsAddRow
        {
            get
            {
                return _isAddRow;
            }
            set
            {
                _isAddRow = value;
                this.MarkDirty("IsAddRow");
            }
        }
        
        /// <summary>
        /// Owner holds a WebGridBaseDirectiveDescription, the type whose metadata the detail
        /// metadata class registers alongside the cell identifier.
        /// </summary>
        [ClientName("owner")]
        public WebGridBaseDirectiveDescription Owner
        {
            get
            {
                return _owner;
            }
            set
            {
                _owner = value;
                this.MarkDirty("Owner");
            }
        }
        
        /// <summary>
        /// Data, RowData, PrimaryKey and RowKey are independent fields, so setting one does not
        /// update the others.
        /// </summary>
        [ClientName("data")]
        public object Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                this.MarkDirty("Data");
            }
        }
        
        [ClientName("rowData")]
        public object RowData
        {
            get
            {
                return _rowData;
            }
            set
            {
                _rowData = value;
                this.MarkDirty("RowData");
            }
        }
        
        [ClientName("primaryKey")]
        public object PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
            set
            {
                _primaryKey = value;
                this.MarkDirty("PrimaryKey");
            }
        }
        
        [ClientName("rowKey")]
        public object RowKey
        {
            get
            {
                return _rowKey;
            }
            set
            {
                // Like the other setters, this one marks an unchanged value dirty, because there
                // is no equality check.
                _rowKey = value;
                this.MarkDirty("RowKey");
            }
        }
    }
}
