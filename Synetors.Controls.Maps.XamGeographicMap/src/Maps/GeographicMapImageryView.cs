/*
 * Base imagery view that keeps its model and refreshes it at its current rendered size.
 */
using System.Windows;

namespace Synetors.Controls.Maps
{
	public class GeographicMapImageryView
	{
		public GeographicMapImageryView(GeographicMapImagery model)
		{
			this.Model = model;
		}

		protected GeographicMapImagery Model { get; set; }

		/// <summary>
		/// Skips the refresh while either dimension is zero, for example before first layout.
		/// </summary>
		internal void NeedsRefresh()
		{
			if (this.Model.ActualWidth > 0 && this.Model.ActualHeight > 0)
			{
				this.Model.Refresh(new Size(this.Model.ActualWidth, this.Model.ActualHeight));
			}
		}
	}
}
