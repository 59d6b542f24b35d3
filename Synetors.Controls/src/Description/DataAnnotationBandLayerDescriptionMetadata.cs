/*
 * Registers the band layer. Point-layer registration runs first. Then this type's dictionary, made
 * of the point-layer entries plus AnnotationBreadthMemberPath, is built once and marked seen. It
 * is registered under "DataAnnotationBandLayer" together with a constructor that creates a
 * DataAnnotationBandLayerDescription.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	public class DataAnnotationBandLayerDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata is null)
			{
				_metadata = new Dictionary<string, string>();
				DataAnnotationBandLayerDescriptionMetadata.FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Copying the point-layer entries first makes the band dictionary the full property
			// set for this type on its own.
			DataAnnotationPointLayerDescriptionMetadata.FillMetadata(metadata);
			metadata["AnnotationBreadthMemberPath"] = "String";
		}

		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationPointLayerDescriptionMetadata.Register(context);
			DataAnnotationBandLayerDescriptionMetadata.EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataAnnotationBandLayer", new Func<object>(() =>
			{
				return new DataAnnotationBandLayerDescription();
			}));
			context.Register("DataAnnotationBandLayer", DataAnnotationBandLayerDescriptionMetadata._metadata);
		}
	}
}
