using Synetors.Controls.Inputs.Serialization;
using Synetors.Clients.Framework.Serialization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;


namespace Synetors.Controls.Description
{
	/// <summary>
    /// The factory class that serializes public properties of WebMaskInputDescription to WebMaskInputDescriptionMetadata dictionary
    /// </summary>
    [SwiftExposedToObjC]
	[DontObfuscate]
    public partial class WebMaskInputDescriptionModule
    {
        /// <summary>
        /// A method that registers the class with a Description provider.
        /// </summary>
        public static void Register(TypeDescriptionContext context) 
        {
            WebInputBaseDescriptionModule.Register(context);
            // Runs after the base module. WebMaskInputDescriptionMetadata.Register registers the
            // base metadata again, and the HasMetadata check keeps repeat calls from re-marking
            // it.
            WebMaskInputDescriptionMetadata.Register(context);
        }
    }
}
