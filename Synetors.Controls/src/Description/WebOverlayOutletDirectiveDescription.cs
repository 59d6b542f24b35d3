/*
 * Describes an overlay outlet directive with no properties of its own; its virtual Type returns
 * "WebOverlayOutletDirective", the key its metadata and factory are registered under.
 */
using Synetors.Controls.Grids.Primitives.Serialization;
using Synetors.Clients.Framework.Serialization;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontHide]
    [DontObfuscate]
    public partial class WebOverlayOutletDirectiveDescription : Description
    { 
    	[DontObfuscate]
		public virtual string Type { get { return "WebOverlayOutletDirective"; } }
    }
}
