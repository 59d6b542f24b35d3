/*
 * Registers the LayoutPrimaryKeyValue metadata, and with it that type's factory, on the given
 * context.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LayoutPrimaryKeyValueDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LayoutPrimaryKeyValueDescriptionMetadata.Register(context);
    }
  }
}
