/*
 * Registers TodayExpression descriptions after their WrapperExpression base. The metadata map adds
 * nothing of its own, so it equals the base map. It is built once, marked seen for each context,
 * then registered with a factory under "TodayExpression".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Charts.TodayExpression types to the description environment for use in XAML designer and property grid

	public class TodayExpressionDescriptionMetadata
	{
		private static System.Collections.Generic.Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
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

		/// <summary>
		/// The base must be registered before this type. EnsureMetadata must also run before
		/// context.Register, so that _metadata is not null when it is passed.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
            WrapperExpressionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

			context.RegisterDescriptionConstructor("TodayExpression", () => new TodayExpressionDescription());
			context.Register("TodayExpression", _metadata);
		}

	}
}
