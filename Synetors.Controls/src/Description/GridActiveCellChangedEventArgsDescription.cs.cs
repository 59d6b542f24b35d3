/*
 * Describes the arguments of an active cell change as a new and an old cell position, each a
 * GridCellPositionDescription. Registering this type also registers GridCellPosition through
 * EnsureMetadata, so one Register call here covers both types.
 */
using System;
using Synetors;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class GridActiveCellChangedEventArgsDescription : Description
    {
        /// <summary>
        /// Both references start null, and the setters accept null or the same instance for both
        /// without checks.
        /// </summary>
        private GridCellPositionDescription _newActiveCell;
        private GridCellPositionDescription _oldActiveCell;

        public virtual string Type
        {
            get {
                return "GridActiveCellChangedEventArgs";
            }
        }

        public GridActiveCellChangedEventArgsDescription()
        {
        }

        [ClientName("newActiveCell")]
        public GridCellPositionDescription NewActiveCell
        {
            get { return _newActiveCell; }
            set
            {
                _newActiveCell = value;
                MarkDirty("NewActiveCell");
            }
        }

        [ClientName("oldActiveCell")]
        public GridCellPositionDescription OldActiveCell
        {
            get { return _oldActiveCell; }
            set
            {
                _oldActiveCell = value;
                MarkDirty("OldActiveCell");
            }
        }
    }

    public class GridActiveCellChangedEventArgsDescriptionMetadata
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
            // Runs only on a pass where the context did not already report this dictionary, and
            // only after MarkSeen, so a repeat Register call returns early without registering
            // GridCellPosition again.
            GridCellPositionDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // ExportedType:GridCellPosition names the same string that GridCellPositionDescription
            // registers as its type name.
            metadata["NewActiveCell"] = "ExportedType:GridCellPosition";
            metadata["OldActiveCell"] = "ExportedType:GridCellPosition";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridActiveCellChangedEventArgs", () => { return new GridActiveCellChangedEventArgsDescription(); });
            context.Register("GridActiveCellChangedEventArgs", _metadata);
        }
    }
}
