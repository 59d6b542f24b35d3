/*
 * Registers NextWeekExpression by first registering the OffsettableWeekExpression metadata. It
 * then fills its own static table with those entries through
 * OffsettableWeekExpressionDescriptionMetadata.FillMetadata, so the table holds exactly the base
 * entries.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Synetors.Controls.Charts;
using Synetors.Framework;
using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
	public class NextWeekExpressionDescriptionMetadata {
		static Dictionary<string, string> _metadata;

		static void EnsureMetadata(TypeDescriptionContext context) {
			if (_metadata == null) {
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata)) {
				return;
			}
			context.MarkSeen(_metadata);
		}

		[PreserveCode]
		internal static void FillMetadata(Dictionary<string, string> metadata) {
            OffsettableWeekExpressionDescriptionMetadata.FillMetadata(metadata);
		}

		public static void Register( TypeDescriptionContext context ) {
            // Base registration comes first, ahead of this type's seen-check, factory and table.
            OffsettableWeekExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
            context.RegisterDescriptionConstructor("NextWeekExpression", () => { return new NextWeekExpressionDescription(); });
			context.Register("NextWeekExpression", _metadata);
        }
	}
}
