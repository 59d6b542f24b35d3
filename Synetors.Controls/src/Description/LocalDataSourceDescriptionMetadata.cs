/*
 * Registers the LocalDataSource property table and description constructor. The table starts with
 * the base data source entries and then adds DataSourceRef. Register registers the base type
 * before this one.
 */
using Synetors.Controls.Description.Base;
namespace Synetors.Controls.Description
{
    public class LocalDataSourceDescriptionMetadata
    { 

        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if(_metadata == null)
            {
                 _metadata = new System.Collections.Generic.Dictionary<string, string>(); 
                 FillMetadata(_metadata);
            }

            if(context.HasMetadata(_metadata)) 
            {
                return;
            }

            context.MarkSeen(_metadata);
        }

        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
			// Base entries are copied first, so a local entry with the same key would replace the
			// base value, since indexer assignment overwrites.
			BaseDataSourceDescriptionMetadata.FillMetadata(metadata);
			metadata[@"DataSourceRef"] = @"(w:ItemsSource,xam:ItemsSource,j:dataSource,p:ItemsSource)DataRef::object"; 
        }

        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered before this type's own EnsureMetadata and Register
            // calls.
            BaseDataSourceDescriptionMetadata.Register(context);
			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("LocalDataSource", delegate { return new LocalDataSourceDescription(); });
			context.Register("LocalDataSource", _metadata);

		}

    }
}
