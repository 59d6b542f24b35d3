/*
 * Exposes a pie chart control whose four settings (chart type and three transition-in options) are
 * dependency properties mirrored onto a DataPieChart held by the base class. When one of these
 * properties changes on the control, its callback sends the new value to the DataPieChart through
 * XamDomainChart.SetInnerProperty. When the DataPieChart reports a change,
 * OnImplementation_PropertyChanged copies its values back with SetCurrentValue and then raises
 * OnPropertyChanged for those four names. Both constructors hand a DataPieChart to the base, which
 * the Implementation property depends on when it casts.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Synetors.Controls.Charts.Util;
using System.Windows.Media.Animation;
using Synetors.Shared.Serialization;
using System.ComponentModel.Design.Serialization;
using Synetors.Controls.Charts;
using Synetors.Framework;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Represents a pie chart with a specific domain.
	/// </summary>
	public class XamDataPieChart : XamDataPieBaseChart
	{
		#region ChartType
		/// <summary>
		/// Identifies the <see cref="ChartType"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ChartTypeProperty = DependencyPropertyUtilities.Register("ChartType",
			typeof(DataPieChartType),
			typeof(XamDataPieChart),
			DataPieChartType.Auto,
			delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// Casts the changed object to this control and passes the new value, a setter that
				// writes it to Implementation.ChartType, and the property name to
				// SetInnerProperty; the other three properties follow the same pattern.
				XamDomainChart.SetInnerProperty<XamDataPieChart>((XamDataPieChart)d, e.NewValue,
					delegate(XamDataPieChart c, object v) { c.Implementation.ChartType = (DataPieChartType)v; },
					"ChartType");
			});

		/// <summary>
		/// Gets or sets the way to draw the pie chart.
		/// </summary>
		public DataPieChartType ChartType
		{
			get
			{
				return (DataPieChartType)this.GetValue(XamDataPieChart.ChartTypeProperty);
			}
			set
			{
				this.SetValue(XamDataPieChart.ChartTypeProperty, value);
			}
		}
		#endregion
		#region IsTransitionInEnabled
		/// <summary>
		/// Identifies the IsTransitionInEnabled dependency property.
		/// </summary>
		public static readonly DependencyProperty IsTransitionInEnabledProperty = DependencyPropertyUtilities.Register("IsTransitionInEnabled",
			typeof(bool),
			typeof(XamDataPieChart),
			true,
			delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// Defaults to true, so the transition-in effect is enabled unless it is turned
				// off.
				XamDomainChart.SetInnerProperty<XamDataPieChart>((XamDataPieChart)d, e.NewValue,
					delegate(XamDataPieChart c, object v) { c.Implementation.IsTransitionInEnabled = (bool)v; },
					"IsTransitionInEnabled");
			});

		/// <summary>
		/// Gets or sets whether or not the chart will play a transition in effect.
		/// </summary>
		public bool IsTransitionInEnabled
		{
			get
			{
				return (bool)this.GetValue(XamDataPieChart.IsTransitionInEnabledProperty);
			}
			set
			{
				this.SetValue(XamDataPieChart.IsTransitionInEnabledProperty, value);
			}
		}
		#endregion
		#region TransitionInMode
		/// <summary>
		/// Identifies the <see cref="TransitionInModeProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TransitionInModeProperty = DependencyPropertyUtilities.Register("TransitionInMode",
			typeof(CategoryTransitionInMode),
			typeof(XamDataPieChart),
			CategoryTransitionInMode.Auto,
			delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// Defaults to CategoryTransitionInMode.Auto; the value is unboxed to that enum
				// before it reaches the implementation.
				XamDomainChart.SetInnerProperty<XamDataPieChart>((XamDataPieChart)d, e.NewValue,
					delegate(XamDataPieChart c, object v) { c.Implementation.TransitionInMode = (CategoryTransitionInMode)v; },
					"TransitionInMode");
			});

		/// <summary>
		/// Gets or sets the transition-in mode (the way it expands) of the chart.
		/// </summary>
		public CategoryTransitionInMode TransitionInMode
		{
			get
			{
				return (CategoryTransitionInMode)this.GetValue(XamDataPieChart.TransitionInModeProperty);
			}
			set
			{
				this.SetValue(XamDataPieChart.TransitionInModeProperty, value);
			}
		}
		#endregion
		#region TransitionInSpeedType
		/// <summary>
		/// Identifies the <see cref="TransitionInSpeedTypeProperty"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty TransitionInSpeedTypeProperty = DependencyPropertyUtilities.Register("TransitionInSpeedType",
			typeof(TransitionInSpeedType),
			typeof(XamDataPieChart),
			TransitionInSpeedType.IndexScaled,
			delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
			{
				// Defaults to TransitionInSpeedType.IndexScaled and is forwarded the same way as
				// the other properties.
				XamDomainChart.SetInnerProperty<XamDataPieChart>((XamDataPieChart)d, e.NewValue,
					delegate(XamDataPieChart c, object v) { c.Implementation.TransitionInSpeedType = (TransitionInSpeedType)v; },
					"TransitionInSpeedType");
			});

		/// <summary>
		/// Gets or sets the way the transition-in speed for the chart is determined.
		/// </summary>
		public TransitionInSpeedType TransitionInSpeedType
		{
			get
			{
				return (TransitionInSpeedType)this.GetValue(XamDataPieChart.TransitionInSpeedTypeProperty);
			}
			set
			{
				this.SetValue(XamDataPieChart.TransitionInSpeedTypeProperty, value);
			}
		}
		#endregion


		#region Constructor
		static XamDataPieChart()
		{
			// Points the default style key at this type, so WPF looks up this control's own
			// default style rather than the base chart's.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XamDataPieChart), new FrameworkPropertyMetadata(typeof(XamDataPieChart)));
			// Registers the type with the theme manager once, when the type is first used.
			Synetors.Themes.ThemeManager.RegisterControl(typeof(XamDataPieChart));
		}

		/// <summary>
		/// Creates a new <see cref="XamDataPieChart"/> using a default <see cref="DataPieChart"/>.
		/// </summary>
		public XamDataPieChart() : this(new DataPieChart())
		{
		}

		/// <summary>
		/// Takes the implementation that the base stores, which lets callers inside the assembly
		/// supply their own DataPieChart instance.
		/// </summary>
		internal XamDataPieChart(DataPieChart impl)
			: base(impl)
		{
		}
		#endregion

		#region Implementation
		internal new DataPieChart Implementation
		{
			get
			{
				// The cast holds because both constructors pass a DataPieChart to the base.
				return (DataPieChart)this._implementation;
			}
		}
		#endregion

        #region Overrides

		#region OnPropertyChangedOverride

		internal override void OnImplementation_PropertyChanged(string propertyName)
		{
			// A null or empty name refreshes all four properties from the implementation.
			if (string.IsNullOrEmpty(propertyName))
			{
				// SetCurrentValue changes the effective value without replacing a local value or
				// binding source, so bindings on these properties stay in place.
				this.SetCurrentValue(ChartTypeProperty, this.Implementation.ChartType);
				this.SetCurrentValue(IsTransitionInEnabledProperty, this.Implementation.IsTransitionInEnabled);
				this.SetCurrentValue(TransitionInModeProperty, this.Implementation.TransitionInMode);
				this.SetCurrentValue(TransitionInSpeedTypeProperty, this.Implementation.TransitionInSpeedType);

			}
			else
			{
				// Any name other than these four falls through without a change here and is left
				// to the base handler.
				switch (propertyName)
				{
					case "ChartType": this.SetCurrentValue(ChartTypeProperty, this.Implementation.ChartType); break;
					case "IsTransitionInEnabled": this.SetCurrentValue(IsTransitionInEnabledProperty, this.Implementation.IsTransitionInEnabled); break;
					case "TransitionInMode": this.SetCurrentValue(TransitionInModeProperty, this.Implementation.TransitionInMode); break;
					case "TransitionInSpeedType": this.SetCurrentValue(TransitionInSpeedTypeProperty, this.Implementation.TransitionInSpeedType); break;

				}

			}



			// Runs after the values are copied, so the base handler already sees this control in
			// sync with the implementation.
			base.OnImplementation_PropertyChanged(propertyName);
			// Raises the notification only for an exact match on one of the four names; a null or
			// empty name matches none of them, so no notification is raised here for a full
			// refresh.
			if (propertyName == "ChartType"
				|| propertyName == "IsTransitionInEnabled"
				|| propertyName == "TransitionInMode"
				|| propertyName == "TransitionInSpeedType"
				)
			{
				OnPropertyChanged(propertyName);
			}
		}
		#endregion OnPropertyChangedOverride

        #endregion
	}
}
