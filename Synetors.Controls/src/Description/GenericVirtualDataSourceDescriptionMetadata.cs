/*
 * Registers a constructor and a property-type table for GenericVirtualDataSourceDescription under
 * GenericVirtualDataSource, after BaseGenericDataSource has been registered. The table holds the
 * base entries plus the PageRequestedRef event entry. EnsureMetadata builds it once into a static
 * dictionary and also registers the PageRequestedEventArgs metadata.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="GenericVirtualDataSourceDescription" />
    /// </summary>
    public class GenericVirtualDataSourceDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // avoid infinite recursion in files with one Description class
            if (context.HasMetadata(_metadata))
                return;
            context.MarkSeen(_metadata);
            // Needed because the PageRequestedRef@args entry names PageRequestedEventArgs; it
            // follows MarkSeen so that a cycle back into this class returns early.
            PageRequestedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            BaseGenericDataSourceDescriptionMetadata.FillMetadata(metadata);
            metadata["PageRequestedRef"] = "EventRef:PageRequestedEventHandler:pageRequested";
            metadata["PageRequestedRef@args"] = "PageRequestedEventArgs";
        }

        /// <summary>
        /// Registers the metadata for GenericVirtualDataSourceDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            // Base registration comes before EnsureMetadata, so the base metadata is in the
            // context before this type's table and its dependencies.
            BaseGenericDataSourceDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GenericVirtualDataSource", () => new GenericVirtualDataSourceDescription());
            context.Register("GenericVirtualDataSource", _metadata);
        }
    }
}
