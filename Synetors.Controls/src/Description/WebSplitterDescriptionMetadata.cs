/*
 * Builds and registers the metadata for the splitter web component and registers a factory that
 * creates its description. The dictionary lists layout flags, size strings and three resize event
 * references, each with an @args key naming SplitterResizeEventArgs. The module registers the
 * resize event args first and then the splitter. EnsureMetadata also registers the event args, so
 * they reach the context through either entry point.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    #region SynetorsWebComponent

    public class WebSplitterDescriptionMetadata
    {
        #region basic helpers
        /// <summary>
        /// Register type WebSplitter metadata.
        /// </summary>
        private static Dictionary<String, String> _metadata;

        /// <summary>
        /// Builds the dictionary once. In a context that lacks it, the dictionary is marked seen
        /// and the resize event args metadata is registered.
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
            WebSplitterResizeEventArgsDescriptionMetadata.Register(context);
            #endregion // Metadata property
        }

        #endregion // basic helpers

        internal static void FillMetadata(Dictionary<String, String> metadata)
        {
            #region Metadata registration
            metadata["__qualifiedNameTS"] = "String:Splitter";
            // The only type in these files whose metadata carries a __tagNameWC entry.
            metadata["__tagNameWC"] = "String:igc-splitter";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Orientation"] = "ExportedType:string:SplitterOrientation";
            metadata["Orientation@stringUnion"] = "WebComponents;React";
            metadata["Orientation@names"] = "Horizontal;Vertical";
            metadata["DisableCollapse"] = "Boolean";
            metadata["DisableResize"] = "Boolean";
            metadata["HideCollapseButtons"] = "Boolean";
            metadata["HideDragHandle"] = "Boolean";
            // The six size limits are typed as String, not Number, unlike the split pane's double
            // sizes.
            metadata["StartMinSize"] = "String";
            metadata["EndMinSize"] = "String";
            metadata["StartMaxSize"] = "String";
            metadata["EndMaxSize"] = "String";
            metadata["StartSize"] = "String";
            metadata["EndSize"] = "String";
            // Each EventRef value names the handler type and then the client event name. The
            // matching @args key names the args type passed to that event.
            metadata["ResizeStartRef"] = "EventRef:SplitterResizeEventHandler:resizeStart";
            metadata["ResizeStartRef@args"] = "SplitterResizeEventArgs";
            metadata["ResizingRef"] = "EventRef:SplitterResizeEventHandler:resizing";
            metadata["ResizingRef@args"] = "SplitterResizeEventArgs";
            metadata["ResizeEndRef"] = "EventRef:SplitterResizeEventHandler:resizeEnd";
            metadata["ResizeEndRef@args"] = "SplitterResizeEventArgs";

            #endregion // Metadata registration
        }

        /// <summary>
        /// Unlike the split pane, it registers no parent metadata first. It goes straight from
        /// ensuring to registering the factory and the dictionary.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebSplitter", 
                delegate() { return new WebSplitterDescription(); });

            context.Register("WebSplitter", _metadata);
        }
    }

    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebSplitterDescriptionModule
    {
        /// <summary>
        /// Registers the event args before the splitter, so their metadata is already in the
        /// context when the splitter's references to them are registered.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            WebSplitterResizeEventArgsDescriptionMetadata.Register(context);
            WebSplitterDescriptionMetadata.Register(context);
        }
    }
#endregion // SynetorsWebComponent
}
