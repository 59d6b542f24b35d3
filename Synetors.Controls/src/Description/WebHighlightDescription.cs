/*
 * Describes a text highlight with a search text and a case-sensitivity flag, and registers its
 * metadata. The metadata class builds one shared dictionary that includes an element tag name. It
 * registers the navigation options type once per context, then registers a factory and the
 * dictionary under WebHighlight.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebHighlightDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebHighlight";
            }
        }

        public WebHighlightDescription() { }

        /// <summary>
        /// The setter marks the property dirty on every assignment, even when the flag does not
        /// change.
        /// </summary>
        [ClientName("caseSensitive")]
        public bool CaseSensitive
        {
            get
            {
                return _caseSensitive;
            }
            set
            {
                _caseSensitive = value;
                MarkDirty("CaseSensitive");
            }
        }

        bool _caseSensitive;

        /// <summary>
        /// Null or empty text is stored as given; the setter does not check it.
        /// </summary>
        [ClientName("searchText")]
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                MarkDirty("SearchText");
            }
        }

        string _searchText;
    }

    public class WebHighlightDescriptionMetadata
    {
        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
        }

        /// <summary>
        /// This is called only from EnsureMetadata after the seen mark is set, so the navigation
        /// type is registered once per context.
        /// </summary>
        static void RegisterOtherTypes(TypeDescriptionContext context)
        {
            WebHighlightNavigationDescriptionMetadata.Register(context);
        }
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The dictionary is filled once per process. Afterward, only the seen check and the
        /// navigation registration depend on the context.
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
        }

        /// <summary>
        /// Unlike the grid types, there is no package or import-override entry here, and a tag name
        /// is set under __tagNameWC.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:Highlight";
            metadata["__tagNameWC"] = @"String:igc-highlight";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["CaseSensitive"] = @"Boolean";
            metadata["SearchText"] = @"String";
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// EnsureMetadata fills _metadata before the factory and the dictionary are registered.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebHighlight", () =>
            {
                return new WebHighlightDescription();
            });
            context.Register("WebHighlight", _metadata);
        }


    }
}
