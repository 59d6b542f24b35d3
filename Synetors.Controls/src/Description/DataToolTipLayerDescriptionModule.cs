/*
 * Registers the data tooltip layer description type by delegating to
 * DataToolTipLayerDescriptionMetadata.Register, which also registers its prerequisites first.
 */
namespace Synetors.Controls.Description
{
    using System.Windows;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;

    [ SwiftExposedToObjCAttribute()]
    [ DontObfuscate()]
    public class DataToolTipLayerDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            DataToolTipLayerDescriptionMetadata.Register(context);
        }
    }
}
