/*
 * Base for tooltip entries: each subclass gives a fixed Type tag and serializes itself to an
 * object-literal string.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Runtime.CompilerServices;

namespace Synetors.Controls.Gauges.VisualData
{	[DontObfuscate]
	public abstract class ToolTipItemVisualData
	{
		public abstract string Type
        {
            get;
        }

		public abstract string Serialize();
	}
}
