/*
 * Registers the ThisWeekExpression description type with a TypeDescriptionContext. Register first
 * registers the OffsettableWeekExpression base. It then makes sure this type's metadata map is
 * built and marked seen in the context, and finally registers a factory and the map under
 * "ThisWeekExpression".
 */
using System.Collections.Generic;

namespace Synetors.Controls.Description
{
	// Auto-generated proxy classes to use for transferring Synetors.Controls.Charts.ThisWeekExpression types to the description environment for use in XAML designer and property grid

	public class ThisWeekExpressionDescriptionMetadata
	{
		/// <summary>
		/// Built on first use and then shared by every context. FillMetadata adds nothing here, so
		/// the map holds exactly the base type's keys.
		/// </summary>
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
			OffsettableWeekExpressionDescriptionMetadata.FillMetadata(metadata);

		}

		public static void Register(TypeDescriptionContext context)
		{
            OffsettableWeekExpressionDescriptionMetadata.Register(context);

			EnsureMetadata(context);

            context.RegisterDescriptionConstructor("ThisWeekExpression", () => new ThisWeekExpressionDescription());
			context.Register("ThisWeekExpression", _metadata);
		}

	}
}
