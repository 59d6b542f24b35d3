/*
 * Registers the WebRowType description and its metadata with a context, together with the metadata
 * of every exported or array type its properties name. EnsureMetadata fills the shared dictionary
 * once. If the context lacks the dictionary, it marks it seen and registers six related types. One
 * of these is WebRowType itself, because Children and RowParent point back to it.
 */
namespace Synetors.Controls.Description
{
    public class WebRowTypeDescriptionMetadata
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
            {
                return;
            }

            // Must come before the nested Register calls. When the self-call reaches
            // EnsureMetadata again, HasMetadata can then find this dictionary and return early
            // instead of recursing.
            context.MarkSeen(_metadata);
            WebGroupByRecordDescriptionMetadata.Register(context);
            WebGridValidationStateDescriptionMetadata.Register(context);
            WebCellTypeDescriptionMetadata.Register(context);
            // Covers Children and RowParent, whose entries name WebRowType. After this call
            // returns, the outer Register registers the factory and dictionary under "WebRowType"
            // a second time.
            Register(context);
            WebTreeGridRecordDescriptionMetadata.Register(context);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        { metadata["__qualifiedNameTS"] = "String:RowType";
          metadata["__packageNameWC"] = "String:grids";
          metadata["__skipModuleRegisterWebComponents"] = "Boolean";
          metadata["__importOverrideWebComponents"] = "String:igniteui-webcomponents-grids/grids/combined";
          metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents-grids/grids";
          metadata["__marshalByValue"] = "Boolean";
          metadata["__skipSuffix"] = "Boolean";
          metadata["Index"] = "Number:double";
          metadata["ViewIndex"] = "Number:double";
          metadata["IsGroupByRow"] = "Boolean";
          metadata["IsSummaryRow"] = "Boolean";
          metadata["GroupRow"] = "ExportedType:WebGroupByRecord";
          metadata["Key"] = "Unknown";
          metadata["Validation"] = "ExportedType:WebGridValidationState";
          metadata["Data"] = "Unknown";
          // Cells and Children are the only Array entries. Their element types are registered by
          // the WebCellTypeDescriptionMetadata call and the self Register call in EnsureMetadata.
          metadata["Cells"] = "Array:WebCellTypeDescription:CellType";
          metadata["Disabled"] = "Boolean";
          metadata["Pinned"] = "Boolean";
          metadata["Selected"] = "Boolean";
          metadata["Expanded"] = "Boolean";
          metadata["Deleted"] = "Boolean";
          metadata["InEditMode"] = "Boolean";
          metadata["Children"] = "Array:WebRowTypeDescription:RowType";
          metadata["RowParent"] = "(wc:Parent)ExportedType:WebRowType";
          metadata["HasChildren"] = "Boolean";
          metadata["TreeRow"] = "ExportedType:WebTreeGridRecord";
          metadata["AddRowUI"] = "Boolean";
          metadata["Focused"] = "Boolean";
          metadata["Grid"] = "ExportedType:WebGridBaseDirective";
          metadata["EphemeralKey"] = "String";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("WebRowType", () => new WebRowTypeDescription());
            context.Register("WebRowType", _metadata);
        }
    }
}
