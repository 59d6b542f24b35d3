using System.Windows.Automation.Peers;

namespace Synetors.Controls.Charts.AutomationPeers
{
	/// <summary>
	/// Exposes the chart to UI Automation as a Custom control. Its name falls back to the type
	/// name.
	/// </summary>
	public class XamDataChartAutomationPeer : FrameworkElementAutomationPeer
	{
		public XamDataChartAutomationPeer(XamDataChart chart)
			: base(chart)
		{
			this.Chart = chart;
		}

		private XamDataChart Chart
		{ get; set; }

		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Custom;
		}

		protected override string GetClassNameCore()
		{
			return this.Chart.GetType().Name;
		}

		protected override string GetNameCore()
		{
			// An empty or null Name would give screen readers nothing to announce, so the type
			// name is used in its place.
			if (string.IsNullOrEmpty(this.Chart.Name))
			{
				return this.Chart.GetType().Name;
			}
			else
			{
				return this.Chart.Name;
			}
		}

		/// <summary>
		/// This adds no patterns beyond what the base peer supports.
		/// </summary>
		public override object GetPattern(PatternInterface patternInterface)
		{
			return base.GetPattern(patternInterface);
		}
	}
}
