/*
 * Describes the arguments of a grid cell event: the cell's info, the grid it belongs to, the mouse
 * button as a string and a double-click flag. Its metadata class registers the CellInfo and
 * DataGrid metadata as dependencies on the first pass for a context. It then adds a factory and a
 * dictionary in which Button also carries a companion @names entry.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridCellEventArgsDescription : Description
    {
        private CellInfoDescription _cellInfo;
        private DataGridDescription _grid;
        /// <summary>
        /// Button is a plain string, and the setter accepts any text, including values absent from
        /// the Button@names list.
        /// </summary>
        private string _button;
        private bool _isDoubleClick;

        public virtual string Type
        {
            get {
                return "GridCellEventArgs";
            }
        }

        public GridCellEventArgsDescription()
        {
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

        [ClientName("grid")]
        public DataGridDescription Grid
        {
            get { return _grid; }
            set
            {
                _grid = value;
                MarkDirty("Grid");
            }
        }

        [ClientName("button")]
        public string Button
        {
            get { return _button; }
            set
            {
                _button = value;
                MarkDirty("Button");
            }
        }

        [ClientName("isDoubleClick")]
        public bool IsDoubleClick
        {
            get { return _isDoubleClick; }
            set
            {
                _isDoubleClick = value;
                MarkDirty("IsDoubleClick");
            }
        }
    }

    public class GridCellEventArgsDescriptionMetadata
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
            CellInfoDescriptionMetadata.Register(context);
            // Both dependencies register only when the context did not already report this
            // dictionary, CellInfo before DataGrid.
            DataGridDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["CellInfo"] = "ExportedType:CellModel";
            metadata["Grid"] = "ExportedType:Grid";
            // The Button@names key carries the semicolon-separated member names for the
            // string-backed Button entry; the @ suffix keeps it apart from the property keys.
            metadata["Button"] = "ExportedType:string:MouseButton";
            metadata["Button@names"] = "Left;Middle;Right;Unkown";
            // Boolean descriptor for the flag, which defaults to false until set.
            metadata["IsDoubleClick"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridCellEventArgs", () => { return new GridCellEventArgsDescription(); });
            context.Register("GridCellEventArgs", _metadata);
        }
    }
}
