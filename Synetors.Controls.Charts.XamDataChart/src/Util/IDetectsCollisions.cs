/*
 * Declares an interface with a bool-returning attempt to add a Rect and a Clear method.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Charts.Util
{
	internal interface IDetectsCollisions
	{
		// Methods

		bool TryAdd( Rect rc );

		void Clear();
	}
}
