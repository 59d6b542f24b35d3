/*
 * Describes the navigation options for a highlight as a by-value object with one PreventScroll
 * flag, and registers its metadata. The metadata class builds one shared dictionary and registers
 * no further types. It registers a factory and the dictionary under WebHighlightNavigation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebHighlightNavigationDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebHighlightNavigation";
            }
        }

        public WebHighlightNavigationDescription() { }

        /// <summary>
        /// The flag defaults to false, and each assignment calls MarkDirty with the matching key.
        /// </summary>
        [ClientName("preventScroll")]
        public bool PreventScroll
        {
            get
            {
                return _preventScroll;
            }
            set
            {
                _preventScroll = value;
                MarkDirty("PreventScroll");
            }
        }

        bool _preventScroll;
        /// <summary>
        /// The alias is the same HighlightNavigation name that is stored under __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "HighlightNavigation";
    }

    public class WebHighlightNavigationDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// There are no dependent types, so once the dictionary exists, the only remaining step is
        /// to set the seen mark.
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
        }

        /// <summary>
        /// The by-value and plain-object flags here match the static __marshalByValue field on the
        /// description.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:HighlightNavigation";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["PreventScroll"] = @"Boolean";
        }

        /// <summary>
        /// The factory and the dictionary are registered on every call, whether or not the context
        /// was already marked.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebHighlightNavigation", () =>
            {
                return new WebHighlightNavigationDescription();
            });
            context.Register("WebHighlightNavigation", _metadata);
        }


    }
}
