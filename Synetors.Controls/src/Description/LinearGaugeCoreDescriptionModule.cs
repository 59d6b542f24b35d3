/*
 * Registers the linear-gauge metadata directly and then the linear-graph-range and
 * number-format-specifier modules, in that order on one context.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LinearGaugeCoreDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LinearGaugeDescriptionMetadata.Register(context);
      Synetors.Controls.Description.LinearGraphRangeDescriptionModule.Register(context);
      Synetors.Controls.Description.NumberFormatSpecifierDescriptionModule.Register(context);
    }
  }
}
