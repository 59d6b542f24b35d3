using Synetors;
using System.Windows.Markup;

using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Entry point that registers only the strip layer and what it depends on.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class DataAnnotationStripLayerDescriptionModule
    {
        /// <summary>
        /// Registers components into the dictionary.
        /// </summary>
        /// <param name="context">The context object holding the dictionary to register descriptions into.</param>
        public static void Register(TypeDescriptionContext context)
        {
            DataAnnotationStripLayerDescriptionMetadata.Register(context);
        }
    }
}
