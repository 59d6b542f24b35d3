using System.ComponentModel;

namespace Synetors.Controls.Charts
{

	/// <summary>
	/// Provides logic to allow for the setting to the View level from the model.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PointerTooltipView
	{
		/// <summary>
		/// Instantiate with the data of the model, and the viewModel to set this value in.
		/// </summary>
		public PointerTooltipView(PointerTooltip model)
		{
			this.Model = model;
		}

		/// <summary>
		/// The data to apply.
		/// </summary>
		PointerTooltip Model { get; set; }
		internal void DismissContainer()
		{
		}

		/// <summary>
		/// Provides the logic for when the Content is changed
		/// </summary>
		/// <returns>Returns true if the place location changed will return true. Returns false otherwise.</returns>
		public bool ContentSizeChanged(object Content)
		{
			return false;
		}

		/// <summary>
		/// Measures the Content inside the Pointer Tooltip's ContentControl
		/// </summary>
		/// <param name="availableSize">The available size that the Tooltip can take (infinity can be passed as a value)</param>
		/// <returns>Returns the desired size of the Content inside the Tooltip's ContentControl</returns>
		public System.Windows.Size GetDesiredContentSize(System.Windows.Size availableSize)
		{
			System.Windows.Controls.ContentControl cc = this.Model.ContentControl;

			double desiredWidth = 0;
			double desiredHeight = 0;
			if (cc != null)
			{
				cc.Measure(availableSize);
				// A NaN or infinite desired dimension is reported as zero, so the returned size is
				// always finite, even when measuring against an infinite available size.
				if (!double.IsNaN(cc.DesiredSize.Width))
					if (!double.IsInfinity(cc.DesiredSize.Width))
						desiredWidth = cc.DesiredSize.Width;
				if (!double.IsNaN(cc.DesiredSize.Height))
					if (!double.IsInfinity(cc.DesiredSize.Height))
						desiredHeight = cc.DesiredSize.Height;
			}

			return new System.Windows.Size(desiredWidth, desiredHeight);
		}

		/// <summary>
		/// Requires the model's ContentControl to be set. Unlike GetDesiredContentSize, there is no
		/// null check here.
		/// </summary>
		internal System.Windows.Thickness GetContentPadding()
		{
			return this.Model.ContentControl.Padding;
		}

		/// <summary>
		/// Returns export visual data to be passed to visual exporters per the Pointer Tooltip.
		/// </summary>
		/// <returns>The visual data structure</returns>
		public object ExportVisualData()
		{
			// Both pointer shapes are needed for export; if either is missing the result is null.
			// The bounds start at the origin and span the full box, so a 120 by 40 box gives
			// Rect(0, 0, 120, 40).
			if (this.Model.PointerShape != null && this.Model.PointerOutlineShape != null)
			{
				return this.Model.SeriesVisualDataManager.ExportPointerTooltipData(
					this.Model.PointerShape,
					this.Model.PointerOutlineShape,
					new System.Windows.Shapes.Rectangle(),
					new System.Windows.Rect(0, 0, this.Model.ActualBoxFullWidth, this.Model.ActualBoxFullHeight)
					);
			}
			else
			{
				return null;
			}
		}
	}

	internal static class PointerTooltipUtils
	{
		/// <summary>
		/// Copies each setter of the old style into the new one, in order. A setter for Background,
		/// BorderBrush or BorderThickness is swapped for the given value, matched by property name
		/// only. A null brush or a negative thickness keeps the old setter. A property the old
		/// style does not set is never added, and a thickness of 2 becomes Thickness(2, 2, 2, 2).
		/// </summary>
		internal static void CopyAndApply(System.Windows.Style oldStyle, System.Windows.Style newStyle, System.Windows.Media.Brush background,
			System.Windows.Media.Brush borderBrush, double borderThickness)
		{
			foreach (System.Windows.Setter setter in oldStyle.Setters)
			{
				if (setter.Property.Name == "Background" && background != null)
				{
					System.Windows.Setter set = new System.Windows.Setter(
						System.Windows.Controls.Control.BackgroundProperty,
						background
					);
					newStyle.Setters.Add(set);
				}
				else if (setter.Property.Name == "BorderBrush" && borderBrush != null)
				{
					System.Windows.Setter set = new System.Windows.Setter(
						System.Windows.Controls.Control.BorderBrushProperty,
						borderBrush
					);
					newStyle.Setters.Add(set);
				}
				else if (setter.Property.Name == "BorderThickness" && borderThickness >= 0)
				{
					System.Windows.Setter set = new System.Windows.Setter(System.Windows.Controls.ContentControl.BorderThicknessProperty, new System.Windows.Thickness(borderThickness));
					newStyle.Setters.Add(set);
				}
				else
				{
					newStyle.Setters.Add(setter);
				}
			}
		}
	}
}
