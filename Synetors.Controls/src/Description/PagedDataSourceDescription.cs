/*
 * Describes a paged data source that adds no properties of its own to the local data source
 * description. Its metadata copies the base keys, and registration sets up the base type first and
 * then this one.
 */
using Synetors.Controls;
using System.Collections.Generic;
using System;
using Synetors;

namespace Synetors.Controls.Description {
    [System.Runtime.CompilerServices.DontHideAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class PagedDataSourceDescription : Synetors.Controls.Description.LocalDataSourceDescription
    {
        /// <summary>
        /// Overrides the base type's name, so the constructor and metadata registered below come
        /// under "PagedDataSource" rather than the base name.
        /// </summary>
        public override string Type
        {
            get { return "PagedDataSource"; }
        }
        public PagedDataSourceDescription() { }
    }
    public class PagedDataSourceDescriptionMetadata {
        private static Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Copies whatever the base FillMetadata writes and adds nothing, so the two types
            // share the same set of keys.
            Synetors.Controls.Description.LocalDataSourceDescriptionMetadata.FillMetadata(metadata);
        }
        public static void Register(TypeDescriptionContext context) {
            // Runs the base registration first, so the base type is set up in the context before
            // this derived type is.
            Synetors.Controls.Description.LocalDataSourceDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PagedDataSource", () => { return new PagedDataSourceDescription(); });
            context.Register("PagedDataSource", _metadata);
        }    }
}
