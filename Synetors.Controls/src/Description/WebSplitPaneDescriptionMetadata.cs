/*
 * Builds and registers the metadata for the split pane description, layered on the generic pane
 * metadata. Register puts the parent metadata into the context first. EnsureMetadata then builds
 * this type's dictionary once and registers the point type used by FloatingLocation. Finally, the
 * factory and the dictionary are registered under WebSplitPane. The module class is a single entry
 * point that runs this registration.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    #region SynetorsWebComponent

    public class WebSplitPaneDescriptionMetadata
    {
        #region basic helpers
        /// <summary>
        /// Register type WebSplitPane metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Runs at the end of FillMetadata, so any key written here overrides the same key set
        /// earlier.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<String, String> metadata)
        {
            #region Other metadata

            metadata["__preferUnsuffixed"] = "Boolean";

            #endregion // Other metadata
        }

        /// <summary>
        /// Past the seen check, it registers the point type named by FloatingLocation, after
        /// marking this dictionary seen.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<System.String, System.String> ();
                FillMetadata(_metadata);
            }

            if (context.HasMetadata(_metadata))
            {
                return;
            }

            #region Metadata property
            context.MarkSeen(_metadata);
            WebDockManagerPointDescriptionMetadata.Register(context);
            #endregion // Metadata property
        }

        #endregion // basic helpers

        /// <summary>
        /// Parent entries are copied in first and then overwritten wherever a key repeats.
        /// RegisterOtherMetadata runs last, so its entries take precedence over both.
        /// </summary>
        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
            #region Metadata registration
            // Starting with the parent class metadata ...
            WebDockManagerPaneDescriptionMetadata.FillMetadata(metadata);

            metadata["__qualifiedNameTS"] = "String:SplitPane";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["__marshalByValue"] = "Boolean";
            metadata["__skipSuffix"] = "Boolean";
            metadata["Id"] = "String";
            metadata["PaneType"] = "(wc:Type)ExportedType:string:DockManagerPaneType";
            metadata["PaneType@names"] = "SplitPane;ContentPane;TabGroupPane;DocumentHost";
            metadata["Orientation"] = "ExportedType:string:SplitPaneOrientation";
            metadata["Orientation@stringUnion"] = "WebComponents;React";
            metadata["Orientation@names"] = "Horizontal;Vertical";
            // Panes uses the Collection kind rather than Array. It names the element type, a
            // collection type and the element type again.
            metadata["Panes"] = "Collection:WebDockManagerPane:DockManagerPaneCollection:WebDockManagerPane";
            metadata["Size"] = "Number:double";
            metadata["FloatingLocation"] = "ExportedType:WebDockManagerPoint";
            metadata["FloatingWidth"] = "Number:double";
            metadata["FloatingHeight"] = "Number:double";
            metadata["FloatingResizable"] = "Boolean";
            metadata["AllowEmpty"] = "Boolean";
            metadata["IsMaximized"] = "Boolean";
            metadata["UseFixedSize"] = "Boolean";
            metadata["MinResizeWidth"] = "Number:double";
            metadata["MinResizeHeight"] = "Number:double";

            RegisterOtherMetadata(metadata);

            #endregion // Metadata registration
        }

        /// <summary>
        /// Registers the parent pane metadata before this type's own, then ensures, then registers
        /// the factory and the shared dictionary.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebDockManagerPaneDescriptionMetadata.Register(context);
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSplitPane", 
                delegate() { return new WebSplitPaneDescription(); });

            context.Register("WebSplitPane", _metadata);
        }

        // Default constructor
        public WebSplitPaneDescriptionMetadata()
        {
        }
    }

    /// <summary>
    /// Entry point that only forwards to the split pane metadata registration.
    /// </summary>
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebSplitPaneDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebSplitPaneDescriptionMetadata.Register(context);
        }
    }
#endregion // SynetorsWebComponent
}
