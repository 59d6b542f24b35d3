using System;
using System.IO.IsolatedStorage;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Synetors.Shared;

using Synetors.Collections;
using Synetors.Controls.Charts;
using Synetors.Controls.Primitives;



using System.Windows.Automation;
using System.Windows.Automation.Peers;

namespace Synetors.Controls.Maps
{
	/// <summary>Represents a series of geographic scatter plots where each item is displayed as a set location based on two input values. The scatter series is optimized for large sets of data and is normally used for showing a very large amount of points and will aggregate the data by default.
	/// </summary>
	/// <remarks>
	/// <para class="body">
	/// The <b>GeographicHighDensityScatterSeries</b> requires a data source that contains values that can be mapped
	/// to the <b>LongitudeMemberPath</b> and <b>LatitudeMemberPath</b> properties.
	/// </para>
	/// </remarks>
	/// <seealso cref="XamGeographicMap.Series"/>
	/// <seealso cref="GeographicMapSeries"/>
	[WidgetModule("GeographicMap")]
	public class GeographicHighDensityScatterSeries : GeographicMapSeriesHost
	{
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="GeographicHighDensityScatterSeries"/> object. 
		/// </summary>
		public GeographicHighDensityScatterSeries()
		{
			// Setting DefaultStyleKey to this type makes WPF look up the template keyed to this
			// series rather than the one for the base host, so the default style must exist under
			// this exact type.
			this.DefaultStyleKey = typeof(GeographicHighDensityScatterSeries);
		}
		#endregion // Constructor

		#region Methods

		#region Overrides

		#region CreateView

		/// <summary>
		/// Called when the attached series object is to create a view that parallels the series object. 
		/// </summary>
		/// <returns>
		/// A view that parallels the series object. 
		/// </returns>
		protected override SeriesView CreateView()
		{
			// The view type created here must stay in step with the cast in OnViewCreated;
			// returning any other SeriesView makes that cast throw.
			return new GeographicHighDensityScatterSeriesView(this);
		}

		#endregion // CreateView

		#region OnViewCreated

		/// <summary>
		///  Called when a series view for the series is created. 
		/// </summary>
		protected override void OnViewCreated(SeriesView view)
		{
			// The base handler runs first, so whatever it sets up for the view is in place before
			// the typed reference below is stored.
			base.OnViewCreated(view);
			// This typed reference stays null until a view has been created.
			// PropertyUpdatedOverride dereferences it without a check, so property changes
			// forwarded before this point would fail.
			this.HighDensityScatterView = (GeographicHighDensityScatterSeriesView)view;
		}

		internal GeographicHighDensityScatterSeriesView HighDensityScatterView { get; set; }

		#endregion // OnViewCreated

		#region CreateSeries

		/// <summary>
		/// Called when the attached series operator needs series. 
		/// </summary>
		/// <returns>
		/// A series for this series operator. 
		/// </returns>
		protected override Series CreateSeries()
		{
			// The hosted series must be a HighDensityScatterSeries, because OnHostedSeriesUpdated
			// casts HostedSeries to that type to attach the progress handler. Any other type would
			// make that cast throw.
			return new HighDensityScatterSeries();
		}

		private HighDensityScatterSeries HighDensityScatterSeries { get; set; }

		#endregion // CreateSeries	

		#region HostedSeriesUpdated

		/// <summary>
		/// Called after the Host has updated its hosted series
		/// </summary>
		protected override void OnHostedSeriesUpdated()
		{
			// The base update runs before the cast that follows it, so HostedSeries already holds
			// the new instance when its progress event is hooked. The handler re-raises that event
			// from this series.
			base.OnHostedSeriesUpdated();
			((HighDensityScatterSeries)this.HostedSeries).ProgressiveLoadStatusChanged +=OnHostedSeriesProgressiveLoadStatusChanged;
		}

		#endregion // HostedSeriesUpdated

		#region PropertyUpdatedOverride

