/*
 * Describes a banner with an open flag and two event references, and registers it with a
 * TypeDescriptionContext under "WebBanner". Setters store their value and report the C# property
 * name to MarkDirty. The metadata class fills one static dictionary on first use. On the first
 * EnsureMetadata call for a context that has not seen that dictionary, it also registers the
 * argument type the event entries name. Register always registers the constructor and the
 * dictionary afterwards, and the module class just forwards to Register.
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
    public class WebBannerDescription : Description
    {
        public virtual string Type { get { return "WebBanner"; } }

        private bool _open;
        /// <summary>
        /// Backing field names differ from their properties (_closing backs ClosingRef, _closed
        /// backs ClosedRef), so both need checking when renaming.
        /// </summary>
        private string _closing;
        private string _closed;

        [ClientName("open")]
        public bool Open
        {
            get { return _open; }
            set { _open = value; MarkDirty("Open"); }
        }
        /// <summary>
        /// Holds a string reference rather than a handler; its metadata entry marks it as an
        /// EventRef with VoidHandler, bound to the client event "closing".
        /// </summary>
        [NativeProperty]
        [ClientName("closingRef")]
        public string ClosingRef
        {
            get { return _closing; }
            set { _closing = value; MarkDirty("ClosingRef"); }
        }
        [NativeProperty]
        [ClientName("closedRef")]
        public string ClosedRef
        {
            get { return _closed; }
            set { _closed = value; MarkDirty("ClosedRef"); }
        }
    }

    public class WebBannerDescriptionMetadata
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

            // Runs only on the call where HasMetadata returned false and after MarkSeen, so the
            // VoidEventArgs type named by both "@args" entries is registered together with the
            // banner.
            VoidEventArgsDescriptionMetadata.Register(context);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = "String:Banner";
            metadata["__tagNameWC"] = "String:igc-banner";
            metadata["__skipModuleRegisterWebComponents"] = "Boolean";
            metadata["__importTypesWebComponents"] = "String:igniteui-webcomponents";
            metadata["Open"] = "Boolean";
            metadata["ClosingRef"] = "EventRef:VoidHandler:closing";
            // Names the argument type for the closing event; it matches the type registered in
            // EnsureMetadata.
            metadata["ClosingRef@args"] = "VoidEventArgs";
            metadata["ClosedRef"] = "EventRef:VoidHandler:closed";
            metadata["ClosedRef@args"] = "VoidEventArgs";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebBanner", delegate { return new WebBannerDescription(); });
            context.Register("WebBanner", _metadata);
        }
    }

    [DontObfuscate]
    [SwiftExposedToObjC]
    public class WebBannerDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebBannerDescriptionMetadata.Register(context);
        }
    }
}
