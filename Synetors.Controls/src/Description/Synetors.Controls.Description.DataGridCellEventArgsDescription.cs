/*
 * Describes a data grid cell event: the cell info, the grid, the mouse button name and a
 * double-click flag, where each setter stores its value and calls MarkDirty with the property's
 * name. A companion class builds a static metadata map on first use. It announces that map to a
 * context once, together with the CellInfo and DataGrid metadata the map refers to, then registers
 * a constructor and the map under "DataGridCellEventArgs".
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class DataGridCellEventArgsDescription : Description
    {
        private CellInfoDescription _cellInfo;
        [System.Runtime.CompilerServices.ClientNameAttribute("cellInfo")]
        public CellInfoDescription CellInfo { 
            get { return this._cellInfo; } 
            set { this._cellInfo = value; MarkDirty("CellInfo"); }
        }

        /// <summary>
        /// Returns a fixed name whatever the object's state. It equals the key used in Register,
        /// and subclasses may override it.
        /// </summary>
        public virtual string Type 
        { 
            get { return "DataGridCellEventArgs"; } 
        }
        private DataGridDescription _grid;
        [System.Runtime.CompilerServices.ClientNameAttribute("grid")]
        public DataGridDescription Grid { 
            get { return this._grid; } 
            set { this._grid = value; MarkDirty("Grid"); }
        }

        private string _button;
        [System.Runtime.CompilerServices.ClientNameAttribute("button")]
        public string Button { 
            get { return this._button; } 
            set { this._button = value; MarkDirty("Button"); }
        }

        private bool _isDoubleClick;
        [System.Runtime.CompilerServices.ClientNameAttribute("isDoubleClick")]
        public bool IsDoubleClick { 
            get { return this._isDoubleClick; } 
            set { this._isDoubleClick = value; MarkDirty("IsDoubleClick"); }
        }

    }

    public class DataGridCellEventArgsDescriptionMetadata
    {
        /// <summary>
        /// Shared by every call and every context. EnsureMetadata fills it on first use, and the
        /// same dictionary object is handed to the context.
        /// </summary>
        static Dictionary<string, string> _metadata;

        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // When HasMetadata reports this map, the method returns early and skips MarkSeen and
            // both nested registrations.
            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            CellInfoDescriptionMetadata.Register(context);
            DataGridDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["CellInfo"] = "ExportedType:CellInfo";
            metadata["Grid"] = "ExportedType:DataGrid";
            metadata["Button"] = "ExportedType:string:MouseButton";
            // This companion entry lists the allowed Button strings: four values separated by
            // semicolons.
            metadata["Button@names"] = "Left;Middle;Right;Unkown";
            metadata["IsDoubleClick"] = "Boolean";
        }


        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // Each invocation of the factory creates a new description whose properties are all at
            // their defaults.
            context.RegisterDescriptionConstructor("DataGridCellEventArgs", () =>
            {
                return new DataGridCellEventArgsDescription();
            });

            context.Register("DataGridCellEventArgs", _metadata);
        }
    }
}
