/*
 * Registers the child-content module first and then the Label metadata, both on the same context.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LabelDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.ChildContentDescriptionModule.Register(context);
      Synetors.Controls.Description.LabelDescriptionMetadata.Register(context);
    }
  }
}
