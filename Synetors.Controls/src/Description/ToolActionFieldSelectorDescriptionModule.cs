/*
 * Registers the field selector description type by passing the context on to the Register method
 * of its metadata class.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Windows.Input;using System.Windows.Media;using System.Windows.Media.Imaging;using System.Xml;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC]
[DontObfuscate]
public class ToolActionFieldSelectorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionFieldSelectorDescriptionMetadata.Register(context);
        }
    }
}
