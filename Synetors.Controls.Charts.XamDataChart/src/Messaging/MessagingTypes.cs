/*
 * Declares a void callback taking one Message, plus enums naming mouse buttons, button up/down
 * actions and slice mouse message kinds.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Charts.Messaging
{
	internal delegate void MessageHandlerEventHandler( Message m );

	internal enum MouseButtonType
	{
		Left,

		Right
	}

	internal enum MouseButtonAction
	{
		Up,

		Down
	}

	internal enum SliceMouseMessageType
	{
		Exited,

		Entered,

		Hovered
	}
}
