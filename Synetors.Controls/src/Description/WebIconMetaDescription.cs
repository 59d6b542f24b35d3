/*
 * Describes icon information as a by-value object holding a collection name, and registers its
 * metadata. The metadata class builds one shared dictionary without any dependent types. It then
 * registers a factory and the dictionary under WebIconMeta.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebIconMetaDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebIconMeta";
            }
        }

        public WebIconMetaDescription() { }

        /// <summary>
        /// A null or empty collection is stored unchanged, and MarkDirty is called on each
        /// assignment.
        /// </summary>
        [ClientName("collection")]
        public string Collection
        {
            get
            {
                return _collection;
            }
            set
            {
                _collection = value;
                MarkDirty("Collection");
            }
        }

        string _collection;
        /// <summary>
        /// The alias is the same IconMeta name that is stored under __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "IconMeta";
    }

    public class WebIconMetaDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// The dictionary is created once per process. For each context, the only remaining step is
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
        /// The type-level flags mark the type as passed by value and as a plain interface. Property
        /// entries follow after them.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:IconMeta";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["__isTSPlainInterface"] = @"Boolean";
            metadata["Name"] = @"String";
            metadata["Collection"] = @"String";
        }

        /// <summary>
        /// EnsureMetadata must come first, so that _metadata is not null when it is passed to
        /// context.Register.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebIconMeta", () =>
            {
                return new WebIconMetaDescription();
            });
            context.Register("WebIconMeta", _metadata);
        }


    }
}
