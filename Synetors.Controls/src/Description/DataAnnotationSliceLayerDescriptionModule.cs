using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Entry point for hosts that want only the slice layer without pulling in the whole annotation
    /// group.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataAnnotationSliceLayerDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            DataAnnotationSliceLayerDescriptionMetadata.Register(context);
        }
    }
}
