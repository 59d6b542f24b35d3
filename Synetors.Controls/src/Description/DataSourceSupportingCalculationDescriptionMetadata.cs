/*
 * Registers DataSourceSupportingCalculation with a constructor and an empty shared table. The
 * table is built on first use and marked on each context that has not yet seen it.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataSourceSupportingCalculationDescriptionMetadata
	{
		static DataSourceSupportingCalculationDescriptionMetadata()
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
		/// Adds nothing, so registration passes a dictionary with zero keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataSourceSupportingCalculation", () => {return new DataSourceSupportingCalculationDescription();});
			context.Register("DataSourceSupportingCalculation", _metadata);
		}
	}
}
