/*
 * Abstract series that wraps an inner series of type T and forwards its viewer, sync link, index,
 * rendering, hit lookup and visual export to it. A derived class supplies the inner series through
 * CreateSeries, which the constructor calls, and the host view is told whenever that series is
 * replaced. It also shows or hides the inner series by the viewer's window width: it listens to
 * the current viewer's ActualWindowRectChanged and compares that width with VisibleFromScale.
 */
using System;
using System.Windows;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.VisualData;

namespace Synetors.Controls.Maps
{
	public abstract class GeographicMapSeriesHost<T> : Series
		where T : Series
	{
		private T _hostedSeries;
		protected internal T HostedSeries
		{
			get
			{
				return this._hostedSeries;
			}
			// Private setter, so only the constructor assigns it. Setting the same reference again
			// skips OnHostedSeriesUpdated.
			private set
			{
				var changed = this.HostedSeries != value;
				if (changed)
				{
					this._hostedSeries = value;
					this.OnHostedSeriesUpdated();
				}
			}
		}

		public GeographicMapSeriesHost()
		{
			// CreateSeries is virtual, so a derived override runs before the derived constructor
			// body. The setter then uses HostView, which must already be set by this point.
			this.HostedSeries = this.CreateSeries();
		}

		protected abstract T CreateSeries();

		protected virtual void OnHostedSeriesUpdated()
		{
			// Stops cursor events on the inner series.
			this.DisableCursorEventsForSeries(this.HostedSeries);
			this.HostView.OnHostedSeriesUpdated();
		}

		protected override object GetItem(Point world)
		{
			// Hit lookups check the inner series, because that is where the drawing happens.
			return base.GetSeriesItem(this.HostedSeries, world);
		}

		internal HostSeriesView<T> HostView { get; set; }

		protected override SeriesView CreateView()
		{
			return new HostSeriesView<T>(this);
		}

		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);
			this.HostView = (HostSeriesView<T>)view;
		}

		#region VisibleFromScale
		private const string VisibleFromScalePropertyName = "VisibleFromScale";
		/// <summary>
		/// Identifies the <see cref="System.Windows.DependencyProperty"/> for <see cref="VisibleFromScale"/>.
		/// </summary>
		public static readonly DependencyProperty VisibleFromScaleProperty =
			DependencyProperty.Register("VisibleFromScale", typeof(double), typeof(GeographicMapSeriesHost<T>), new PropertyMetadata(1.0,
				(sender, e) =>
				{
					(sender as GeographicMapSeriesHost<T>).RaisePropertyChanged("VisibleFromScale",
						e.OldValue,
						e.NewValue);
				})); 

		public double VisibleFromScale
		{
			get
			{
				return (double)this.GetValue(GeographicMapSeriesHost<T>.VisibleFromScaleProperty);
			}
			set
			{
				this.SetValue(GeographicMapSeriesHost<T>.VisibleFromScaleProperty, value);
			}
		}

		#endregion

		#region Property_Updated

		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);
			switch (propertyName)
			{
				case "SeriesViewer":
					// The inner series gets the same viewer. The window-rect handler moves from
					// the old viewer to the new one, so only the current viewer drives visibility,
					// and it is applied at once for the new viewer.
					this.HostedSeries.SeriesViewer = this.SeriesViewer;
					var oldViewer = oldValue as SeriesViewer;
					if (oldViewer != null)
					{
						oldViewer.ActualWindowRectChanged -= this.SeriesViewer_ActualWindowRectChanged;
					}
					if (this.SeriesViewer != null)
					{
						this.SeriesViewer.ActualWindowRectChanged += this.SeriesViewer_ActualWindowRectChanged;
					}
					
					this.ApplyVisibleFromScale();
					break;
				case "SyncLink":
					this.HostedSeries.SyncLink = this.SyncLink;
					break;
				case VisibleFromScalePropertyName:
					this.ApplyVisibleFromScale();
					break;
				case "Index":
					this.HostedSeries.Index = this.Index;
					break;
				case "ItemsSource":
					this.HostView.OnItemsSourceUpdated();
					break;
				case "Resolution":
					this.HostView.OnResolutionUpdated();
					break;
				case "TransitionDuration":
					this.HostView.OnTransitionDurationUpdated();
					break;
			}
		}

		/// <summary>
		/// Does nothing until both a viewer and an inner series exist. With the default
		/// VisibleFromScale of 1.0, a window width of 1.0 keeps the series visible, because the
		/// test is a strict greater-than, while a width of 1.2 collapses it.
		/// </summary>
		private void ApplyVisibleFromScale()
		{
			if (this.SeriesViewer == null || this.HostedSeries == null)
			{
				return;
			}

			var seriesViewerRect = this.SeriesViewer.ActualWindowRect;

			if (seriesViewerRect.Width > this.VisibleFromScale)
			{
				this.HostedSeries.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.HostedSeries.Visibility = Visibility.Visible;
			}
		}

		void SeriesViewer_ActualWindowRectChanged(object sender, RectChangedEventArgs e)
		{
			this.ApplyVisibleFromScale();	
		}

		#endregion

		#region RenderSeries

		public override void RenderSeries(bool animate)
		{
			// The host renders first, then the inner series.
			base.RenderSeries(animate);

			if (this.HostedSeries != null)
			{
				this.HostedSeries.RenderSeries(animate);
			}
		}

		#endregion

		#region ExportVisualData

		protected override void ExportVisualDataOverride(SeriesVisualData svd)
		{
			// Copies the inner series' shapes and marker shapes into this series' export, so the
			// host's visual data includes what the inner series drew.
			base.ExportVisualDataOverride(svd);

			if (this.HostedSeries != null)
			{
				var seriesVisualData = this.HostedSeries.ExportVisualData();
				foreach (PrimitiveVisualData shape in seriesVisualData.Shapes)
				{
					svd.Shapes.Add(shape);
				}

				foreach (var shape in seriesVisualData.MarkerShapes)
				{
					svd.MarkerShapes.Add(shape);
				}
			}
		}

		#endregion
	}
}
