/*
 * Describes the data of a change to the grid's columns as an array of DataGridColumn descriptions,
 * with one metadata entry that types it as a collection. Register adds a factory for the
 * description and registers the dictionary under "GridColumnsChangedEventArgs".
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
    public class GridColumnsChangedEventArgsDescription : Description
    {
        public virtual string Type { get { return "GridColumnsChangedEventArgs"; } }

        /// <summary>
        /// The setter keeps the array it is given, and null is stored as given. Replacing an
        /// element inside that array later does not call MarkDirty; only assigning a new array
        /// does.
        /// </summary>
        DataGridColumnDescription[] _columns;

        public GridColumnsChangedEventArgsDescription()
        {
        }
        [ClientName("columns")]
        public DataGridColumnDescription[] Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
                MarkDirty("Columns");
            }
        }

    }

    public class GridColumnsChangedEventArgsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnsChangedEventArgsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            // No dependent registration follows the mark, so this method registers nothing for
            // DataGridColumn itself.
            context.MarkSeen(_metadata);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // The only key, so the dictionary has a single entry. The value names DataGridColumn
            // on both sides of GridColumnCollection.
            metadata["Columns"] = "Collection:DataGridColumn:GridColumnCollection:DataGridColumn";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridColumnsChangedEventArgs", () => new GridColumnsChangedEventArgsDescription());
            context.Register("GridColumnsChangedEventArgs", _metadata);
        }
    }
}
