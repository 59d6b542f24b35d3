/*
 * Describes an axis that adds no properties of its own. Type returns "NumericXAxis", and its
 * metadata map holds only the straight numeric axis base entries. Register adds the base
 * registration first, then stores a factory and the map under that key. The module only forwards
 * to it.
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
	public class NumericXAxisDescription : StraightNumericAxisBaseDescription
	{

		public override string Type
		{
			get {

				return "NumericXAxis";
			}
		}
	};

}

namespace Synetors.Controls.Description
{
    public class NumericXAxisDescriptionMetadata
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
		/// With no entries of its own, this map ends up holding exactly the base entries. A
		/// separate dictionary is still built, so this key gets its own map instance.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			StraightNumericAxisBaseDescriptionMetadata.FillMetadata(metadata);
        }

		/// <summary>
		/// Registers the base first, then ensures the map, then stores the factory and map under
		/// "NumericXAxis".
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			StraightNumericAxisBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("NumericXAxis", () => new NumericXAxisDescription());
			context.Register("NumericXAxis", _metadata);
		}
	}
}

namespace Synetors.Controls.Description
{
    using System;
    using Synetors.Controls;

	[DontObfuscateAttribute]
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	public class NumericXAxisDescriptionModule
	{

        public static void Register(TypeDescriptionContext context)
        {
			NumericXAxisDescriptionMetadata.Register(context);

        }
    }
}
