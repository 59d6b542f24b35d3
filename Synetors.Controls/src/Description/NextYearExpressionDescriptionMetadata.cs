/*
 * Registers NextYearExpression by first registering the WrapperExpression metadata. It then fills
 * its own static table with the wrapper entries through
 * WrapperExpressionDescriptionMetadata.FillMetadata, so the table holds exactly the base entries.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Synetors.Controls.Charts;
using Synetors.Framework;
using Synetors.Framework.Serialization;

namespace Synetors.Controls.Description {
	public class NextYearExpressionDescriptionMetadata {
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
            WrapperExpressionDescriptionMetadata.FillMetadata(metadata);
		}

		public static void Register( TypeDescriptionContext context ) {
            // Base registration comes first, ahead of this type's seen-check, factory and table.
            WrapperExpressionDescriptionMetadata.Register(context);
			EnsureMetadata(context);
            context.RegisterDescriptionConstructor("NextYearExpression", () => { return new NextYearExpressionDescription(); });
			context.Register("NextYearExpression", _metadata);
        }
	}
}
