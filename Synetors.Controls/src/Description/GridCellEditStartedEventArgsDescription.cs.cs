/*
 * Describes the arguments raised when a cell edit starts, with the same three members as the
 * edit-ended arguments: a column description, an integer row and a string item reference. Its
 * metadata holds three entries and names DataGridColumn as an exported type. EnsureMetadata
 * registers that type's metadata on the first pass for a context.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridCellEditStartedEventArgsDescription : Description
    {
        /// <summary>
        /// The column is a full DataGridColumnDescription object, while ItemRef is only a string
        /// reference.
        /// </summary>
        private DataGridColumnDescription _column;
        private int _row;
        private string _itemRef;

        public virtual string Type
        {
            get {
                return "GridCellEditStartedEventArgs";
            }
        }

        public GridCellEditStartedEventArgsDescription()
        {
        }

        [ClientName("column")]
        public DataGridColumnDescription Column
        {
            get { return _column; }
            set
            {
                _column = value;
                MarkDirty("Column");
            }
        }

        [ClientName("row")]
        public int Row
        {
            get { return _row; }
            set
            {
                // No range check: negative values and values past the last row are stored as
                // given.
                _row = value;
                MarkDirty("Row");
            }
        }

        [ClientName("itemRef")]
        public string ItemRef
        {
            get { return _itemRef; }
            set
            {
                _itemRef = value;
                MarkDirty("ItemRef");
            }
        }
    }

    public class GridCellEditStartedEventArgsDescriptionMetadata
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
            // Placed after MarkSeen, so it runs only when the context had not yet reported this
            // dictionary.
            DataGridColumnDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["Column"] = "ExportedType:DataGridColumn";
            metadata["Row"] = "Number:int";
            metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // The context gets a new GridCellEditStartedEventArgsDescription each time it invokes
            // this factory.
            context.RegisterDescriptionConstructor("GridCellEditStartedEventArgs", () => { return new GridCellEditStartedEventArgsDescription(); });
            context.Register("GridCellEditStartedEventArgs", _metadata);
        }
    }
}
