/*
 * Registers DataSourceSchemaChangedEventArgs with a constructor and an empty shared table.
 * EnsureMetadata builds the table once and marks each new context.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataSourceSchemaChangedEventArgsDescriptionMetadata
	{
		static DataSourceSchemaChangedEventArgsDescriptionMetadata()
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
		/// Adds nothing, so the registered table holds zero keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceSchemaChangedEventArgs", () => {return new DataSourceSchemaChangedEventArgsDescription();});
			context.Register("DataSourceSchemaChangedEventArgs", _metadata);
		}
	}
}
