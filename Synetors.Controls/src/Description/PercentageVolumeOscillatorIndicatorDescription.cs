/*
 * Defines the serializable description of a strategy-based indicator with two integer periods and
 * registers it under "PercentageVolumeOscillatorIndicator". Setters store the value and call
 * MarkDirty with the C# name. The metadata class lazily builds one shared map from the base
 * indicator entries plus both periods as Number:int.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Runtime.CompilerServices;
using Synetors.Shared.Serialization;
using Synetors.DragDrop;

namespace Synetors.Controls.Description
{
	[DontHideAttribute]

	[DontObfuscateAttribute]
	public class PercentageVolumeOscillatorIndicatorDescription : StrategyBasedIndicatorDescription
	{

		public override string Type
		{
			get {

				return "PercentageVolumeOscillatorIndicator";
			}
		}

		#region Properties


		/// <summary>
		/// Both periods default to 0 and are stored without checks. A short period larger than the
		/// long one is kept as given.
		/// </summary>
		private int _shortPeriod;
		[ClientName("shortPeriod")]
		public int ShortPeriod
		{
			get
			{
				return _shortPeriod;
			}
			set
			{
				this._shortPeriod = value;
				this.MarkDirty("ShortPeriod");
			}
		}



		private int _longPeriod;
		[ClientName("longPeriod")]
		public int LongPeriod
		{
			get
			{
				return _longPeriod;
			}
			set
			{
				this._longPeriod = value;
				this.MarkDirty("LongPeriod");
			}
		}

		#endregion Properties

	};

}

namespace Synetors.Controls.Description
{
    public class PercentageVolumeOscillatorIndicatorDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Fills the map lazily while null. It then marks it seen, unless this context already has
		/// it.
		/// </summary>
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			if (context.HasMetadata(_metadata) == true)
			{
				return;
			}
			context.MarkSeen(_metadata);
		}

		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
			metadata["ShortPeriod"] = "Number:int";
			metadata["LongPeriod"] = "Number:int";
        }

		/// <summary>
		/// Registers the base indicator first. The map is then ensured non-null before it is stored
		/// with the factory under the Type key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("PercentageVolumeOscillatorIndicator", () => new PercentageVolumeOscillatorIndicatorDescription());
			context.Register("PercentageVolumeOscillatorIndicator", _metadata);
		}
	}
}
