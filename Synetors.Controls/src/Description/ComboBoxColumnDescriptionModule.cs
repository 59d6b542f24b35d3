using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ComboBoxColumnDescription
	// DO NOT EDIT.

	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ComboBoxColumnDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			ComboBoxColumnDescriptionMetadata.Register(context);

		}
	}
}
