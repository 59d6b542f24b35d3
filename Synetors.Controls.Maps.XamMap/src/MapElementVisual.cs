/*
 * Holds the visual parts built for one map element: a hover storyboard, the shape and its shadow
 * shape, its text blocks and a value viewer. All fields are public and stay unset until assigned,
 * since the constructor sets nothing.
 */
using Synetors.Collections;
using System.Windows.Shapes;
using System.Windows;
using Synetors.Controls.Primitives;
using Synetors.Shared;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using Synetors.Windows.Automation.Peers.Maps;
using Synetors.Windows.Internal;
using System.Windows.Controls;
using IO = System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
	internal class MapElementVisual
	{
		#region Constructors
		public MapElementVisual( )
		{
		}
		#endregion // Constructors

		#region Fields

		public HoverStoryboard HoverStoryboard;

		public Shape Shape;

		public Shape ShadowShape;

		public SmartTextBlock[] TextBlocks;

		public MapValueViewer ValueViewer;
		#endregion
	}
}
