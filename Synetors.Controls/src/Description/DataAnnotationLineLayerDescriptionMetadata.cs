/*
 * Registers the line annotation layer after the point layer. Its own table reuses the point-layer
 * entries unchanged and is registered under "DataAnnotationLineLayer" with a constructor that
 * creates DataAnnotationLineLayerDescription.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	public class DataAnnotationLineLayerDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata is null)
			{
				_metadata = new Dictionary<string, string>();
				DataAnnotationLineLayerDescriptionMetadata.FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// The table is a separate dictionary filled with the point-layer entries, so it can be
			// marked seen and registered independently of the point layer's table.
			DataAnnotationPointLayerDescriptionMetadata.FillMetadata(metadata);
		}

		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationPointLayerDescriptionMetadata.Register(context);
			DataAnnotationLineLayerDescriptionMetadata.EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataAnnotationLineLayer", new Func<object>(() =>
			{
				return new DataAnnotationLineLayerDescription();
			}));
			context.Register("DataAnnotationLineLayer", DataAnnotationLineLayerDescriptionMetadata._metadata);
		}
	}
}
