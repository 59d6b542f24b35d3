/*
 * Registers radial gauge range metadata under "RadialGaugeRange", with a constructor that creates
 * a RadialGaugeRangeDescription. Unlike the series metadata classes, it builds the dictionary from
 * scratch and calls no base fill or base Register.
 */
#pragma warning disable 108

using Synetors.Controls;

namespace Synetors.Controls.Description
{
	using System;
	using System.Collections.Generic;
	
	public class RadialGaugeRangeDescriptionMetadata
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
			// Each key maps a property name to its type tag. Brush and Outline use Brush; the
			// start and end values, the four extents and StrokeThickness use Number:double.
			metadata["Name"] = "String";
			metadata["Brush"] = "Brush";
			metadata["Outline"] = "Brush";
			metadata["StartValue"] = "Number:double";
			metadata["EndValue"] = "Number:double";
			metadata["InnerStartExtent"] = "Number:double";
			metadata["InnerEndExtent"] = "Number:double";
			metadata["OuterStartExtent"] = "Number:double";
			metadata["OuterEndExtent"] = "Number:double";
			metadata["StrokeThickness"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("RadialGaugeRange", () => new RadialGaugeRangeDescription());
			context.Register("RadialGaugeRange", _metadata);
		}
	}
}
