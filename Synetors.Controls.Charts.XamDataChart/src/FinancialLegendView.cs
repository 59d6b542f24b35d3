/*
 * Shows financial legend items in a WrapPanel. Adding or removing an item runs the base handling
 * first; then, only once Panel is set, it wires or unwires the element's events and updates the
 * panel's children.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Synetors.Controls.Charts
{
	internal class FinancialLegendView : LegendBaseView
	{
		internal const string PanelElementName = "panel";
		public FinancialLegendView(FinancialLegend model) : base(model)
		{
		}

		
		internal WrapPanel Panel
		{
			get;
			set;
		}

		internal override void RemoveItemVisual(object item)
		{
			base.RemoveItemVisual(item);
			if (null == Panel)
				return;
			// The cast throws if the item is not a UIElement.
			UIElement element = (UIElement)item;
			this.RemoveItemEvents(element);
			Panel.Children.Remove(element);
		}

		internal override void AddItemVisual(object item)
		{
			base.AddItemVisual(item);
			if (null == Panel)
				return;
			UIElement element = (UIElement)item;
			this.AttachItemEvents(element);
			Panel.Children.Add(element);
		}
	}
}
