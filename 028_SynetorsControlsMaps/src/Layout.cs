/*
 * Abstract base for org chart layouts: it keeps the chart being arranged, reaches that chart's
 * nodes panel through it, and leaves measuring nodes and placing them in the visible window to
 * subclasses.
 */
using Synetors.Controls.Charts;
using Synetors.Utilities;
using System.Windows;

namespace Synetors.Controls.Maps
{
	internal abstract class Layout
	{
		XamOrgChart _orgChart;

		/// <summary>
		/// A pending work item: a node plus the scaled screen corner where its subtree's
		/// accumulated box begins.
		/// </summary>
		internal struct Todo
		{
			public OrgChartNode Node;
			public double X;
			public double Y;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Layout"/> class.
		/// </summary>
		/// <param name="orgChart">The org chart</param>
		protected Layout( XamOrgChart orgChart )
		{
			this.OrgChart = orgChart;
		}

		internal XamOrgChart OrgChart
		{
			get { return this._orgChart; }
			private set { this._orgChart = value; }
		}

		internal OrgChartNodesPanel NodesPanel
		{
			get { return this.OrgChart.NodesPanel; }
		}

		#region MeasureItem
		public abstract bool MeasureItem( OrgChartNode item );
		#endregion // MeasureItem

		#region RenderWindowContent
		public abstract bool RenderWindowContent( OrgChartNode root, RenderContext context );
		#endregion // RenderWindowContent
	}
}
