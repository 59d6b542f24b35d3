/*
 * Registers the Legend metadata on the given context; this module adds nothing else.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LegendDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LegendDescriptionMetadata.Register(context);
    }
  }
}
