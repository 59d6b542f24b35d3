/*
 * Declares a callback that returns nothing and takes a single Message argument.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Windows.Controls;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts.Messaging {
	internal delegate void MessageEventHandler( Message message );
}
