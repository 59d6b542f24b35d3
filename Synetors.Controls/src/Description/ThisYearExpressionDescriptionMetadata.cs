/*
 * Registers the ThisYearExpression description type with a TypeDescriptionContext. The
 * WrapperExpression base is registered first. Then this type's metadata map, which equals the base
 * map, is built once and marked seen, and a factory and the map are registered under
 * "ThisYearExpression".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Charts.ThisYearExpression types to the description environment for use in XAML designer and property grid

	public class ThisYearExpressionDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

			// When HasMetadata reports this map for the context, MarkSeen is skipped. Register
			// still goes on to register the factory and the map again.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
		}


		internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
		{
			WrapperExpressionDescriptionMetadata.FillMetadata(metadata);

		}

		public static void Register(TypeDescriptionContext context)
		{
            WrapperExpressionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ThisYearExpression", () => new ThisYearExpressionDescription());
			context.Register("ThisYearExpression", _metadata);
		}

	}
}
