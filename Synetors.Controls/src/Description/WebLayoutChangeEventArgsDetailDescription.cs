/*
 * Describes the detail of a layout change event as a by-value object that carries a dock manager
 * layout, and registers its metadata. The metadata class builds one shared dictionary and
 * registers the layout type once per context. It then registers a factory and the dictionary under
 * WebLayoutChangeEventArgsDetail.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebLayoutChangeEventArgsDetailDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebLayoutChangeEventArgsDetail";
            }
        }

        public WebLayoutChangeEventArgsDetailDescription() { }

        /// <summary>
        /// The layout object is stored by reference. Changes made inside it are not reported
        /// through this property's MarkDirty call.
        /// </summary>
        [ClientName("layout")]
        public WebDockManagerLayoutDescription Layout
        {
            get
            {
                return _layout;
            }
            set
            {
                _layout = value;
                MarkDirty("Layout");
            }
        }

        WebDockManagerLayoutDescription _layout;
        /// <summary>
        /// The alias is the same LayoutChangeEventArgsDetail name that is stored under
        /// __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "LayoutChangeEventArgsDetail";
    }

    public class WebLayoutChangeEventArgsDetailDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The seen mark is set before WebDockManagerLayoutDescriptionMetadata.Register runs. Later
        /// calls for the same context skip that registration once the mark is reported.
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
            WebDockManagerLayoutDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Layout is declared as an ExportedType whose name matches the layout metadata registered
        /// in EnsureMetadata.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:LayoutChangeEventArgsDetail";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["Layout"] = @"ExportedType:WebDockManagerLayout";
        }

        /// <summary>
        /// Only the dependent layout registration is limited per context. The factory and the
        /// dictionary are registered again on each call.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebLayoutChangeEventArgsDetail", () =>
            {
                return new WebLayoutChangeEventArgsDetailDescription();
            });
            context.Register("WebLayoutChangeEventArgsDetail", _metadata);
        }


    }
}
