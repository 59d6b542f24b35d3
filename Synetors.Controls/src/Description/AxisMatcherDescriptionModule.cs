/*
 * Entry point that registers the axis matcher by passing the same context straight to
 * AxisMatcherDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscateAttribute]
    public partial class AxisMatcherDescriptionModule
        {
        #region Methods

        public static void Register(TypeDescriptionContext context)
            {
            AxisMatcherDescriptionMetadata.Register(context);
            }

        #endregion
        }
}
