using Synetors.Controls.Charts;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System;

namespace Synetors.Controls.Maps
{
	/// <summary>
	/// A Geographic series that represents triangulated segments in Cartesian coordinates. 
	/// </summary>
	[WidgetModule("GeographicMap")]
	[TemplatePart(Name = RootImageElementName, Type = typeof(Image))]
	public class GeographicScatterAreaSeries : GeographicXYTriangulatingSeries
	{
		/// <summary>
		/// Must match the name of the Image part in the control template; OnApplyTemplate looks it
		/// up by this string and gets null if the names differ.
		/// </summary>
		private const string RootImageElementName = "RootImage";

		/// <summary>
		/// Gets the root image.
		/// </summary>
		/// <value>The root image.</value>
		internal Image RootImage
		{
			// Set on each template application, so it is null until the template has been applied.
			get;
			private set;
		}

		#region ColorMemberPath

		/// <summary>
		/// Identifies the ColorMemberPath dependency property.
		/// </summary>
		public static readonly DependencyProperty ColorMemberPathProperty =
			DependencyProperty.Register("ColorMemberPath", typeof(string), typeof(GeographicScatterAreaSeries), new PropertyMetadata("Value", (sender, e) =>
			{
				((GeographicScatterAreaSeries)sender).RaisePropertyChanged("ColorMemberPath", e.OldValue, e.NewValue);
			}));

		/// <summary>
		/// The switch in PropertyUpdatedOverride matches on this name, so it has to stay equal to
		/// the name registered for the dependency property.
		/// </summary>
		internal const string ColorMemberPathPropertyName = "ColorMemberPath";

		/// <summary>
		/// Gets or sets the column name that contains the values to color the chart with.
		/// </summary>
		public string ColorMemberPath
		{
			get
			{
				return (string)this.GetValue(ColorMemberPathProperty);
			}

			set
			{
				this.SetValue(ColorMemberPathProperty, value);
			}
		}
		#endregion

		#region ColorScale

		/// <summary>
		/// Kept as a plain field rather than a dependency property, so it cannot be the target of a
		/// binding and is pushed to the hosted series by hand.
		/// </summary>
		private ColorScale _ColorScale;
		private const string ColorScalePropertyName = "ColorScale";

		/// <summary>
		/// Gets or sets the color scale.
		/// </summary>
		/// <value>The color scale.</value>
		public ColorScale ColorScale
		{
			get
			{
				return this._ColorScale;
			}
			set
			{
				// A change notice is raised only when the reference differs; setting the same
				// scale again does nothing.
				if (this._ColorScale != value)
				{
					object oldValue = this._ColorScale;
					this._ColorScale = value;
					this.RaisePropertyChanged(ColorScalePropertyName, oldValue, this._ColorScale);
					// The hosted series may not exist yet; in that case the view copies the scale
					// across when the hosted series is updated.
					if (this.HostedScatterAreaSeries != null)
					{
						this.HostedScatterAreaSeries.ColorScale = value;
					}
				}
			}
		}
		#endregion // ColorScale

		#region model

		/// <summary>
		/// Initializes a new instance of the <see cref="GeographicScatterAreaSeries"/> class.
		/// </summary>
		public GeographicScatterAreaSeries()
		{
			this.DefaultStyleKey = typeof(GeographicScatterAreaSeries);
		}
		#endregion model

		#region hosted series

		/// <summary>
		/// Set by CreateSeries and stays null until the base class asks for the series.
		/// </summary>
		internal ScatterAreaSeries HostedScatterAreaSeries
		{
			get;
			set;
		}

		/// <summary>
		/// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// The image has to be looked up before the base call, because the view's template
			// handling reads RootImage during that call.
			this.RootImage = this.GetTemplateChild(RootImageElementName) as Image;

			base.OnApplyTemplate();
		}

		/// <summary>
		/// Create the appropriate triangulating series.
		/// </summary>
		/// <returns>The triangulating series to use in the map.</returns>
		protected override XYTriangulatingSeries CreateSeries()
		{
			this.HostedScatterAreaSeries = new ScatterAreaSeries();

			// The event is re-raised with this layer as sender, so handlers see the map layer and
			// not the hidden series.
			this.HostedScatterAreaSeries.TriangulationStatusChanged += this.HostedScatterAreaSeries_TriangulationStatusChanged;

			return this.HostedScatterAreaSeries;
		}

		private void HostedScatterAreaSeries_TriangulationStatusChanged(object sender, TriangulationStatusEventArgs args)
		{
			if (this.TriangulationStatusChanged != null)
			{
				this.TriangulationStatusChanged(this, args);
			}
		}
		#endregion

		#region view

		/// <summary>
		/// Create the view-model for the series.
		/// </summary>
		/// <returns>A view-model for the series.</returns>
		protected override SeriesView CreateView()
		{
			return new GeographicScatterAreaSeriesView(this);
		}

		/// <summary>
		/// Called when <see cref="P:GeographicScatterAreaSeries.View"/> is set.
		/// </summary>
		/// <param name="view">An object that provides platform-specific features for the <see cref="T:GeographicScatterAreaSeries"/>.</param>
		protected override void OnViewCreated(SeriesView view)
		{
			base.OnViewCreated(view);

			// The cast holds because CreateView always returns a GeographicScatterAreaSeriesView.
			this.GeographicScatterAreaView = (GeographicScatterAreaSeriesView)view;
		}

		internal GeographicScatterAreaSeriesView GeographicScatterAreaView
		{
			get;
			set;
		}

		/// <summary>
		/// Performs custom handling of changed properties.
		/// </summary>
		/// <param name="sender">The object passing the event.</param>
		/// <param name="propertyName">The name of the property.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value for the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			switch (propertyName)
			{
				case ColorMemberPathPropertyName:
					// Each case uses the view, so the view has to exist before any property change
					// arrives here.
					this.GeographicScatterAreaView.ColorMemberPathUpdated();
					break;
				case ColorScalePropertyName:
					this.GeographicScatterAreaView.ColorScaleUpdated();
					break;
				default:
					break;
			}
		}
		#endregion

		#region events
		/// <summary>
		/// Occurs when the triangulation status has changed.
		/// </summary>
		public event TriangulationStatusEventHandler TriangulationStatusChanged;

		/// <summary>
		/// Gets a value indicating whether the value should be used for deferring the mouse enter and leave.
		/// </summary>
		protected override bool UseDeferredMouseEnterAndLeave
		{
			get
			{
				// Returning true makes mouse enter and leave handling deferred for this layer.
				return true;
			}
		}
		#endregion
	}
}
