/*
 * Builds range category series metadata: the category series entries plus four string member paths
 * for the low, high, highlighted low and highlighted high values. It registers the dictionary
 * under "RangeCategorySeries" without a description constructor, since
 * RangeCategorySeriesDescription is abstract. The range area, bar and column metadata classes each
 * register their own constructors.
 */
#pragma warning disable 108

namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	
	public class RangeCategorySeriesDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;  


		private static void EnsureMetadata(TypeDescriptionContext context)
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

              
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			CategorySeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["LowMemberPath"] = "String";
			metadata["HighMemberPath"] = "String";
			metadata["HighlightedLowMemberPath"] = "String";
			metadata["HighlightedHighMemberPath"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
            CategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
			context.Register("RangeCategorySeries", _metadata);
		}
	}
}
