/*
 * Registers DataAnnotationItem. The static table of its sixteen property types is filled once and
 * marked seen for each context. It is then registered under that name along with a constructor
 * that creates a DataAnnotationItemDescription. No base entries or nested types are involved, so
 * EnsureMetadata does nothing beyond marking.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
	public class DataAnnotationItemDescriptionMetadata
	{
		private static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata is null)
			{
				_metadata = new Dictionary<string, string>();
				DataAnnotationItemDescriptionMetadata.FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Typed Number:int to match the int DataIndex property; the info metadata types its
			// DataIndex as Number:double.
			metadata["DataIndex"] = "Number:int";
			metadata["StartLabelX"] = "String";
			metadata["StartLabelY"] = "String";
			metadata["EndLabelX"] = "String";
			metadata["EndLabelY"] = "String";
			metadata["CenterLabelY"] = "String";
			metadata["CenterLabelX"] = "String";
			metadata["ShapeStartX"] = "Number:double";
			metadata["ShapeStartY"] = "Number:double";
			metadata["ShapeEndX"] = "Number:double";
			metadata["ShapeEndY"] = "Number:double";
			metadata["ShapeCenterX"] = "Number:double";
			metadata["ShapeCenterY"] = "Number:double";
			metadata["ShapeBrush"] = "Brush";
			metadata["ShapeOutline"] = "Brush";
			metadata["ShapeThickness"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			DataAnnotationItemDescriptionMetadata.EnsureMetadata(context);
			// The factory lambda creates a fresh description on each call and holds no shared
			// state.
			context.RegisterDescriptionConstructor("DataAnnotationItem", new Func<object>(() =>
			{
				return new DataAnnotationItemDescription();
			}));
			context.Register("DataAnnotationItem", DataAnnotationItemDescriptionMetadata._metadata);
		}
	}
}
