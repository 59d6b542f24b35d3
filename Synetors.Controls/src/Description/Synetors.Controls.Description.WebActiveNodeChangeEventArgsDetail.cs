/*
 * Holds the row, column, level and tag of an active-node change, and extends
 * WebBaseEventArgsDetailDescription. Its metadata is layered: FillMetadata first copies the base
 * type's entries into the dictionary and then sets its own. Register first registers the base type
 * with the context and then registers this type. Setters store their value and call MarkDirty with
 * the C# property name. Type is overridden so instances report
 * "WebActiveNodeChangeEventArgsDetail" rather than the base key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Linq.Expressions;
using Synetors.Controls;
using Synetors.Controls.DescriptionBase;
using Synetors.Controls.Editors;
namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class WebActiveNodeChangeEventArgsDetailDescription : WebBaseEventArgsDetailDescription
    {
        /// <summary>
        /// Overrides the base so the key matches the one Register uses below; without it an
        /// instance would report the base type's key.
        /// </summary>
        public override string Type { get { return "WebActiveNodeChangeEventArgsDetail"; } }

        private double _row;
        private double _column;
        private double _level;
        /// <summary>
        /// Stored as a free string, but the metadata restricts it to six named choices; the setter
        /// itself does no check.
        /// </summary>
        private string _tag;

        [ClientName("row")]
        public double Row
        {
            get { return _row; }
            set { _row = value; MarkDirty("Row"); }
        }

        [ClientName("column")]
        public double Column
        {
            get { return _column; }
            set { _column = value; MarkDirty("Column"); }
        }

        [ClientName("level")]
        public double Level
        {
            get { return _level; }
            set { _level = value; MarkDirty("Level"); }
        }

        [ClientName("tag")]
        public string Tag
        {
            get { return _tag; }
            set { _tag = value; MarkDirty("Tag"); }
        }
        [DontObfuscate]
        private static bool __marshalByValue = true;

        [DontObfuscate]
        private static string __marshalByValueAlias = "ActiveNodeChangeEventArgsDetail";
    }

    public class WebActiveNodeChangeEventArgsDetailDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first so any key also set below overwrites the base value;
            // reversing the order would let the base entries win for shared keys.
            WebBaseEventArgsDetailDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:ActiveNodeChangeEventArgsDetail";
            metadata["__packageNameWC"] = "String:grids";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            // Row, Column and Level are recorded as Number:double, matching the double fields
            // above.
            metadata["Row"] = "Number:double";
            metadata["Column"] = "Number:double";
            metadata["Level"] = "Number:double";
            metadata["Tag"] = "ExportedType:string:GridKeydownTargetType";
            metadata["Tag@stringUnion"] = "WebComponents;React";
            // Six semicolon-separated names, each a choice for the GridKeydownTargetType union
            // named in the Tag entry.
            metadata["Tag@names"] = "DataCell;SummaryCell;GroupRow;HierarchicalRow;HeaderCell;MasterDetailRow";
        }

        public static void Register(TypeDescriptionContext context)
        {
            // Registers the base type with the context first; the base's constructor and metadata
            // are in place before this type's own.
            WebBaseEventArgsDetailDescriptionMetadata.Register(context);

            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebActiveNodeChangeEventArgsDetail", delegate { return new WebActiveNodeChangeEventArgsDetailDescription(); });
            context.Register("WebActiveNodeChangeEventArgsDetail", _metadata);
        }
    }
}
