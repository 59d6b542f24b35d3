/*
 * Holds the details of a row-pin event as a settable description object: row identifiers, the row
 * itself, a target index, the pin state, an owner and a cancel flag. Each setter stores the value
 * and then calls the inherited MarkDirty with the property's C# name, which is also the key used
 * for that property in WebPinRowEventArgsDetailDescriptionMetadata. The string returned by Type
 * matches the name under which that metadata class registers the constructor and the metadata, so
 * a context can build this object from that name.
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
    public class WebPinRowEventArgsDetailDescription : Description
    {
        /// <summary>
        /// RowID, RowKey and Owner are typed object and listed as Unknown in the metadata, so any
        /// value, including null, is stored without conversion.
        /// </summary>
        private object _rowID;
        private object _rowKey;
        private WebRowTypeDescription _row;
        /// <summary>
        /// InsertAtIndex is a double, matching its Number:double metadata entry; no range or
        /// integer check is made, so a value such as 2.5 or -1 is stored as given.
        /// </summary>
        private double _insertAtIndex;
        private bool _isPinned;
        private object _owner;
        private bool _cancel;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static bool __marshalByValue = true;

        [global::System.Runtime.CompilerServices.DontObfuscateAttribute()]
        private static string __marshalByValueAlias = "PinRowEventArgsDetail";

        /// <summary>
        /// Returns the fixed name WebPinRowEventArgsDetail, which must stay equal to the string
        /// passed to RegisterDescriptionConstructor and Register in the metadata class.
        /// </summary>
        public virtual string Type
        {
            get
            {
                return "WebPinRowEventArgsDetail";
            }
        }

        public WebPinRowEventArgsDetailDescription()
        {
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowID")]
        public object RowID
        {
            get
            {
                return this._rowID;
            }
            // Every setter here assigns first and then calls MarkDirty with the PascalCase
            // property name, not the camelCase client name such as rowID; assigning the value
            // already held still calls MarkDirty.
            set
            {
                this._rowID = value;
                MarkDirty("RowID");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("rowKey")]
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

        [global::System.Runtime.CompilerServices.ClientNameAttribute("row")]
        public WebRowTypeDescription Row
        {
            get
            {
                return this._row;
            }
            set
            {
                this._row = value;
                MarkDirty("Row");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("insertAtIndex")]
        public double InsertAtIndex
        {
            get
            {
                return this._insertAtIndex;
            }
            set
            {
                this._insertAtIndex = value;
                MarkDirty("InsertAtIndex");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("isPinned")]
        public bool IsPinned
        {
            get
            {
                return this._isPinned;
            }
            set
            {
                this._isPinned = value;
                MarkDirty("IsPinned");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("owner")]
        public object Owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                this._owner = value;
                MarkDirty("Owner");
            }
        }

        [global::System.Runtime.CompilerServices.ClientNameAttribute("cancel")]
        public bool Cancel
        {
            get
            {
                return this._cancel;
            }
            // Cancel is a plain bool stored like the other properties; nothing in this class acts
            // on its value.
            set
            {
                this._cancel = value;
                MarkDirty("Cancel");
            }
        }
    }
}
