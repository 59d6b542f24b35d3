/*
 * Describes a nav drawer header item with no properties of its own; it declares a virtual Type
 * that returns "WebNavDrawerHeaderItem".
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;
using Synetors.Clients.Framework.Serialization;

namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebNavDrawerHeaderItemDescription : Description
    { 
    	[DontObfuscate]
		public virtual string Type { get { return "WebNavDrawerHeaderItem"; } }
    }
}
