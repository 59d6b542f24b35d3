/*
 * Registers the whole linear-gauge module chain, which reaches the gauge core and its metadata,
 * and then the dashboard-tile module.
 */
namespace Synetors.Controls.Description {
  using System.Runtime.CompilerServices;
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class LinearGaugeDashboardTileDescriptionModule {
    public static void Register(TypeDescriptionContext context) {
      Synetors.Controls.Description.LinearGaugeDescriptionModule.Register(context);
      Synetors.Controls.Description.DashboardTileDescriptionModule.Register(context);
    }
  }
}
