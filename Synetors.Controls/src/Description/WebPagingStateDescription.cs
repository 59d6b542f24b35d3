/*
 * Describes a grid's paging state as a by-value object holding a page index and a page size, and
 * registers its metadata. Both setters store the value and call MarkDirty with the property name.
 * The metadata class builds one shared dictionary and has no dependent types. It then registers a
 * factory and the dictionary under WebPagingState.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public class WebPagingStateDescription
        : Description
    {
        public virtual string Type
        {
            get
            {
                return "WebPagingState";
            }
        }

        public WebPagingStateDescription() { }

        /// <summary>
        /// Index is a double that starts at 0 and is stored without checks. Negative or fractional
        /// values, such as 2.5, are kept as given.
        /// </summary>
        [ClientName("index")]
        public double Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
                MarkDirty("Index");
            }
        }

        double _index;

        /// <summary>
        /// RecordsPerPage follows the same rule as Index: the value starts at 0 and is not checked
        /// against the total item count or anything else.
        /// </summary>
        [ClientName("recordsPerPage")]
        public double RecordsPerPage
        {
            get
            {
                return _recordsPerPage;
            }
            set
            {
                _recordsPerPage = value;
                MarkDirty("RecordsPerPage");
            }
        }

        double _recordsPerPage;
        /// <summary>
        /// The alias is the same PagingState name that is stored under __qualifiedNameTS.
        /// </summary>
        [DontObfuscate]
        static bool __marshalByValue = true;
        [DontObfuscate]
        static string __marshalByValueAlias = "PagingState";
    }

    public class WebPagingStateDescriptionMetadata
    {
        static Dictionary<string, string> _metadata;

        /// <summary>
        /// After the first call fills the dictionary, the only step left for each context is to set
        /// the seen mark.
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
        /// Both numeric properties are declared as Number:double, which matches their C# type.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["__qualifiedNameTS"] = @"String:PagingState";
            metadata["__packageNameWC"] = @"String:grids";
            metadata["__skipModuleRegisterWebComponents"] = @"Boolean";
            metadata["__importOverrideWebComponents"] = @"String:igniteui-webcomponents-grids/grids/combined";
            metadata["__importTypesWebComponents"] = @"String:igniteui-webcomponents-grids/grids";
            metadata["__isPlainObject"] = @"Boolean";
            metadata["__marshalByValue"] = @"Boolean";
            metadata["__skipSuffix"] = @"Boolean";
            metadata["__isTSPlainInterface"] = @"Boolean";
            metadata["Index"] = @"Number:double";
            metadata["RecordsPerPage"] = @"Number:double";
        }

        /// <summary>
        /// The factory and the dictionary are registered each time this method is called.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            context.RegisterDescriptionConstructor("WebPagingState", () =>
            {
                return new WebPagingStateDescription();
            });
            context.Register("WebPagingState", _metadata);
        }


    }
}
