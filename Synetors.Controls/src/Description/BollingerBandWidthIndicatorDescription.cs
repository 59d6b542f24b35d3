/*
 * Describes a Bollinger band width indicator, an int Period and a double Multiplier on top of the
 * strategy-based indicator description, and registers it under "BollingerBandWidthIndicator".
 * Register registers the base type before this one. EnsureMetadata builds the shared dictionary
 * once, from the base entries plus the two new keys, and the module class simply forwards to
 * Register.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class BollingerBandWidthIndicatorDescription : StrategyBasedIndicatorDescription
	{
		int _period;
		double _multiplier;

		public BollingerBandWidthIndicatorDescription() {}

		public override string Type
		{
			get
			{
				return "BollingerBandWidthIndicator";
			}
		}

		[ClientName("period")]
		public int Period
		{
			get
			{
				return _period;
			}
			set
			{
				_period = value;
				MarkDirty("Period");
			}
		}

		[ClientName("multiplier")]
		public double Multiplier
		{
			get
			{
				return _multiplier;
			}
			set
			{
				_multiplier = value;
				MarkDirty("Multiplier");
			}
		}
	}

	public class BollingerBandWidthIndicatorDescriptionMetadata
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
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			// Period is typed Number:int to match the int property, while Multiplier is
			// Number:double.
			metadata["Period"] = "Number:int";
			metadata["Multiplier"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Base registration runs first, so the base type is already registered on the context
			// before this type's factory and table are added.
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("BollingerBandWidthIndicator", () => { return new BollingerBandWidthIndicatorDescription(); });
			context.Register("BollingerBandWidthIndicator", _metadata);
		}
	}

	[SwiftExposedToObjC]
	[DontObfuscate]
	public class BollingerBandWidthIndicatorDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BollingerBandWidthIndicatorDescriptionMetadata.Register(context);
		}
	}
}
