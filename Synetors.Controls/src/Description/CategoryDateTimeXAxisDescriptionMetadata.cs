/*
 * Builds a static map from property names to type strings for the CategoryDateTimeXAxis
 * description and registers it, together with a constructor, on a TypeDescriptionContext.
 * FillMetadata first copies in the TimeAxisBase entries, then adds this type's own entries, and
 * finally calls RegisterOtherMetadata. Register registers the base type before this one.
 */
#pragma warning disable 219, 162

using System;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	 public  class CategoryDateTimeXAxisDescriptionMetadata
	{


		private static Dictionary<string, string> _metadata;
		private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
		{
			// This runs last in FillMetadata, so it replaces the plain "Number:long" values set
			// for Interval and MinorInterval with prefixed forms that name a TimespanTransform.
			metadata["Interval"] = "(w:Interval/TimespanTransform,xam:Interval/TimespanTransform,p:Interval/TimespanTransform)Number:long";
			metadata["MinorInterval"] = "(w:MinorInterval/TimespanTransform,xam:MinorInterval/TimespanTransform,p:MinorInterval/TimespanTransform)Number:long";
		}



		private static void EnsureMetadata(TypeDescriptionContext context)
		{

			// FillMetadata runs only while the map is null; later calls reuse the same dictionary.
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// If the context already reports this map, MarkSeen is skipped.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			Synetors.Controls.Description.TimeAxisBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["UnevenlySpacedLabels"] = "Boolean";
			metadata["DisplayType"] = "ExportedType:string:TimeAxisDisplayType";
			// The "@names" key lists the allowed values of DisplayType, separated by semicolons.
			metadata["DisplayType@names"] = "Continuous;Discrete";
			metadata["Interval"] = "Number:long";
			metadata["ActualInterval"] = "Number:long";
			metadata["MinorInterval"] = "Number:long";
			metadata["ActualMinorInterval"] = "Number:long";
			metadata["ActualIntervalChangeRef"] = "EventRef::actualIntervalChange";
			metadata["ActualMinorIntervalChangeRef"] = "EventRef::actualMinorIntervalChange";
			RegisterOtherMetadata(metadata);
		}
		public static void Register(TypeDescriptionContext context)
		{

			Synetors.Controls.Description.TimeAxisBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			// The lambda creates a fresh description each time the context invokes it.
			context.RegisterDescriptionConstructor("CategoryDateTimeXAxis", () =>
			{
				return new CategoryDateTimeXAxisDescription();
			});
			context.Register("CategoryDateTimeXAxis", _metadata);
		}
	}
}
