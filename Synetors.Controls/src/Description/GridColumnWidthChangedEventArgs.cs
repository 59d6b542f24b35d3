/*
 * Describes the data of a column width change: the column as a string reference, and its previous
 * and new widths as ColumnWidth descriptions. It derives directly from Description and shares none
 * of the options metadata, so its dictionary has only three entries of its own. On a context's
 * first sight of that dictionary, EnsureMetadata also registers the ColumnWidth metadata. Register
 * adds a factory and the dictionary under "GridColumnWidthChangedEventArgs".
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    [DontHide]
    [DontObfuscate]
    public class GridColumnWidthChangedEventArgsDescription : Description
    {
        public virtual string Type { get { return "GridColumnWidthChangedEventArgs"; } }

        /// <summary>
        /// ColumnRef is a string even though the metadata types it as DataRef::object. OldWidth and
        /// NewWidth hold references to separate description objects and start as null.
        /// </summary>
        string _columnRef;
        ColumnWidthDescription _oldWidth;
        ColumnWidthDescription _newWidth;

        public GridColumnWidthChangedEventArgsDescription()
        {
        }
        [ClientName("columnRef")]
        public string ColumnRef
        {
            get
            {
                return _columnRef;
            }
            set
            {
                _columnRef = value;
                MarkDirty("ColumnRef");
            }
        }
        [ClientName("oldWidth")]
        public ColumnWidthDescription OldWidth
        {
            get
            {
                return _oldWidth;
            }
            // Replaces the reference only. Later changes made inside the ColumnWidthDescription
            // object do not pass through this setter, so they do not call MarkDirty here.
            set
            {
                _oldWidth = value;
                MarkDirty("OldWidth");
            }
        }
        [ClientName("newWidth")]
        public ColumnWidthDescription NewWidth
        {
            get
            {
                return _newWidth;
            }
            set
            {
                _newWidth = value;
                MarkDirty("NewWidth");
            }
        }

    }

    public class GridColumnWidthChangedEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnWidthChangedEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

            // OldWidth and NewWidth are both ExportedType:ColumnWidth, so their metadata is
            // registered once with this context, after the mark.
            ColumnWidthDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The (w:Column,p:Column) prefix gives this property a Column target for those two
            // prefixes only, with no transform suffix.
            metadata["ColumnRef"] = "(w:Column,p:Column)DataRef::object";
            metadata["OldWidth"] = "ExportedType:ColumnWidth";
            metadata["NewWidth"] = "ExportedType:ColumnWidth";
        }
        public static void Register(TypeDescriptionContext context)
        {
            // No base Register call comes before EnsureMetadata, because this type's description
            // base has no metadata registration of its own here.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridColumnWidthChangedEventArgs", () => new GridColumnWidthChangedEventArgsDescription());
            context.Register("GridColumnWidthChangedEventArgs", _metadata);
        }
    }
}
