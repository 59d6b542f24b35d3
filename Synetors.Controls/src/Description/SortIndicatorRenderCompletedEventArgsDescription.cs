using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.ComponentModel.Design;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Windows.Markup;
using Synetors.Windows.Chart;
using Synetors.Controls.Charts;
using Synetors.AutomationPeers;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Shapes;
using Synetors.Controls.Primitives;
using Synetors.Controls.Charts.Util;
using Synetors.Controls.Drawing;
using Synetors.Controls.Maps;
using System.Windows.Controls.DataVisualization;
using Synetors.Windows.DataVisualization;
using Synetors.Windows.DataVisualization.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Describes state of a SortIndicatorRenderCompletedEventArgs type.
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class SortIndicatorRenderCompletedEventArgsDescription : Description
	{

		/// <summary>
		/// Returns the type of the modeled object.
		/// </summary>
		public virtual string Type
		{
			get
			{
				// The args carry no state; only this type name is exchanged.
				return "SortIndicatorRenderCompletedEventArgs";
			}
		}

		/// <summary>
		/// Instantiates a new instance of the <see cref="SortIndicatorRenderCompletedEventArgsDescription"/>
		/// </summary>
        public SortIndicatorRenderCompletedEventArgsDescription() : base()
		{
		}
	}
}
