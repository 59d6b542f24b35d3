/*
 * Describes a badge element as a set of settable values and registers it with a
 * TypeDescriptionContext under the key "WebBadge". Each setter in WebBadgeDescription stores its
 * value and then calls MarkDirty with the C# property name. WebBadgeDescriptionMetadata builds one
 * static dictionary of type-level and per-property entries the first time EnsureMetadata runs.
 * Register then hands that dictionary and a constructor delegate to the context.
 * WebBadgeDescriptionModule only forwards to that Register call.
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
    public class WebBadgeDescription : Description
    {
        /// <summary>
        /// Returns the same string that Register uses as its key, so an instance can be matched to
        /// the metadata registered for it.
        /// </summary>
        public virtual string Type { get { return "WebBadge"; } }

        private string _variant;
        private bool _outlined;
        private string _shape;
        private bool _dot;

        [ClientName("variant")]
        public string Variant
        {
            get { return _variant; }
            // MarkDirty receives "Variant", the C# name, not the client name "variant"; the
            // metadata dictionary is keyed by the same C# names, so renaming a property means
            // changing both strings.
            set { _variant = value; MarkDirty("Variant"); }
        }

        [ClientName("outlined")]
        public bool Outlined
        {
            get { return _outlined; }
            set { _outlined = value; MarkDirty("Outlined"); }
        }

        [ClientName("shape")]
        public string Shape
        {
            get { return _shape; }
            set { _shape = value; MarkDirty("Shape"); }
        }

        [ClientName("dot")]
        public bool Dot
        {
            get { return _dot; }
            set { _dot = value; MarkDirty("Dot"); }
        }
    }

    public class WebBadgeDescriptionMetadata
    {
        /// <summary>
        /// Static, so it is built once per process and the same instance is passed to every context
        /// that registers this type.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (null == _metadata)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // The early return only leaves EnsureMetadata; Register still goes on to register the
            // constructor and the dictionary with this context.
            if (context.HasMetadata(_metadata))
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:Badge";
            metadata["__tagNameWC"] = "String:igc-badge";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            // Values read as a kind followed by colon-separated detail; the "@stringUnion" and
            // "@names" keys below qualify this entry, and "@names" lists five choices separated by
            // semicolons.
            metadata["Variant"] = "ExportedType:string:StyleVariant";
            metadata["Variant@stringUnion"] = "WebComponents;React";
            metadata["Variant@names"] = "Primary;Info;Success;Warning;Danger";
            metadata["Outlined"] = "Boolean";
            metadata["Shape"] = "ExportedType:string:BadgeShape";
            metadata["Shape@stringUnion"] = "WebComponents;React";
            metadata["Shape@names"] = "Rounded;Square";
            metadata["Dot"] = "Boolean";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // The delegate builds a fresh, empty description on each call; none of its four values
            // is set here.
            context.RegisterDescriptionConstructor("WebBadge", delegate { return new WebBadgeDescription(); });
            context.Register("WebBadge", _metadata);
        }
    }

    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebBadgeDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebBadgeDescriptionMetadata.Register(context);
        }
    }
}
