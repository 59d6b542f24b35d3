using Synetors.Controls.Layouts.Serialization;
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
    /// The factory class that serializes public properties of WebNavbarDescription to WebNavbarDescriptionMetadata dictionary
    /// </summary>
    [SwiftExposedToObjC]
	[DontObfuscate]
    public partial class WebNavbarDescriptionModule
    {
        /// <summary>
        /// A method that registers the class with a Description provider.
        /// </summary>
        public static void Register(TypeDescriptionContext context) 
        {
            // The only registration needed, because the navbar metadata has no base type.
            WebNavbarDescriptionMetadata.Register(context);
        }
    }
}
