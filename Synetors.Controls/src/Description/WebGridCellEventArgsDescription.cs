/*
 * Describes the payload of a grid cell event and registers its type metadata.
 * WebGridCellEventArgsDescription holds a single Detail value and reports each change through
 * MarkDirty. The metadata class builds one shared key-to-type dictionary, registers the Detail
 * type once per context, and then registers a factory and the dictionary under
 * WebGridCellEventArgs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebGridCellEventArgsDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebGridCellEventArgs";
            }
        }

        public WebGridCellEventArgsDescription() { }

        /// <summary>
        /// The setter calls MarkDirty even when the new value equals the old one. The string passed
        /// to MarkDirty matches both the property name and its metadata key.
        /// </summary>
        [ClientName("detail")]
        public WebGridCellEventArgsDetailDescription Detail
        {
            get
            {
                return _detail;
            }
            set
            {
                _detail = value;
                MarkDirty("Detail");
            }
        }

        WebGridCellEventArgsDetailDescription _detail;
        /// <summary>
        /// The alias is the same name that FillMetadata stores under __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "GridCellEventArgs";
    }

    public class WebGridCellEventArgsDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The dictionary is built on the first call and then kept for the life of the process. The
        /// context is marked as seen before the Detail metadata is registered. A later call with
        /// the same context returns here once HasMetadata reports that mark.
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
            WebGridCellEventArgsDetailDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Keys that start with two underscores are type-level settings, and the other keys name
        /// properties. Each value gives a kind, optionally followed by a colon and a detail, for
        /// example ExportedType:WebGridCellEventArgsDetail for Detail.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:GridCellEventArgs";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["Detail"] = @"ExportedType:WebGridCellEventArgsDetail";
        }

        /// <summary>
        /// The factory and the dictionary are registered on every call. The early return in
        /// EnsureMetadata skips only the dependent registration.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebGridCellEventArgs", () =>
            {
                return new WebGridCellEventArgsDescription();
            });
            context.Register("WebGridCellEventArgs", _metadata);
        }


    }
}
