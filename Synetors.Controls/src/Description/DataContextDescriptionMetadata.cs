/*
 * Builds the table for DataContext once, marks each context with it, and registers a constructor
 * and the table under "DataContext".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataContextDescriptionMetadata
	{
		static DataContextDescriptionMetadata()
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
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// This key names the static field on DataContextDescription rather than a public
			// property, and it is registered as Boolean alongside the real properties.
			metadata["__marshalByValue"] = "Boolean";
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
			metadata["ActualItemBrush"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["ItemLabelRef"] = "(w:ItemLabel,p:ItemLabel)DataRef";
			metadata["ItemBrush"] = "Brush";
			metadata["Thickness"] = "Number:double";
			metadata["LegendLabelRef"] = "(w:LegendLabel,p:LegendLabel)DataRef";
		}
		
		/// <summary>
		/// Runs the constructor and table registration even when EnsureMetadata returned early for
		/// a context that had already seen the table.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataContext", () => {return new DataContextDescription();});
			context.Register("DataContext", _metadata);
		}
	}
}
