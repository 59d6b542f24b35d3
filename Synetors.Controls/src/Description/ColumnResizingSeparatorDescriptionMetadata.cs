using System.Collections.Generic;
using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnResizingSeparatorDescription
	// DO NOT EDIT.
	public class ColumnResizingSeparatorDescriptionMetadata  {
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
		internal static void FillMetadata(Dictionary<string, string> metadata) {
			// GEN-START FILL
			DefinitionBaseDescriptionMetadata.FillMetadata(metadata);
			metadata["ActualOpacity"] = "Number:double";
			metadata["Opacity"] = "Number:double";
			// GEN-END FILL
		}

		public static void Register(TypeDescriptionContext context) {
			DefinitionBaseDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("ColumnResizingSeparator", () => {
				return new ColumnResizingSeparatorDescription();

			});
			context.Register("ColumnResizingSeparator", _metadata);
		}
	}
}
