using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
  /// <summary>
  /// Provides the ability to obtain client side type information for use in Synetors JS charting grid components.
  /// </summary>
  [SwiftExposedToObjC]
  [DontObfuscate]
  public class TextHeaderDescriptionModule
  {
    #region Methods

    /// <summary>
    /// Registers the type information with a given context.
    /// </summary>
    /// <param name="context"> A generated context which client side type information is attached to.</param>
    public static void Register(Synetors.Controls.Description.TypeDescriptionContext context)
    {
      TextHeaderDescriptionMetadata.Register(context);
    }

    #endregion Methods
  }
}
