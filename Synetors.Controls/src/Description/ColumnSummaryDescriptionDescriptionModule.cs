using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnSummaryDescriptionDescription
	// DO NOT EDIT.

	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ColumnSummaryDescriptionDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			ColumnSummaryDescriptionDescriptionMetadata.Register(context);

		}
	}
}
