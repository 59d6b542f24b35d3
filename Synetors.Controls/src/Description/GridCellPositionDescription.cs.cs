/*
 * Describes a grid cell position as a row index and a column unique key. Two private static fields
 * hold __marshalByValue as true and an alias equal to the registered type name. The metadata lists
 * __marshalByValue as a Boolean entry next to the two property entries, and Register adds a
 * factory and the dictionary under that same name.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridCellPositionDescription : Description
    {
        [DontObfuscate]
        private static bool __marshalByValue = true;

        /// <summary>
        /// The alias matches both the Type string and the name passed to Register below.
        /// </summary>
        [DontObfuscate]
        private static string __marshalByValueAlias = "GridCellPosition";

        /// <summary>
        /// RowIndex defaults to 0 and ColumnUniqueKey to null until set.
        /// </summary>
        private int _rowIndex;
        private string _columnUniqueKey;

        public virtual string Type
        {
            get {
                return "GridCellPosition";
            }
        }

        public GridCellPositionDescription()
        {
        }

        [ClientName("rowIndex")]
        public int RowIndex
        {
            get { return _rowIndex; }
            set
            {
                _rowIndex = value;
                MarkDirty("RowIndex");
            }
        }

        [ClientName("columnUniqueKey")]
        public string ColumnUniqueKey
        {
            get { return _columnUniqueKey; }
            set
            {
                _columnUniqueKey = value;
                MarkDirty("ColumnUniqueKey");
            }
        }
    }

    public class GridCellPositionDescriptionMetadata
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
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // The only key here that names a field rather than a property; it matches the static
            // field above.
            metadata["__marshalByValue"] = "Boolean";
            metadata["RowIndex"] = "Number:int";
            metadata["ColumnUniqueKey"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridCellPosition", () => { return new GridCellPositionDescription(); });
            context.Register("GridCellPosition", _metadata);
        }
    }
}
