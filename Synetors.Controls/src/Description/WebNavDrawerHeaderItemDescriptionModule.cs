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
    /// The factory class that serializes public properties of WebNavDrawerHeaderItemDescription to WebNavDrawerHeaderItemDescriptionMetadata dictionary
    /// </summary>
    [SwiftExposedToObjC]
	[DontObfuscate]
    public partial class WebNavDrawerHeaderItemDescriptionModule
    {
        /// <summary>
        /// A method that registers the class with a Description provider.
        /// </summary>
        public static void Register(TypeDescriptionContext context) 
        {
            // The only registration needed, because the header-item metadata has no base type.
            WebNavDrawerHeaderItemDescriptionMetadata.Register(context);
        }
    }
}
