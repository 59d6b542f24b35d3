/*
 * Registers TomorrowExpression descriptions after their WrapperExpression base. The metadata map
 * copies the base entries and adds none. It is built once, marked seen for each context, and
 * registered together with a factory under "TomorrowExpression".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Charts.TomorrowExpression types to the description environment for use in XAML designer and property grid

	public class TomorrowExpressionDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			// Null only before the first call anywhere. After that the map is filled once and
			// reused by every later context.
			if (_metadata == null)
			{
				_metadata = new System.Collections.Generic.Dictionary<string, string>();
				FillMetadata(_metadata);
			}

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

			context.RegisterDescriptionConstructor("TomorrowExpression", () => new TomorrowExpressionDescription());
			context.Register("TomorrowExpression", _metadata);
		}

	}
}
