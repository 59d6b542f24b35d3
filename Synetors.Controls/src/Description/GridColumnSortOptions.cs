/*
 * Describes the sort section of a column options panel: captions for the ascending and descending
 * choices and the current sort direction, held as a string. Each setter stores the value and calls
 * MarkDirty with the property name. The metadata adds its keys to the 26 inherited simple-section
 * entries, giving 30. Register registers the base chain, then a factory for a new
 * GridColumnSortOptionsDescription, then the dictionary under "GridColumnSortOptions".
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
    public class GridColumnSortOptionsDescription : GridColumnOptionsSimpleSectionBaseDescription
    {
        public override string Type { get { return "GridColumnSortOptions"; } }


        string _ascendingCaption;
        string _descendingCaption;
        /// <summary>
        /// A string rather than an enum, so any text can be stored. The metadata lists None,
        /// Ascending and Descending as its names, but the field starts as null, not "None".
        /// </summary>
        string _sortDirection;

        public GridColumnSortOptionsDescription()
        {
        }
        [ClientName("ascendingCaption")]
        public string AscendingCaption
        {
            get
            {
                return _ascendingCaption;
            }
            set
            {
                _ascendingCaption = value;
                MarkDirty("AscendingCaption");
            }
        }
        [ClientName("descendingCaption")]
        public string DescendingCaption
        {
            get
            {
                return _descendingCaption;
            }
            set
            {
                _descendingCaption = value;
                MarkDirty("DescendingCaption");
            }
        }
        [ClientName("sortDirection")]
        public string SortDirection
        {
            get
            {
                return _sortDirection;
            }
            // Nothing here checks the value against the listed names, so an unlisted or
            // differently cased value is stored as given.
            set
            {
                _sortDirection = value;
                MarkDirty("SortDirection");
            }
        }

    }

    public class GridColumnSortOptionsDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                GridColumnSortOptionsDescriptionMetadata.FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);

        }
        /// <summary>
        /// Adds four keys: three properties plus SortDirection@names. That is why the count rises
        /// by four to 30 although only three properties are declared.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            GridColumnOptionsSimpleSectionBaseDescriptionMetadata.FillMetadata(metadata);
            metadata["AscendingCaption"] = "String";
            metadata["DescendingCaption"] = "String";
            metadata["SortDirection"] = "ExportedType:string:ColumnSortDirection";
            metadata["SortDirection@names"] = "None;Ascending;Descending";
        }
        public static void Register(TypeDescriptionContext context)
        {
            GridColumnOptionsSimpleSectionBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            // Registered after the base chain, so the factory and the metadata for
            // "GridColumnSortOptions" arrive together once the parent names are already in the
            // context.
            context.RegisterDescriptionConstructor("GridColumnSortOptions", () => new GridColumnSortOptionsDescription());
            context.Register("GridColumnSortOptions", _metadata);
        }
    }
}
