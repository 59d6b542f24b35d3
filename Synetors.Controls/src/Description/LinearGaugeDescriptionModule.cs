/*
 * Registers the linear-gauge core module and then the DV interactivity module; the dashboard-tile
 * module calls this one.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LinearGaugeDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LinearGaugeCoreDescriptionModule.Register(context);
      Synetors.Controls.Description.DVInteractivityDescriptionModule.Register(context);
    }
  }
}
