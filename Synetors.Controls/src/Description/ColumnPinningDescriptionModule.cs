using System.Linq;

namespace Synetors.Controls.Description {
	// AUTO-GENERATED from ColumnPinningDescription
	// DO NOT EDIT.

	[global::System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[global::System.Runtime.CompilerServices.DontObfuscateAttribute]
	public class ColumnPinningDescriptionModule {
		public static void Register(TypeDescriptionContext context) {
			CheckboxListDescriptionModule.Register(context);
			ColumnPinningDescriptionMetadata.Register(context);

		}
	}
}
