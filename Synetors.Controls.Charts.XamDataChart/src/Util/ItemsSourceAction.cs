/*
 * Declares five change kinds with fixed int values, from Remove at 0 to Reset at 4.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Charts.Util
{
	public enum ItemsSourceAction : int
	{
		Remove = 0,

		Insert = 1,

		Replace = 2,

		Change = 3,

		Reset = 4
	}
}
