/*
 * Declares a callback that maps one BezierPoint to an int.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Charts.Util {
	internal delegate int  BezierPointComparison( BezierPoint p );
}
