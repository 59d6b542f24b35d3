/*
 * Builds the type table for DataAnnotationInfo and registers it under that name, with a
 * constructor that returns a new DataAnnotationInfoDescription. EnsureMetadata fills the static
 * dictionary once per process. The first time a given context sees the dictionary, EnsureMetadata
 * also registers UserBaseAnnotation's metadata, because two entries here refer to that exported
 * type. Unlike the layer metadata classes, FillMetadata starts from an empty dictionary and copies
 * no base entries.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	public class DataAnnotationInfoDescriptionMetadata
	{
		/// <summary>
		/// Shared across contexts and used as the seen marker for each context.
		/// </summary>
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata is null)
			{
				_metadata = new Dictionary<string, string>();
				DataAnnotationInfoDescriptionMetadata.FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			// Because the dictionary is marked seen before the nested type is registered, a repeat
			// call on this context returns early and does not register UserBaseAnnotation again.
			context.MarkSeen(_metadata);
			UserBaseAnnotationDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["XAxisPixel"] = "Number:double";
			metadata["YAxisPixel"] = "Number:double";
			metadata["XAxisWindow"] = "Number:double";
			metadata["YAxisWindow"] = "Number:double";
			metadata["XAxisValue"] = "Number:double";
			metadata["YAxisValue"] = "Number:double";
			metadata["DataIndex"] = "Number:double";
			metadata["DataValueX"] = "Number:double";
			metadata["DataValueY"] = "Number:double";
			metadata["DataLabelX"] = "String";
			metadata["DataLabelY"] = "String";
			metadata["XAxisLabel"] = "String";
			metadata["YAxisLabel"] = "String";
			metadata["IsStartLabel"] = "Boolean";
			metadata["IsEndLabel"] = "Boolean";
			metadata["IsCenterLabel"] = "Boolean";
			metadata["TextColor"] = "Brush";
			metadata["Background"] = "Brush";
			metadata["BorderColor"] = "Brush";
			metadata["BorderRadius"] = "Number:double";
			metadata["BorderThickness"] = "Number:double";
			metadata["XAxisBadgeBackground"] = "Brush";
			metadata["YAxisBadgeBackground"] = "Brush";
			metadata["XAxisBadgeOutline"] = "Brush";
			metadata["YAxisBadgeOutline"] = "Brush";
			metadata["XAxisBadgeRadius"] = "Number:double";
			metadata["YAxisBadgeRadius"] = "Number:double";
			metadata["XAxisBadgeOutlineThickness"] = "Number:double";
			metadata["YAxisBadgeOutlineThickness"] = "Number:double";
			metadata["XAxisBadgeMargin"] = "Number:double";
			metadata["YAxisBadgeMargin"] = "Number:double";
			metadata["XAxisBadgeSize"] = "Number:double";
			metadata["YAxisBadgeSize"] = "Number:double";
			metadata["XAxisBadgeImagePath"] = "String";
			metadata["YAxisBadgeImagePath"] = "String";
			metadata["IsXAxisBadgeEnabled"] = "Boolean";
			metadata["IsYAxisBadgeEnabled"] = "Boolean";
			// These two entries refer to the nested type rather than a primitive, which is why
			// EnsureMetadata registers UserBaseAnnotationDescriptionMetadata.
			metadata["XAxisUserAnnotation"] = "ExportedType:UserBaseAnnotation";
			metadata["YAxisUserAnnotation"] = "ExportedType:UserBaseAnnotation";
		}

		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationInfoDescriptionMetadata.EnsureMetadata(context);
			// The constructor is registered before the metadata; both use the same name that
			// DataAnnotationInfoDescription.Type returns.
			context.RegisterDescriptionConstructor("DataAnnotationInfo", new Func<object>(() =>
			{
				return new DataAnnotationInfoDescription();
			}));
			context.Register("DataAnnotationInfo", DataAnnotationInfoDescriptionMetadata._metadata);
		}
	}
}
