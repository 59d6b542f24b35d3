/*
 * Describes the detail of a row-toggle event: the row's id and key, whether the row is expanded,
 * and a cancel flag. Each setter stores the value and passes the C# property name, not the
 * ClientName, to MarkDirty, which is inherited through WebBaseEventArgsDetailDescription.
 */
namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscate]
    public class WebRowToggleEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
        /// <summary>
        /// Typed as object because the row id can hold any value; its metadata entry is "Unknown"
        /// rather than a concrete kind.
        /// </summary>
        private object _rowID;
        private object _rowKey;
        private bool _expanded;
        private bool _cancel;

        /// <summary>
        /// Overrides the base detail type's name and must match the name that
        /// WebRowToggleEventArgsDetailDescriptionMetadata registers.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebRowToggleEventArgsDetail";
            }
        }

        /// <summary>
        /// Gets or sets the row id.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("rowID")]
        public object RowID
        {
            get
            {
                return this._rowID;
            }
            set
            {
                this._rowID = value;
                MarkDirty("RowID");
            }
        }

        /// <summary>
        /// Gets or sets the row key.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("rowKey")]
        public object RowKey
        {
            get
            {
                return this._rowKey;
            }
            set
            {
                this._rowKey = value;
                MarkDirty("RowKey");
            }
        }

        /// <summary>
        /// Gets or sets the expanded.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("expanded")]
        public bool Expanded
        {
            get
            {
                return this._expanded;
            }
            set
            {
                this._expanded = value;
                MarkDirty("Expanded");
            }
        }

        /// <summary>
        /// Gets or sets the cancel.
        /// </summary>
        [System.Runtime.CompilerServices.ClientName("cancel")]
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            set
            {
                this._cancel = value;
                // Assigning the current value again still calls MarkDirty, since none of these
                // setters compares the old and new values.
                MarkDirty("Cancel");
            }
        }
        [System.Runtime.CompilerServices.DontObfuscate]
        private static bool __marshalByValue = true;

        /// <summary>
        /// Equals the name after "String:" in this type's __qualifiedNameTS metadata entry.
        /// </summary>
        [System.Runtime.CompilerServices.DontObfuscate]
        private static string __marshalByValueAlias = "RowToggleEventArgsDetail";

    }
}
