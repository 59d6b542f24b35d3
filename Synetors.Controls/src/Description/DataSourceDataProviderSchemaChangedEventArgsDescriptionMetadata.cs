/*
 * Registers DataSourceDataProviderSchemaChangedEventArgs with a constructor and a table. Because
 * FillMetadata adds nothing, the registered table is an empty dictionary, built once and shared.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataSourceDataProviderSchemaChangedEventArgsDescriptionMetadata
	{
		static DataSourceDataProviderSchemaChangedEventArgsDescriptionMetadata()
		{
		}
		
		static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			if(context.HasMetadata(_metadata))			{
				return;
			}
			context.MarkSeen(_metadata);
		}
		
		/// <summary>
		/// Adds no entries, so the dictionary passed to context.Register holds zero keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceDataProviderSchemaChangedEventArgs", () => {return new DataSourceDataProviderSchemaChangedEventArgsDescription();});
			context.Register("DataSourceDataProviderSchemaChangedEventArgs", _metadata);
		}
	}
}
