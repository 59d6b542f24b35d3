/*
 * Builds the property-type table for GenericInternalVirtualDataSourceDescription and registers it,
 * with a constructor, under GenericInternalVirtualDataSource. Register runs the base registration
 * first. It then calls EnsureMetadata, which fills the static table once and registers the
 * PageRequestedEventArgs metadata that the table's event entry names.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Provides metadata for <see cref="GenericInternalVirtualDataSourceDescription" />
    /// </summary>
    public class GenericInternalVirtualDataSourceDescriptionMetadata
    {
        /// <summary>
        /// Filled on the first EnsureMetadata call and reused afterwards, so every context receives
        /// the same dictionary instance.
        /// </summary>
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
            // Placed after MarkSeen so that a registration path leading back here stops at the
            // HasMetadata check instead of recursing.
            PageRequestedEventArgsDescriptionMetadata.Register(context);
        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Base entries go in first, so any key also set below ends up with this class's value.
            VirtualDataSourceDescriptionMetadata.FillMetadata(metadata);
            metadata["IsAggregationSupported"] = "Boolean";
            metadata["IsClone"] = "Boolean";
            metadata["PageRequestedRef"] = "EventRef:PageRequestedEventHandler:pageRequested";
            metadata["PageRequestedRef@args"] = "PageRequestedEventArgs";
        }

        /// <summary>
        /// Registers the metadata for GenericInternalVirtualDataSourceDescription with the given context.
        /// </summary>
        /// <param name="context"></param>
        public static void Register(TypeDescriptionContext context)
        {
            VirtualDataSourceDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GenericInternalVirtualDataSource", () => new GenericInternalVirtualDataSourceDescription());
            context.Register("GenericInternalVirtualDataSource", _metadata);
        }
    }
}
