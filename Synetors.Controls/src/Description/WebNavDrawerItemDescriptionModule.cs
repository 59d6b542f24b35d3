using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Synetors.Clients.Framework.Serialization;

namespace Synetors.Controls.Description
{
	/// <summary>
    /// The factory class that serializes public properties of WebNavDrawerItemDescription to WebNavDrawerItemDescriptionMetadata dictionary
    /// </summary>
    [SwiftExposedToObjC]
	[DontObfuscate]
    public partial class WebNavDrawerItemDescriptionModule
    {
        /// <summary>
        /// A method that registers the class with a Description provider.
        /// </summary>
        public static void Register(TypeDescriptionContext context) 
        {
            // The only registration needed, because the item metadata has no base type.
            WebNavDrawerItemDescriptionMetadata.Register(context);
        }
    }
}
