/*
 * Declares the abstract description that hierarchical grids build on. It adds a children key, an
 * expand-all flag, a root grid reference and a pre-load event reference to the base grid
 * directive. Its metadata class layers its entries over the base grid directive's dictionary and
 * registers the toolbar types and an event-args type. Because the class is abstract, Register adds
 * no factory and records only the metadata under WebHierarchicalGridBaseDirective.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public abstract class WebHierarchicalGridBaseDirectiveDescription
        : WebGridBaseDirectiveDescription
    {
        /// <summary>
        /// This overrides the base grid directive's Type, so each subclass can report its own type
        /// string in turn.
        /// </summary>
        public override string Type
        {
            get
            {
                return "WebHierarchicalGridBaseDirective";
            }
        }

        public WebHierarchicalGridBaseDirectiveDescription() { }

        [ClientName("hasChildrenKey")]
        public string HasChildrenKey
        {
            get
            {
                return _hasChildrenKey;
            }
            set
            {
                _hasChildrenKey = value;
                MarkDirty("HasChildrenKey");
            }
        }

        string _hasChildrenKey;

        [ClientName("showExpandAll")]
        public bool ShowExpandAll
        {
            get
            {
                return _showExpandAll;
            }
            set
            {
                _showExpandAll = value;
                MarkDirty("ShowExpandAll");
            }
        }

        bool _showExpandAll;

        /// <summary>
        /// RootGrid is typed as the base grid directive description, so any grid description can be
        /// assigned. Its metadata marks it as ExportedType:WebGridBaseDirective.
        /// </summary>
        [ClientName("rootGrid")]
        public WebGridBaseDirectiveDescription RootGrid
        {
            get
            {
                return _rootGrid;
            }
            set
            {
                _rootGrid = value;
                MarkDirty("RootGrid");
            }
        }

        WebGridBaseDirectiveDescription _rootGrid;

        /// <summary>
        /// The backing field is named _dataPreLoad, but the dirty key and the metadata key are both
        /// DataPreLoadRef. A rename must keep those two strings in step.
        /// </summary>
        [NativeProperty]
        [ClientName("dataPreLoadRef")]
        public string DataPreLoadRef
        {
            get
            {
                return _dataPreLoad;
            }
            set
            {
                _dataPreLoad = value;
                MarkDirty("DataPreLoadRef");
            }
        }

        string _dataPreLoad;
    }

    public class WebHierarchicalGridBaseDirectiveDescriptionMetadata
    {
        /// <summary>
        /// This runs last in FillMetadata, so its values win over earlier entries that use the same
        /// keys. It is also the only place that adds __deferAttachWC.
        /// </summary>
        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["__deferAttachWC"] = @"Boolean";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
        }


        /// <summary>
        /// These nine toolbar registrations run only from EnsureMetadata, after the seen mark is
        /// set, so they happen once per context.
        /// </summary>
        static void RegisterOtherTypes(TypeDescriptionContext context)
        {
            WebGridToolbarDescriptionMetadata.Register(context);
            WebGridToolbarActionsDescriptionMetadata.Register(context);
            WebGridToolbarTitleDescriptionMetadata.Register(context);
            WebGridToolbarExporterDescriptionMetadata.Register(context);
            WebGridToolbarHidingDescriptionMetadata.Register(context);
            WebGridToolbarPinningDescriptionMetadata.Register(context);
            WebGridToolbarAdvancedFilteringDescriptionMetadata.Register(context);
            WebGridToolbarBaseActionDescriptionMetadata.Register(context);
            WebGridToolbarContentDescriptionMetadata.Register(context);
        }

        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The seen mark is set first. Then the toolbar types, the base directive and
        /// WebForOfStateEventArgs are registered.
        /// </summary>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);
            RegisterOtherTypes(context);
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
            WebForOfStateEventArgsDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// The base directive's entries are copied in first, and the lines below then overwrite
        /// shared keys. For example, __qualifiedNameTS ends up as HierarchicalGridBaseDirective
        /// rather than the base value.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            WebGridBaseDirectiveDescriptionMetadata.FillMetadata(metadata);
            metadata["__qualifiedNameTS"] = @"String:HierarchicalGridBaseDirective";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["HasChildrenKey"] = @"String";
            metadata["ShowExpandAll"] = @"Boolean";
            metadata["RootGrid"] = @"ExportedType:WebGridBaseDirective";
            metadata["DataPreLoadRef"] = @"EventRef::dataPreLoad:customEvent";
            RegisterOtherMetadata(metadata);
        }


        /// <summary>
        /// The base directive is registered both before EnsureMetadata and inside it. No
        /// description constructor is registered because the class cannot be instantiated.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebGridBaseDirectiveDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.Register("WebHierarchicalGridBaseDirective", _metadata);
        }


    }
}
