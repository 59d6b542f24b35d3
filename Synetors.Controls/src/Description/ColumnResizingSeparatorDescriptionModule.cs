using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnResizingSeparatorDescription
	// DO NOT EDIT.

	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ColumnResizingSeparatorDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			ColumnResizingSeparatorDescriptionMetadata.Register(context);

		}
	}
}
