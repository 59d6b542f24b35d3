/*
 * Registers the linear-graph-range metadata; the linear-gauge core module reaches this through its
 * own Register.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LinearGraphRangeDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LinearGraphRangeDescriptionMetadata.Register(context);
    }
  }
}
