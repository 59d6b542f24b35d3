/*
 * Describes the arguments of a cell value change: an edit id, the cell info, a column reference
 * string, the item, and the old and new values. The item and both values are typed as object and
 * listed as Unknown in the metadata, so any value can be stored. EnsureMetadata registers the
 * CellInfo metadata on the first pass for a context, and Register adds a factory and the six-entry
 * dictionary.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridCellValueChangingEventArgsDescription : Description
    {
        /// <summary>
        /// EditID defaults to 0 and is stored exactly as the setter receives it.
        /// </summary>
        private int _editID;
        private CellInfoDescription _cellInfo;
        private string _columnRef;
        /// <summary>
        /// The three object fields take any value, boxed value types included, and start null.
        /// </summary>
        private object _item;
        private object _oldValue;
        private object _newValue;

        public virtual string Type
        {
            get {
                return "GridCellValueChangingEventArgs";
            }
        }

        public GridCellValueChangingEventArgsDescription()
        {
        }

        [ClientName("editID")]
        public int EditID
        {
            get { return _editID; }
            set
            {
                _editID = value;
                MarkDirty("EditID");
            }
        }

        [ClientName("cellInfo")]
        public CellInfoDescription CellInfo
        {
            get { return _cellInfo; }
            set
            {
                _cellInfo = value;
                MarkDirty("CellInfo");
            }
        }

        [ClientName("columnRef")]
        public string ColumnRef
        {
            get { return _columnRef; }
            set
            {
                _columnRef = value;
                MarkDirty("ColumnRef");
            }
        }

        [ClientName("item")]
        public object Item
        {
            get { return _item; }
            set
            {
                _item = value;
                MarkDirty("Item");
            }
        }

        [ClientName("oldValue")]
        public object OldValue
        {
            get { return _oldValue; }
            set
            {
                _oldValue = value;
                MarkDirty("OldValue");
            }
        }

        [ClientName("newValue")]
        public object NewValue
        {
            get { return _newValue; }
            set
            {
                _newValue = value;
                MarkDirty("NewValue");
            }
        }
    }

    public class GridCellValueChangingEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            // Runs only when the context did not already report this dictionary, after MarkSeen.
            CellInfoDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["EditID"] = "Number:int";
            metadata["CellInfo"] = "ExportedType:CellInfo";
            // The column is held here as a string reference, not as a column description object as
            // in the edit event arguments.
            metadata["ColumnRef"] = "(w:Column,p:Column)DataRef::object";
            // Unknown is the descriptor for the three object-typed members, which carry no fixed
            // type.
            metadata["Item"] = "Unknown";
            metadata["OldValue"] = "Unknown";
            metadata["NewValue"] = "Unknown";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridCellValueChangingEventArgs", () => { return new GridCellValueChangingEventArgsDescription(); });
            context.Register("GridCellValueChangingEventArgs", _metadata);
        }
    }
}
