/*
 * Registers the tooltip layer map, built from the annotation layer entries plus five of its own,
 * together with its factory. Register registers the base layer first. EnsureMetadata then builds
 * the shared map once and, per context, registers the event argument type named in
 * ContentUpdatingRef@args.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class UserAnnotationToolTipLayerDescriptionMetadata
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
			{
				return;
			}

			context.MarkSeen(_metadata);

			// That registration chains on to UserAnnotationInformation, so this one call covers
			// both types the event arguments need.
			UserAnnotationToolTipContentUpdatingEventArgsDescriptionMetadata.Register(context);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Base entries are copied in first, so any key repeated below ends up with the value
			// assigned in this method.
			AnnotationLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["TargetSeriesName"] = "String";
			metadata["TargetSeriesRef"] = "(w:TargetSeries,p:TargetSeries)DataRef::object";
			metadata["SkipUnknownValues"] = "Boolean";
			metadata["ContentUpdatingRef"] = "EventRef:UserAnnotationToolTipContentUpdatingEventHandler:contentUpdating";
			metadata["ContentUpdatingRef@args"] = "UserAnnotationToolTipContentUpdatingEventArgs";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Base layer registration comes before this layer's own, the same order
			// TrendLineLayerDescriptionMetadata uses.
			AnnotationLayerDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("UserAnnotationToolTipLayer", () => { return new UserAnnotationToolTipLayerDescription(); });
			context.Register("UserAnnotationToolTipLayer", _metadata);
		}
	}
}
