/*
 * Describes a bar series as a vertical-anchored category series with two corner radii, and
 * registers it with a TypeDescriptionContext. BarSeriesDescriptionMetadata.Register registers the
 * base type first. It then builds its own dictionary by copying the base entries through the base
 * FillMetadata and adding RadiusX and RadiusY. Finally it registers a factory and the table under
 * "BarSeries"; the module class only forwards to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class BarSeriesDescription : VerticalAnchoredCategorySeriesDescription
	{
		double _radiusX;
		double _radiusY;

		public BarSeriesDescription() {}

		public override string Type
		{
			get
			{
				return "BarSeries";
			}
		}

		[ClientName("radiusX")]
		public double RadiusX
		{
			get
			{
				return _radiusX;
			}
			set
			{
				_radiusX = value;
				MarkDirty("RadiusX");
			}
		}

		[ClientName("radiusY")]
		public double RadiusY
		{
			get
			{
				return _radiusY;
			}
			set
			{
				_radiusY = value;
				MarkDirty("RadiusY");
			}
		}
	}

	public class BarSeriesDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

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
			// Base entries go in first, so the two entries added below would replace any base key
			// with the same name.
			VerticalAnchoredCategorySeriesDescriptionMetadata.FillMetadata(metadata);
			metadata["RadiusX"] = "Number:double";
			metadata["RadiusY"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			VerticalAnchoredCategorySeriesDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("BarSeries", () => { return new BarSeriesDescription(); });
			context.Register("BarSeries", _metadata);
		}
	}

	[SwiftExposedToObjC]
	[DontObfuscate]
	public class BarSeriesDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BarSeriesDescriptionMetadata.Register(context);
		}
	}
}
