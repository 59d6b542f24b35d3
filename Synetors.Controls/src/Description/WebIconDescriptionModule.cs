/*
 * Registers the icon type's metadata and factory; the icon-meta type comes along through the
 * metadata class.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Synetors;

namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class WebIconDescriptionModule 
    {
        public static void Register(TypeDescriptionContext context)
        {
            WebIconDescriptionMetadata.Register(context);
        }
    }

}
