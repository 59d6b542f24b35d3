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
    /// The factory class that serializes public properties of WebMaskInputBaseDescription to WebMaskInputBaseDescriptionMetadata dictionary
    /// </summary>
    [SwiftExposedToObjC]
	[DontObfuscate]
    public partial class WebMaskInputBaseDescriptionModule
    {
        /// <summary>
        /// A method that registers the class with a Description provider.
        /// </summary>
        public static void Register(TypeDescriptionContext context) 
        {
            // Registers the module of WebInputBaseDescription, the type
            // WebMaskInputBaseDescription derives from, then the WebMaskInputBase metadata.
            WebInputBaseDescriptionModule.Register(context);
            WebMaskInputBaseDescriptionMetadata.Register(context);
        }
    }
}