		/// <summary>
		/// Called when a property is updated outside of the constructor. This should only be the case after the control is bound. 
		/// </summary>
		/// <param name="sender">The object whose property got updated.</param>
		/// <param name="propertyName">The name of the property that was updated.</param>
		/// <param name="oldValue">The old value of the property.</param>
		/// <param name="newValue">The new value of the property.</param>
		protected override void PropertyUpdatedOverride(object sender, string propertyName, object oldValue, object newValue)
		{
			// The base class sees every change first. The switch below only adds forwarding to the
			// view, and names it does not list are left to the base alone.
			base.PropertyUpdatedOverride(sender, propertyName, oldValue, newValue);

			// Each case matches the name passed to RaisePropertyChanged. SeriesViewer, XAxis and
			// YAxis are matched as literal strings, so renaming those members silently stops their
			// forwarding.
			switch (propertyName)
			{
				// A change of viewer is passed on so the view can react to the map it now belongs
				// to.
				case "SeriesViewer":
					this.HighDensityScatterView.OnSeriesViewerUpdated();
					break;
				case LongitudeMemberPathPropertyName:
					this.HighDensityScatterView.OnLongitudeMemberPathUpdated();
					break;
				case LatitudeMemberPathPropertyName:
					this.HighDensityScatterView.OnLatitudeMemberPathUpdated();
					break;
				// UseBruteForce only affects how points in view are found, but the view still
				// needs the change to refresh its state.
				case UseBruteForcePropertyName:
					this.HighDensityScatterView.OnUseBruteForceUpdated();
					break;
				case "XAxis":
					this.HighDensityScatterView.OnXAxisUpdated();
					break;
				case "YAxis":
					this.HighDensityScatterView.OnYAxisUpdated();
					break;
				// Each heat bound and heat color is forwarded on its own. The view is told which
				// value changed, not given a combined range.
				case HeatMinimumPropertyName:
					this.HighDensityScatterView.OnHeatMinimumPropertyUpdated();
					break;
				case HeatMaximumPropertyName:
					this.HighDensityScatterView.OnHeatMaximumPropertyUpdated();
					break;
				case HeatMinimumColorPropertyName:
					this.HighDensityScatterView.OnHeatMinimumColorPropertyUpdated();
					break;
				case HeatMaximumColorPropertyName:
					this.HighDensityScatterView.OnHeatMaximumColorPropertyUpdated();
					break;
				// PointExtent is an int number of pixels, and the change goes to the view's
				// handler under its name as it stands.
				case PointExtentPropertyName:
					this.HighDensityScatterView.OnPointExtentPropertUpdated();
					break;
				// Switching progressive loading on or off after binding is forwarded like any
				// other property, so it can change while data is shown.
				case ProgressiveLoadPropertyName:
					this.HighDensityScatterView.OnProgressiveLoadUpdated();
					break;
				case MouseOverEnabledPropertyName:
					this.HighDensityScatterView.OnMouseOverEnabledUpdated();
					break;
			}
		}

		#endregion // PropertyUpdatedOverride
		#endregion // Overrides
		#endregion // Methods

		#region Properties
		#region Public

		#region LatitudeMemberPath


