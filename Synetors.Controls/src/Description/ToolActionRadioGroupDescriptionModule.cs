using System.Windows;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// A class exposing description info types to Swift.
    /// </summary>
    [SwiftExposedToObjC]
    [DontObfuscate]
    public class ToolActionRadioGroupDescriptionModule
    {
        /// <summary>
        /// Registers types. Used internally.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            // Entry point for registering ToolActionRadioGroup; the metadata class does the work.
            ToolActionRadioGroupDescriptionMetadata.Register(context);
        }
    }
}
