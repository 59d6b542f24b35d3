/*
 * Describes a Bollinger bands overlay as a financial overlay with an int Period and a double
 * Multiplier, and registers it under "BollingerBandsOverlay". Register first registers the
 * financial overlay base. It then ensures the static dictionary holds the base entries followed by
 * the two new keys. Last, it adds a factory that returns a fresh description, together with the
 * table; the module class just forwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]
	public class BollingerBandsOverlayDescription : FinancialOverlayDescription
	{
		int _period;
		double _multiplier;

		public BollingerBandsOverlayDescription() {}

		public override string Type
		{
			get
			{
				return "BollingerBandsOverlay";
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
				// Storing the value and then calling MarkDirty("Period") records the change under
				// the same name the metadata uses as its key. The Multiplier setter does the same.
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

	public class BollingerBandsOverlayDescriptionMetadata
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
			FinancialOverlayDescriptionMetadata.FillMetadata(metadata);
			metadata["Period"] = "Number:int";
			metadata["Multiplier"] = "Number:double";
		}

		public static void Register(TypeDescriptionContext context)
		{
			FinancialOverlayDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("BollingerBandsOverlay", () => { return new BollingerBandsOverlayDescription(); });
			context.Register("BollingerBandsOverlay", _metadata);
		}
	}

	[SwiftExposedToObjC]
	[DontObfuscate]
	public class BollingerBandsOverlayDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			BollingerBandsOverlayDescriptionMetadata.Register(context);
		}
	}
}
