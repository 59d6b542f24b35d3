/*
 * Describes an indicator that adds no properties beyond the strategy-based indicator base. Type
 * returns "OnBalanceVolumeIndicator", and its metadata map holds only the base indicator entries.
 * Register adds the base registration first, then stores a factory and the map under that key. The
 * module only forwards to it.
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
	public class OnBalanceVolumeIndicatorDescription : StrategyBasedIndicatorDescription
	{

		public override string Type
		{
			get {

				return "OnBalanceVolumeIndicator";
			}
		}
	};

}

namespace Synetors.Controls.Description
{
    public class OnBalanceVolumeIndicatorDescriptionMetadata
	{

		private static Dictionary<string, string> _metadata;

		/// <summary>
		/// Builds the map lazily while null. It then marks the context as having seen it, unless
		/// HasMetadata reports it already has.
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

		/// <summary>
		/// Only the base indicator entries are copied in. A separate dictionary still gives this
		/// key its own map instance.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			StrategyBasedIndicatorDescriptionMetadata.FillMetadata(metadata);
        }

		/// <summary>
		/// Registers the base indicator first, then ensures the map, then stores the factory and
		/// map under the Type key.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			StrategyBasedIndicatorDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("OnBalanceVolumeIndicator", () => new OnBalanceVolumeIndicatorDescription());
			context.Register("OnBalanceVolumeIndicator", _metadata);
		}
	}
}

namespace Synetors.Controls.Description
{
    using System;
    using Synetors.Controls;

	[DontObfuscateAttribute]
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	public class OnBalanceVolumeIndicatorDescriptionModule
	{

        public static void Register(TypeDescriptionContext context)
        {
			OnBalanceVolumeIndicatorDescriptionMetadata.Register(context);

        }
    }
}