		/// <summary>
		/// Identifies the <see cref="LatitudeMemberPath"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LatitudeMemberPath"/> dependency property.</value>
		/// <seealso cref="LatitudeMemberPath"/>
		public static readonly DependencyProperty LatitudeMemberPathProperty = DependencyProperty.Register(LatitudeMemberPathPropertyName, typeof(string), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(LatitudeMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// This name is used both when registering the property and as a case label in
				/// PropertyUpdatedOverride. Changing it in one place alone breaks forwarding to the
				/// view.
				/// </summary>
				internal const string LatitudeMemberPathPropertyName = "LatitudeMemberPath";
		/// <summary>Returns or sets the property path to the data source item property that contains latitude values that will be used to determine the vertical placement for each scatter shape.</summary>
		/// <seealso cref="LatitudeMemberPathProperty">LatitudeMemberPath Dependency Property</seealso>
		public string LatitudeMemberPath
		{
			get
			{
				return (string)this.GetValue(GeographicHighDensityScatterSeries.LatitudeMemberPathProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.LatitudeMemberPathProperty, value);
			}
		}
		#endregion //LatitudeMemberPath

		#region LongitudeMemberPath


		/// <summary>
		/// Identifies the <see cref="LongitudeMemberPath"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="LongitudeMemberPath"/> dependency property.</value>
		/// <seealso cref="LongitudeMemberPath"/>
		public static readonly DependencyProperty LongitudeMemberPathProperty = DependencyProperty.Register(LongitudeMemberPathPropertyName, typeof(string), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(null, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(LongitudeMemberPathPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// This name is shared by the registration, the change callback and the switch
				/// case, so the three always agree.
				/// </summary>
				internal const string LongitudeMemberPathPropertyName = "LongitudeMemberPath";
		/// <summary>Returns or sets the property path to the data source item property that contains longitude values that will be used to determine the horizontal placement for each scatter shape.</summary>
		/// <seealso cref="LongitudeMemberPathProperty">LongitudeMemberPath Dependency Property</seealso>
		public string LongitudeMemberPath
		{
			get
			{
				return (string)this.GetValue(GeographicHighDensityScatterSeries.LongitudeMemberPathProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.LongitudeMemberPathProperty, value);
			}
		}
		#endregion //LongitudeMemberPath

		#region UseBruteForce


		/// <summary>
		/// Identifies the <see cref="UseBruteForce"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="UseBruteForce"/> dependency property.</value>
		/// <seealso cref="UseBruteForce"/>
		public static readonly DependencyProperty UseBruteForceProperty = DependencyProperty.Register(UseBruteForcePropertyName, typeof(bool), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(false, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(UseBruteForcePropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// The default of false is the registered value, so GetPointsInView uses the
				/// view-finding path unless this is set.
				/// </summary>
				internal const string UseBruteForcePropertyName = "UseBruteForce";
		/// <summary>
		/// returns or sets Whether the user only wants to get back points in the current view when GetPointsInView is called. If false, the algorithm will try to find the view the user is currently looking at
		/// </summary>
		/// <seealso cref="UseBruteForceProperty">UseBruteForce Dependency Property</seealso>
		public bool UseBruteForce
		{
			get
			{
				return (bool)this.GetValue(GeographicHighDensityScatterSeries.UseBruteForceProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.UseBruteForceProperty, value);
			}
		}
		#endregion //UseBruteForce

		#region ProgressiveLoad


		/// <summary>
		/// Identifies the <see cref="ProgressiveLoad"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="ProgressiveLoad"/> dependency property.</value>
		/// <seealso cref="ProgressiveLoad"/>
		public static readonly DependencyProperty ProgressiveLoadProperty = DependencyProperty.Register(ProgressiveLoadPropertyName, typeof(bool), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(true, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(ProgressiveLoadPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// Progressive loading defaults to true, so large sets load in steps and raise
				/// ProgressiveLoadStatusChanged unless the caller turns it off.
				/// </summary>
				internal const string ProgressiveLoadPropertyName = "ProgressiveLoad";
		/// <summary>
		/// Returns or sets whether the series loads its data progressively.
		/// </summary>
		/// <seealso cref="ProgressiveLoadProperty">ProgressiveLoad Dependency Property</seealso>
		public bool ProgressiveLoad
		{
			get
			{
				return (bool)this.GetValue(GeographicHighDensityScatterSeries.ProgressiveLoadProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.ProgressiveLoadProperty, value);
			}
		}
		#endregion //ProgressiveLoad

		#region MouseOverEnabled


		/// <summary>
		/// Identifies the <see cref="MouseOverEnabled"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="MouseOverEnabled"/> dependency property.</value>
		/// <seealso cref="MouseOverEnabled"/>
		public static readonly DependencyProperty MouseOverEnabledProperty = DependencyProperty.Register(MouseOverEnabledPropertyName, typeof(bool), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(false, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(MouseOverEnabledPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// Mouse-over interaction defaults to false, so the view handles no hover unless
				/// this is enabled.
				/// </summary>
				internal const string MouseOverEnabledPropertyName = "MouseOverEnabled";
		/// <summary>
		/// Gets or sets whether mouse over interactions are enabled for the View
		/// </summary>
		/// <seealso cref="MouseOverEnabledProperty">MouseOverEnabled Dependency Property</seealso>
		public bool MouseOverEnabled
		{
			get
			{
				return (bool)this.GetValue(GeographicHighDensityScatterSeries.MouseOverEnabledProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.MouseOverEnabledProperty, value);
			}
		}
		#endregion //MouseOverEnabled

		#region HeatMinimum


		/// <summary>
		/// Identifies the <see cref="HeatMinimum"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="HeatMinimum"/> dependency property.</value>
		/// <seealso cref="HeatMinimum"/>
		public static readonly DependencyProperty HeatMinimumProperty = DependencyProperty.Register(HeatMinimumPropertyName, typeof(double), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(0d, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(HeatMinimumPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// The heat range defaults to 0 through 50, paired with black through red. Counts
				/// at or beyond these bounds take the end colors of the interpolation.
				/// </summary>
				internal const string HeatMinimumPropertyName = "HeatMinimum";
		/// <summary>Returns or sets the minimum value shown in the heat map.</summary>
		/// <seealso cref="HeatMinimumProperty">HeatMinimum Dependency Property</seealso>
		public double HeatMinimum
		{
			get
			{
				return (double)this.GetValue(GeographicHighDensityScatterSeries.HeatMinimumProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.HeatMinimumProperty, value);
			}
		}
		#endregion //HeatMinimum

		#region HeatMaximum


		/// <summary>
		/// Identifies the <see cref="HeatMaximum"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="HeatMaximum"/> dependency property.</value>
		/// <seealso cref="HeatMaximum"/>
		public static readonly DependencyProperty HeatMaximumProperty = DependencyProperty.Register(HeatMaximumPropertyName, typeof(double), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(50d, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(HeatMaximumPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// HeatMaximum defaults to 50. Nothing here checks that it stays above HeatMinimum,
				/// so an inverted or equal pair reaches the view as given.
				/// </summary>
				internal const string HeatMaximumPropertyName = "HeatMaximum";
		/// <summary>Returns or sets the maximum value shown in the heat map.</summary>
		/// <seealso cref="HeatMaximumProperty">HeatMaximum Dependency Property</seealso>
		public double HeatMaximum
		{
			get
			{
				return (double)this.GetValue(GeographicHighDensityScatterSeries.HeatMaximumProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.HeatMaximumProperty, value);
			}
		}
		#endregion //HeatMaximum

		#region HeatMinimumColor


		/// <summary>
		/// Identifies the <see cref="HeatMinimumColor"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="HeatMinimumColor"/> dependency property.</value>
		/// <seealso cref="HeatMinimumColor"/>
		public static readonly DependencyProperty HeatMinimumColorProperty = DependencyProperty.Register(HeatMinimumColorPropertyName, typeof(System.Windows.Media.Color), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(Colors.Black, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(HeatMinimumColorPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// The default is black, the low end of the interpolation toward HeatMaximumColor.
				/// </summary>
				internal const string HeatMinimumColorPropertyName = "HeatMinimumColor";
		/// <summary>Returns or sets the lowest color in the heat colors interpolation.</summary>
		/// <seealso cref="HeatMinimumColorProperty">HeatMinimumColor Dependency Property</seealso>
		public System.Windows.Media.Color HeatMinimumColor
		{
			get
			{
				return (System.Windows.Media.Color)this.GetValue(GeographicHighDensityScatterSeries.HeatMinimumColorProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.HeatMinimumColorProperty, value);
			}
		}
		#endregion //HeatMinimumColor

		#region HeatMaximumColor


		/// <summary>
		/// Identifies the <see cref="HeatMaximumColor"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="HeatMaximumColor"/> dependency property.</value>
		/// <seealso cref="HeatMaximumColor"/>
		public static readonly DependencyProperty HeatMaximumColorProperty = DependencyProperty.Register(HeatMaximumColorPropertyName, typeof(System.Windows.Media.Color), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(Colors.Red, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(HeatMaximumColorPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// The default is red, the high end of the interpolation that starts at
				/// HeatMinimumColor.
				/// </summary>
				internal const string HeatMaximumColorPropertyName = "HeatMaximumColor";
		/// <summary>Returns or sets the highest color in the heat colors interpolation.</summary>
		/// <seealso cref="HeatMaximumColorProperty">HeatMaximumColor Dependency Property</seealso>
		public System.Windows.Media.Color HeatMaximumColor
		{
			get
			{
				return (System.Windows.Media.Color)this.GetValue(GeographicHighDensityScatterSeries.HeatMaximumColorProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.HeatMaximumColorProperty, value);
			}
		}
		#endregion //HeatMaximumColor

		#region PointExtent


		/// <summary>
		/// Identifies the <see cref="PointExtent"/> dependency property.
		/// </summary>
		/// <value>The identifier for the <see cref="PointExtent"/> dependency property.</value>
		/// <seealso cref="PointExtent"/>
		public static readonly DependencyProperty PointExtentProperty = DependencyProperty.Register(PointExtentPropertyName, typeof(int), typeof(GeographicHighDensityScatterSeries),
			new PropertyMetadata(1, (sender, e) =>
			{
                ((GeographicHighDensityScatterSeries)sender).RaisePropertyChanged(PointExtentPropertyName, e.OldValue, e.NewValue);
            }));

				/// <summary>
				/// The default extent of 1 pixel means points within one pixel of each other
				/// aggregate together. Negative or zero values are not rejected here.
				/// </summary>
				internal const string PointExtentPropertyName = "PointExtent";
		/// <summary>
		/// returns or sets the numnber of pixel away from a point a point can be to be considered part of tha aggregation on that point
		/// </summary>
		/// <seealso cref="PointExtentProperty">PointExtent Dependency Property</seealso>
		public int PointExtent
		{
			get
			{
				return (int)this.GetValue(GeographicHighDensityScatterSeries.PointExtentProperty);
			}
			set
			{
				this.SetValue(GeographicHighDensityScatterSeries.PointExtentProperty, value);
			}
		}
		#endregion //PointExtent

		#region ProgressiveLoadStatusChanged

		/// <summary>
		/// Occurs when the progressive load status of the series changes.
		/// </summary>
		public event EventHandler<ProgressiveLoadStatusEventArgs> ProgressiveLoadStatusChanged;

		#region CurrentStatus

		/// <summary>Returns the current progressive load status reported by the <see cref="ProgressiveLoadStatusChanged"/> event.</summary>
		/// <seealso cref="ProgressiveLoadStatusChanged"/>
		public int ProgressiveStatus
		{
			get
			{
				return _progressiveStatus;
			}
			internal set
			{
				// The old value is captured before the field is overwritten so the change
				// notification carries both values. The notification is raised even when the
				// status is unchanged.
				int oldValue = _progressiveStatus;
				_progressiveStatus = value;
				this.RaisePropertyChanged("ProgressiveStatus", oldValue, _progressiveStatus);
			}
		}
		/// <summary>
		/// This is only written through the internal setter, which the hosted series' progress
		/// handler calls.
		/// </summary>
		private int _progressiveStatus;
		#endregion CurrentStatus

		/// <summary>Stores the status reported by the hosted series and raises the <see cref="ProgressiveLoadStatusChanged"/> event.</summary>
		private void OnHostedSeriesProgressiveLoadStatusChanged(object sender, ProgressiveLoadStatusEventArgs e)
		{
			// The status is stored before the event is raised, so handlers that read
			// ProgressiveStatus see the value carried in e.
			this.ProgressiveStatus = e.CurrentStatus;
			// Subscribers are optional, and with none attached only the stored status and its
			// property change take effect.
			if(this.ProgressiveLoadStatusChanged != null)
			{
				// The same event args from the hosted series are passed on, but the sender is this
				// map series rather than the hosted one.
				this.ProgressiveLoadStatusChanged(this, e);
			}
		}

		#endregion // ProgressiveLoadStatusChanged	

		#endregion // Public
		#endregion // Properties
		#region Infrastructure
		#region Properties

		#region Internal

		#region UseDeferredMouseEnterAndLeave
		/// <summary>
		/// returns If mouse move events need not be transmitted immediately and a short delay is okay
		/// </summary>
		protected override bool UseDeferredMouseEnterAndLeave
		{
			get
			{
				// This is always true, so mouse enter and leave for this series may be delivered
				// after a short delay instead of immediately.
				return true;
			}
		}

		#endregion // UseDeferredMouseEnterAndLeave
		#endregion // Internal
		#endregion // Properties
		#endregion // Infrastructure
	}
}
