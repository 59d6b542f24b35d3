/*
 * Describes a navbar with no properties of its own; its only member is the virtual Type, which
 * returns "WebNavbar", the name its metadata is registered under.
 */
using Synetors.Controls.Layouts.Serialization;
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
    public partial class WebNavbarDescription : Description
    { 
    	[DontObfuscate]
		public virtual string Type { get { return "WebNavbar"; } }
    }
}
