/*
 * Declares a public callback that takes two ints and returns an int.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Charts.Util
{
	public delegate int IntColumnComparison( int i1, int i2 );	
}
