/*
 * Exposes the settings of a pie-style chart as WPF dependency properties and keeps them in step,
 * in both directions, with an inner Synetors.DataPieBaseChart reached through Implementation.
 * Outward, each writable property's change callback calls XamDomainChart.SetInnerProperty with the
 * new value, the property name and a delegate that writes that value onto Implementation. Inward,
 * OnImplementation_PropertyChanged re-reads from the inner object either one named property or,
 * when no name is given, all of them, and then raises OnPropertyChanged for a recognised name. The
 * two value-axis actual range properties are read-only and only travel inward. Each property name
 * appears as a plain string in several places, and those strings must agree.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using Synetors;
namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Abstract, and its only constructor is internal, so only code that can see that constructor
	/// can derive from it. Each derived chart supplies the inner DataPieBaseChart that every
	/// property here forwards to. Apart from the dependency property values, the class keeps no
	/// instance state of its own.
	/// </summary>
	public abstract class XamDataPieBaseChart : XamRadialBaseChart
	{
	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisFavorLabellingScaleEndDependencyProperty]/*" />
	public static readonly DependencyProperty AngleAxisFavorLabellingScaleEndProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisFavorLabellingScaleEnd",
		typeof(bool), typeof(XamDataPieBaseChart),
		true,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Every writable property below uses a change callback of this same shape. d is the
			// chart whose value changed and e.NewValue is the boxed new value. The generic
			// argument lets SetInnerProperty hand the delegate a typed XamDataPieBaseChart. The
			// trailing string must stay identical to the registered name and to the case labels in
			// OnImplementation_PropertyChanged, because nothing checks them against each other at
			// compile time.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// This unboxing cast works because e.NewValue for a bool property is a boxed bool.
				// If the registered type and this cast ever disagreed, it would throw
				// InvalidCastException at runtime rather than fail to compile.
				c.Implementation.AngleAxisFavorLabellingScaleEnd = (bool)v;
			}, "AngleAxisFavorLabellingScaleEnd");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisFavorLabellingScaleEndDependencyProperty]/*" />
	public bool AngleAxisFavorLabellingScaleEnd
	{
		get
		{
			// GetValue resolves local, bound, styled and default values by WPF precedence. With
			// nothing set, it yields the registered default true, so the cast never meets null
			// here.
			return (bool)this.GetValue(XamDataPieBaseChart.AngleAxisFavorLabellingScaleEndProperty);
		}
		set
		{
			// SetValue stores a local value. The change callback, and with it the forward to
			// Implementation, runs only when the effective value differs: setting true while the
			// value is already true forwards nothing.
			this.SetValue(XamDataPieBaseChart.AngleAxisFavorLabellingScaleEndProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisIntervalDependencyProperty]/*" />
	public static readonly DependencyProperty AngleAxisIntervalProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisInterval",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Intervals pass through as raw doubles. This class makes no range check, so zero,
			// negative or NaN values are handed on unchanged. The registered default here is 0.0.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Clearing a value-type property with ClearValue reports the registered default,
				// 0.0, as the new value and never null. This unboxing cast therefore does not fail
				// when the property is reset.
				c.Implementation.AngleAxisInterval = (double)v;
			}, "AngleAxisInterval");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisIntervalDependencyProperty]/*" />
	public double AngleAxisInterval
	{
		get
		{
			// Unboxes the stored double. Until something sets, binds or styles the property, the
			// result is the registered default 0.0.
			return (double)this.GetValue(XamDataPieBaseChart.AngleAxisIntervalProperty);
		}
		set
		{
			// The value written here reaches Implementation only through the change callback
			// above, not directly from this setter.
			this.SetValue(XamDataPieBaseChart.AngleAxisIntervalProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisMinorIntervalDependencyProperty]/*" />
	public static readonly DependencyProperty AngleAxisMinorIntervalProperty = Synetors.DependencyPropertyUtilities.Register("AngleAxisMinorInterval",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Forwarded independently of AngleAxisInterval. Setting the minor interval never
			// touches the major one, and both start at 0.0.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.AngleAxisMinorInterval = (double)v;
			}, "AngleAxisMinorInterval");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartAngleAxisMinorIntervalDependencyProperty]/*" />
	public double AngleAxisMinorInterval
	{
		get
		{
			// Reads the wrapper's copy, which OnImplementation_PropertyChanged refreshes whenever
			// the inner chart reports this name.
			return (double)this.GetValue(XamDataPieBaseChart.AngleAxisMinorIntervalProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.AngleAxisMinorIntervalProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartDarkSliceLabelColorDependencyProperty]/*" />
	public static readonly DependencyProperty DarkSliceLabelColorProperty = Synetors.DependencyPropertyUtilities.Register("DarkSliceLabelColor",
		typeof(System.Windows.Media.Brush), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Brush properties default to null. When v is null the reference cast yields a null
			// Brush rather than throwing, so clearing the property hands null on to
			// Implementation.DarkSliceLabelColor.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Any Brush subclass, such as a SolidColorBrush or a gradient brush, passes this
				// cast unchanged. A value of another type would throw InvalidCastException.
				c.Implementation.DarkSliceLabelColor = (System.Windows.Media.Brush)v;
			}, "DarkSliceLabelColor");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartDarkSliceLabelColorDependencyProperty]/*" />
	public System.Windows.Media.Brush DarkSliceLabelColor
	{
		get
		{
			// Returns null until a brush is set, bound or styled, so callers reading it must allow
			// for null.
			return (System.Windows.Media.Brush)this.GetValue(XamDataPieBaseChart.DarkSliceLabelColorProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.DarkSliceLabelColorProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartFireMouseLeaveOnManipulationStartDependencyProperty]/*" />
	public static readonly DependencyProperty FireMouseLeaveOnManipulationStartProperty = Synetors.DependencyPropertyUtilities.Register("FireMouseLeaveOnManipulationStart",
		typeof(bool), typeof(XamDataPieBaseChart),
		false,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to false. As with the other bool properties, only an actual change of the
			// effective value triggers this forward.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Unboxes the new bool and assigns it to the inner chart's property of the same
				// name.
				c.Implementation.FireMouseLeaveOnManipulationStart = (bool)v;
			}, "FireMouseLeaveOnManipulationStart");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartFireMouseLeaveOnManipulationStartDependencyProperty]/*" />
	public bool FireMouseLeaveOnManipulationStart
	{
		get
		{
			return (bool)this.GetValue(XamDataPieBaseChart.FireMouseLeaveOnManipulationStartProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.FireMouseLeaveOnManipulationStartProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartInnerExtentDependencyProperty]/*" />
	public static readonly DependencyProperty InnerExtentProperty = Synetors.DependencyPropertyUtilities.Register("InnerExtent",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// InnerExtent defaults to 0.0. No bound is applied here, so a value outside whatever
			// range the inner chart expects is passed through as given.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.InnerExtent = (double)v;
			}, "InnerExtent");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartInnerExtentDependencyProperty]/*" />
	public double InnerExtent
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.InnerExtentProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.InnerExtentProperty, value);
		}
	}

	/// <summary>
	/// Gets the internal implementation of the chart.
	/// </summary>
	internal Synetors.DataPieBaseChart Implementation
	{
		// Every property callback, every refresh in OnImplementation_PropertyChanged and
		// GetOthersContext all go through this accessor to reach the inner chart.
		get
		{
			// Re-casts the base class's _implementation field on each access. The cast throws
			// InvalidCastException if that field holds something other than a
			// Synetors.DataPieBaseChart. A null field passes the cast, but the next member access
			// on it throws NullReferenceException. The internal constructor accepts only a
			// DataPieBaseChart, which is the type this cast relies on.
			return (Synetors.DataPieBaseChart)this._implementation;
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLabelMemberPathDependencyProperty]/*" />
	public static readonly DependencyProperty LabelMemberPathProperty = Synetors.DependencyPropertyUtilities.Register("LabelMemberPath",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Member paths are plain strings with a default of null. Null and the empty string are
			// both forwarded exactly as given, and this class does not check that the named member
			// exists on the data items.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LabelMemberPath = (string)v;
			}, "LabelMemberPath");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLabelMemberPathDependencyProperty]/*" />
	public string LabelMemberPath
	{
		get
		{
			// Returns null while no path has been set.
			return (string)this.GetValue(XamDataPieBaseChart.LabelMemberPathProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LabelMemberPathProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendEmptyValuesModeDependencyProperty]/*" />
	public static readonly DependencyProperty LegendEmptyValuesModeProperty = Synetors.DependencyPropertyUtilities.Register("LegendEmptyValuesMode",
		typeof(LegendEmptyValuesMode), typeof(XamDataPieBaseChart),
		default(LegendEmptyValuesMode),
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// default(LegendEmptyValuesMode) is whichever enum member has the numeric value zero.
			// Renumbering that enum would change this default without any edit here.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// The enum is forwarded as is. A value cast from an integer that has no named
				// member still passes through without a check.
				c.Implementation.LegendEmptyValuesMode = (LegendEmptyValuesMode)v;
			}, "LegendEmptyValuesMode");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendEmptyValuesModeDependencyProperty]/*" />
	public LegendEmptyValuesMode LegendEmptyValuesMode
	{
		get
		{
			return (LegendEmptyValuesMode)this.GetValue(XamDataPieBaseChart.LegendEmptyValuesModeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendEmptyValuesModeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendLabelMemberPathDependencyProperty]/*" />
	public static readonly DependencyProperty LegendLabelMemberPathProperty = Synetors.DependencyPropertyUtilities.Register("LegendLabelMemberPath",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Kept separate from LabelMemberPath: setting one never sets the other, and each is
			// refreshed under its own name.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LegendLabelMemberPath = (string)v;
			}, "LegendLabelMemberPath");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendLabelMemberPathDependencyProperty]/*" />
	public string LegendLabelMemberPath
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.LegendLabelMemberPathProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendLabelMemberPathProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendOthersSliceLabelFormatDependencyProperty]/*" />
	public static readonly DependencyProperty LegendOthersSliceLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("LegendOthersSliceLabelFormat",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The format string defaults to null and is forwarded unchanged. Nothing here parses
			// or validates it.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LegendOthersSliceLabelFormat = (string)v;
			}, "LegendOthersSliceLabelFormat");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendOthersSliceLabelFormatDependencyProperty]/*" />
	public string LegendOthersSliceLabelFormat
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.LegendOthersSliceLabelFormatProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendOthersSliceLabelFormatProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendOthersSliceLabelFormatSpecifiersDependencyProperty]/*" />
	public static readonly DependencyProperty LegendOthersSliceLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("LegendOthersSliceLabelFormatSpecifiers",
		typeof(Object[]), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The array is passed by reference. WPF compares the old and new values before calling
			// this callback, and for arrays that comparison is by reference. Reassigning the same
			// array after editing its elements therefore forwards nothing; a new array instance
			// has to be set for the change to reach Implementation.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Because of array covariance, a string[] or any other reference-type array passes
				// this cast. Writing an element of another type into such an array afterwards
				// would throw ArrayTypeMismatchException.
				c.Implementation.LegendOthersSliceLabelFormatSpecifiers = (Object[])v;
			}, "LegendOthersSliceLabelFormatSpecifiers");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendOthersSliceLabelFormatSpecifiersDependencyProperty]/*" />
	[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
	public Object[] LegendOthersSliceLabelFormatSpecifiers
	{
		get
		{
			// Returns the stored array instance itself, not a copy. Editing its elements changes
			// the stored value without raising the change callback.
			return (Object[])this.GetValue(XamDataPieBaseChart.LegendOthersSliceLabelFormatSpecifiersProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendOthersSliceLabelFormatSpecifiersProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelContentModeDependencyProperty]/*" />
	public static readonly DependencyProperty LegendSliceLabelContentModeProperty = Synetors.DependencyPropertyUtilities.Register("LegendSliceLabelContentMode",
		typeof(Synetors.RadialLabelMode), typeof(XamDataPieBaseChart),
		default(Synetors.RadialLabelMode),
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Has the same type and the same zero-valued default as SliceLabelContentMode, but is
			// stored and forwarded independently of it.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Unboxes the enum value and assigns it to the inner chart's legend setting.
				c.Implementation.LegendSliceLabelContentMode = (Synetors.RadialLabelMode)v;
			}, "LegendSliceLabelContentMode");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelContentModeDependencyProperty]/*" />
	public Synetors.RadialLabelMode LegendSliceLabelContentMode
	{
		get
		{
			return (Synetors.RadialLabelMode)this.GetValue(XamDataPieBaseChart.LegendSliceLabelContentModeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendSliceLabelContentModeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelFormatDependencyProperty]/*" />
	public static readonly DependencyProperty LegendSliceLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("LegendSliceLabelFormat",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// A null default means the inner chart receives null until a format is set.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LegendSliceLabelFormat = (string)v;
			}, "LegendSliceLabelFormat");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelFormatDependencyProperty]/*" />
	public string LegendSliceLabelFormat
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.LegendSliceLabelFormatProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendSliceLabelFormatProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelFormatSpecifiersDependencyProperty]/*" />
	public static readonly DependencyProperty LegendSliceLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("LegendSliceLabelFormatSpecifiers",
		typeof(Object[]), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Follows the same reference rules as the other format specifier arrays: only
			// assigning a different array instance forwards a change.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LegendSliceLabelFormatSpecifiers = (Object[])v;
			}, "LegendSliceLabelFormatSpecifiers");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLegendSliceLabelFormatSpecifiersDependencyProperty]/*" />
	[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
	public Object[] LegendSliceLabelFormatSpecifiers
	{
		get
		{
			return (Object[])this.GetValue(XamDataPieBaseChart.LegendSliceLabelFormatSpecifiersProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LegendSliceLabelFormatSpecifiersProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLightSliceLabelColorDependencyProperty]/*" />
	public static readonly DependencyProperty LightSliceLabelColorProperty = Synetors.DependencyPropertyUtilities.Register("LightSliceLabelColor",
		typeof(System.Windows.Media.Brush), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Paired with DarkSliceLabelColor. Both default to null and are forwarded
			// independently, so setting one leaves the other null.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.LightSliceLabelColor = (System.Windows.Media.Brush)v;
			}, "LightSliceLabelColor");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartLightSliceLabelColorDependencyProperty]/*" />
	public System.Windows.Media.Brush LightSliceLabelColor
	{
		get
		{
			return (System.Windows.Media.Brush)this.GetValue(XamDataPieBaseChart.LightSliceLabelColorProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.LightSliceLabelColorProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartMarkerCollisionDependencyProperty]/*" />
	public static readonly DependencyProperty MarkerCollisionProperty = Synetors.DependencyPropertyUtilities.Register("MarkerCollision",
		typeof(Synetors.CollisionAvoidanceType), typeof(XamDataPieBaseChart),
		Synetors.CollisionAvoidanceType.None,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The default is given explicitly as CollisionAvoidanceType.None rather than through
			// default(...), so it does not depend on that enum's numbering.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.MarkerCollision = (Synetors.CollisionAvoidanceType)v;
			}, "MarkerCollision");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartMarkerCollisionDependencyProperty]/*" />
	public Synetors.CollisionAvoidanceType MarkerCollision
	{
		get
		{
			return (Synetors.CollisionAvoidanceType)this.GetValue(XamDataPieBaseChart.MarkerCollisionProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.MarkerCollisionProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryBrushDependencyProperty]/*" />
	public static readonly DependencyProperty OthersCategoryBrushProperty = Synetors.DependencyPropertyUtilities.Register("OthersCategoryBrush",
		typeof(System.Windows.Media.Brush), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to null. A brush assigned here is handed to Implementation as the same
			// object reference.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersCategoryBrush = (System.Windows.Media.Brush)v;
			}, "OthersCategoryBrush");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryBrushDependencyProperty]/*" />
	public System.Windows.Media.Brush OthersCategoryBrush
	{
		get
		{
			return (System.Windows.Media.Brush)this.GetValue(XamDataPieBaseChart.OthersCategoryBrushProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersCategoryBrushProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryOutlineDependencyProperty]/*" />
	public static readonly DependencyProperty OthersCategoryOutlineProperty = Synetors.DependencyPropertyUtilities.Register("OthersCategoryOutline",
		typeof(System.Windows.Media.Brush), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Outline brush for the same category. It is independent of OthersCategoryBrush and
			// also defaults to null.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersCategoryOutline = (System.Windows.Media.Brush)v;
			}, "OthersCategoryOutline");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryOutlineDependencyProperty]/*" />
	public System.Windows.Media.Brush OthersCategoryOutline
	{
		get
		{
			return (System.Windows.Media.Brush)this.GetValue(XamDataPieBaseChart.OthersCategoryOutlineProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersCategoryOutlineProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryTextDependencyProperty]/*" />
	public static readonly DependencyProperty OthersCategoryTextProperty = Synetors.DependencyPropertyUtilities.Register("OthersCategoryText",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to null, which is forwarded like any other string value.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersCategoryText = (string)v;
			}, "OthersCategoryText");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryTextDependencyProperty]/*" />
	public string OthersCategoryText
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.OthersCategoryTextProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersCategoryTextProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryThresholdDependencyProperty]/*" />
	public static readonly DependencyProperty OthersCategoryThresholdProperty = Synetors.DependencyPropertyUtilities.Register("OthersCategoryThreshold",
		typeof(double), typeof(XamDataPieBaseChart),
		3.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The registered default is 3.0. The threshold is a plain double with no range check
			// here, so negative values or NaN are forwarded unchanged.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersCategoryThreshold = (double)v;
			}, "OthersCategoryThreshold");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryThresholdDependencyProperty]/*" />
	public double OthersCategoryThreshold
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.OthersCategoryThresholdProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersCategoryThresholdProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryTypeDependencyProperty]/*" />
	public static readonly DependencyProperty OthersCategoryTypeProperty = Synetors.DependencyPropertyUtilities.Register("OthersCategoryType",
		typeof(OthersCategoryType), typeof(XamDataPieBaseChart),
		OthersCategoryType.Auto,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The default is the named member OthersCategoryType.Auto rather than the zero-valued
			// member.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersCategoryType = (OthersCategoryType)v;
			}, "OthersCategoryType");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersCategoryTypeDependencyProperty]/*" />
	public OthersCategoryType OthersCategoryType
	{
		get
		{
			return (OthersCategoryType)this.GetValue(XamDataPieBaseChart.OthersCategoryTypeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersCategoryTypeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersSliceLabelFormatDependencyProperty]/*" />
	public static readonly DependencyProperty OthersSliceLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("OthersSliceLabelFormat",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Writes the format string onto the inner chart's property of the same name.
				c.Implementation.OthersSliceLabelFormat = (string)v;
			}, "OthersSliceLabelFormat");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersSliceLabelFormatDependencyProperty]/*" />
	public string OthersSliceLabelFormat
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.OthersSliceLabelFormatProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersSliceLabelFormatProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersSliceLabelFormatSpecifiersDependencyProperty]/*" />
	public static readonly DependencyProperty OthersSliceLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("OthersSliceLabelFormatSpecifiers",
		typeof(Object[]), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Like the other specifier arrays, a change is detected by reference, not by the
			// array's contents.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.OthersSliceLabelFormatSpecifiers = (Object[])v;
			}, "OthersSliceLabelFormatSpecifiers");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartOthersSliceLabelFormatSpecifiersDependencyProperty]/*" />
	[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
	public Object[] OthersSliceLabelFormatSpecifiers
	{
		get
		{
			return (Object[])this.GetValue(XamDataPieBaseChart.OthersSliceLabelFormatSpecifiersProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.OthersSliceLabelFormatSpecifiersProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusExtentDependencyProperty]/*" />
	public static readonly DependencyProperty RadiusExtentProperty = Synetors.DependencyPropertyUtilities.Register("RadiusExtent",
		typeof(double), typeof(XamDataPieBaseChart),
		Double.NaN,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The default is Double.NaN rather than a number. Any arithmetic on NaN yields NaN,
			// and every ordered comparison with NaN is false, so code that reads this value has to
			// test double.IsNaN explicitly.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// NaN unboxes like any other double. Double.NaN.Equals(Double.NaN) is true, so
				// setting NaN again does not re-trigger this callback.
				c.Implementation.RadiusExtent = (double)v;
			}, "RadiusExtent");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusExtentDependencyProperty]/*" />
	public double RadiusExtent
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.RadiusExtentProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.RadiusExtentProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusXDependencyProperty]/*" />
	public static readonly DependencyProperty RadiusXProperty = Synetors.DependencyPropertyUtilities.Register("RadiusX",
		typeof(double), typeof(XamDataPieBaseChart),
		2.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// RadiusX and RadiusY both default to 2.0 and are forwarded separately. Setting one
			// leaves the other at its own value.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.RadiusX = (double)v;
			}, "RadiusX");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusXDependencyProperty]/*" />
	public double RadiusX
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.RadiusXProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.RadiusXProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusYDependencyProperty]/*" />
	public static readonly DependencyProperty RadiusYProperty = Synetors.DependencyPropertyUtilities.Register("RadiusY",
		typeof(double), typeof(XamDataPieBaseChart),
		2.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Independent of RadiusX. Both values have to be set to change the pair.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.RadiusY = (double)v;
			}, "RadiusY");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartRadiusYDependencyProperty]/*" />
	public double RadiusY
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.RadiusYProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.RadiusYProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSelectionThicknessDependencyProperty]/*" />
	public static readonly DependencyProperty SelectionThicknessProperty = Synetors.DependencyPropertyUtilities.Register("SelectionThickness",
		typeof(double), typeof(XamDataPieBaseChart),
		Double.NaN,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Also defaults to Double.NaN, and the same IsNaN caution applies to anything that
			// consumes it.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SelectionThickness = (double)v;
			}, "SelectionThickness");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSelectionThicknessDependencyProperty]/*" />
	public double SelectionThickness
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.SelectionThicknessProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SelectionThicknessProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelContentModeDependencyProperty]/*" />
	public static readonly DependencyProperty SliceLabelContentModeProperty = Synetors.DependencyPropertyUtilities.Register("SliceLabelContentMode",
		typeof(Synetors.RadialLabelMode), typeof(XamDataPieBaseChart),
		default(Synetors.RadialLabelMode),
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Unboxes the enum and writes it onto the inner chart's slice label setting.
				c.Implementation.SliceLabelContentMode = (Synetors.RadialLabelMode)v;
			}, "SliceLabelContentMode");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelContentModeDependencyProperty]/*" />
	public Synetors.RadialLabelMode SliceLabelContentMode
	{
		get
		{
			return (Synetors.RadialLabelMode)this.GetValue(XamDataPieBaseChart.SliceLabelContentModeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SliceLabelContentModeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelContentSeparatorDependencyProperty]/*" />
	public static readonly DependencyProperty SliceLabelContentSeparatorProperty = Synetors.DependencyPropertyUtilities.Register("SliceLabelContentSeparator",
		typeof(string), typeof(XamDataPieBaseChart),
		" - ",
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Unlike the other string properties, the default is a non-null three-character
			// string. Setting null or an empty string replaces it, and that value is forwarded
			// unchanged.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SliceLabelContentSeparator = (string)v;
			}, "SliceLabelContentSeparator");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelContentSeparatorDependencyProperty]/*" />
	public string SliceLabelContentSeparator
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.SliceLabelContentSeparatorProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SliceLabelContentSeparatorProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelFormatDependencyProperty]/*" />
	public static readonly DependencyProperty SliceLabelFormatProperty = Synetors.DependencyPropertyUtilities.Register("SliceLabelFormat",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to null, so no format string is forwarded until one is set.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SliceLabelFormat = (string)v;
			}, "SliceLabelFormat");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelFormatDependencyProperty]/*" />
	public string SliceLabelFormat
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.SliceLabelFormatProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SliceLabelFormatProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelFormatSpecifiersDependencyProperty]/*" />
	public static readonly DependencyProperty SliceLabelFormatSpecifiersProperty = Synetors.DependencyPropertyUtilities.Register("SliceLabelFormatSpecifiers",
		typeof(Object[]), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// A new array has to be assigned for a change to be detected, since the comparison is
			// by reference.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SliceLabelFormatSpecifiers = (Object[])v;
			}, "SliceLabelFormatSpecifiers");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelFormatSpecifiersDependencyProperty]/*" />
	[JsonAPITreatAsCollectionAttribute("FormatSpecifier")]
	public Object[] SliceLabelFormatSpecifiers
	{
		get
		{
			return (Object[])this.GetValue(XamDataPieBaseChart.SliceLabelFormatSpecifiersProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SliceLabelFormatSpecifiersProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelPositionModeDependencyProperty]/*" />
	public static readonly DependencyProperty SliceLabelPositionModeProperty = Synetors.DependencyPropertyUtilities.Register("SliceLabelPositionMode",
		typeof(Synetors.CalloutCollisionMode), typeof(XamDataPieBaseChart),
		Synetors.CalloutCollisionMode.Both,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The property's type is CalloutCollisionMode, and its default is given explicitly as
			// CalloutCollisionMode.Both.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SliceLabelPositionMode = (Synetors.CalloutCollisionMode)v;
			}, "SliceLabelPositionMode");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSliceLabelPositionModeDependencyProperty]/*" />
	public Synetors.CalloutCollisionMode SliceLabelPositionMode
	{
		get
		{
			return (Synetors.CalloutCollisionMode)this.GetValue(XamDataPieBaseChart.SliceLabelPositionModeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SliceLabelPositionModeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartStartAngleDependencyProperty]/*" />
	public static readonly DependencyProperty StartAngleProperty = Synetors.DependencyPropertyUtilities.Register("StartAngle",
		typeof(double), typeof(XamDataPieBaseChart),
		Double.NaN,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// StartAngle also defaults to Double.NaN. The value is forwarded without any
			// normalisation, so an angle such as 450 arrives at the inner chart as 450.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.StartAngle = (double)v;
			}, "StartAngle");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartStartAngleDependencyProperty]/*" />
	public double StartAngle
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.StartAngleProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.StartAngleProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSweepDirectionDependencyProperty]/*" />
	public static readonly DependencyProperty SweepDirectionProperty = Synetors.DependencyPropertyUtilities.Register("SweepDirection",
		typeof(PieChartSweepDirection), typeof(XamDataPieBaseChart),
		PieChartSweepDirection.Auto,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The default is PieChartSweepDirection.Auto, named explicitly.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.SweepDirection = (PieChartSweepDirection)v;
			}, "SweepDirection");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartSweepDirectionDependencyProperty]/*" />
	public PieChartSweepDirection SweepDirection
	{
		get
		{
			return (PieChartSweepDirection)this.GetValue(XamDataPieBaseChart.SweepDirectionProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.SweepDirectionProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartUseInsetOutlinesDependencyProperty]/*" />
	public static readonly DependencyProperty UseInsetOutlinesProperty = Synetors.DependencyPropertyUtilities.Register("UseInsetOutlines",
		typeof(bool), typeof(XamDataPieBaseChart),
		false,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to false and is forwarded only when the effective value actually changes.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.UseInsetOutlines = (bool)v;
			}, "UseInsetOutlines");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartUseInsetOutlinesDependencyProperty]/*" />
	public bool UseInsetOutlines
	{
		get
		{
			return (bool)this.GetValue(XamDataPieBaseChart.UseInsetOutlinesProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.UseInsetOutlinesProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisAbbreviateLargeNumbersDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisAbbreviateLargeNumbersProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisAbbreviateLargeNumbers",
		typeof(bool), typeof(XamDataPieBaseChart),
		true,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to true, the same as the two FavorLabellingScaleEnd properties.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisAbbreviateLargeNumbers = (bool)v;
			}, "ValueAxisAbbreviateLargeNumbers");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisAbbreviateLargeNumbersDependencyProperty]/*" />
	public bool ValueAxisAbbreviateLargeNumbers
	{
		get
		{
			return (bool)this.GetValue(XamDataPieBaseChart.ValueAxisAbbreviateLargeNumbersProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisAbbreviateLargeNumbersProperty, value);
		}
	}

	/// <summary>
	/// This is the private key of the read-only ValueAxisActualMaximum property. Holding the key is
	/// what allows a write, so only this class can set the value, through the private setter or
	/// OnImplementation_PropertyChanged. The change callback is null, so writes here never travel
	/// to Implementation: the value flows only outward from the inner chart.
	/// </summary>
	private static readonly DependencyPropertyKey ValueAxisActualMaximumPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly("ValueAxisActualMaximum",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		null);

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisActualMaximumDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisActualMaximumProperty = ValueAxisActualMaximumPropertyKey.DependencyProperty;

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisActualMaximumDependencyProperty]/*" />
	public double ValueAxisActualMaximum
	{
		get
		{
			// Returns 0.0 until the inner chart reports this property, or until a bulk refresh
			// copies it.
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisActualMaximumProperty);
		}
		// The setter has to go through the key. SetValue with the public
		// ValueAxisActualMaximumProperty would throw InvalidOperationException, because that
		// property is read-only.
		private set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisActualMaximumPropertyKey, value);
		}
	}

	/// <summary>
	/// The minimum counterpart, registered the same way: read-only, default 0.0, and no change
	/// callback.
	/// </summary>
	private static readonly DependencyPropertyKey ValueAxisActualMinimumPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly("ValueAxisActualMinimum",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		null);

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisActualMinimumDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisActualMinimumProperty = ValueAxisActualMinimumPropertyKey.DependencyProperty;

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisActualMinimumDependencyProperty]/*" />
	public double ValueAxisActualMinimum
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisActualMinimumProperty);
		}
		// Private for the same reason as the maximum's setter. Outside code can read the value but
		// not assign it.
		private set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisActualMinimumPropertyKey, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisAutoRangeBufferModeDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisAutoRangeBufferModeProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisAutoRangeBufferMode",
		typeof(Synetors.AxisRangeBufferMode), typeof(XamDataPieBaseChart),
		Synetors.AxisRangeBufferMode.Auto,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The default is the named member AxisRangeBufferMode.Auto.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisAutoRangeBufferMode = (Synetors.AxisRangeBufferMode)v;
			}, "ValueAxisAutoRangeBufferMode");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisAutoRangeBufferModeDependencyProperty]/*" />
	public Synetors.AxisRangeBufferMode ValueAxisAutoRangeBufferMode
	{
		get
		{
			return (Synetors.AxisRangeBufferMode)this.GetValue(XamDataPieBaseChart.ValueAxisAutoRangeBufferModeProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisAutoRangeBufferModeProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisFavorLabellingScaleEndDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisFavorLabellingScaleEndProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisFavorLabellingScaleEnd",
		typeof(bool), typeof(XamDataPieBaseChart),
		true,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Shares the default true with AngleAxisFavorLabellingScaleEnd, but the two are stored
			// and forwarded separately.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisFavorLabellingScaleEnd = (bool)v;
			}, "ValueAxisFavorLabellingScaleEnd");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisFavorLabellingScaleEndDependencyProperty]/*" />
	public bool ValueAxisFavorLabellingScaleEnd
	{
		get
		{
			return (bool)this.GetValue(XamDataPieBaseChart.ValueAxisFavorLabellingScaleEndProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisFavorLabellingScaleEndProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisIntervalDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisIntervalProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisInterval",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The major interval for the value axis. It defaults to 0.0 and is not checked against
			// ValueAxisMinorInterval.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisInterval = (double)v;
			}, "ValueAxisInterval");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisIntervalDependencyProperty]/*" />
	public double ValueAxisInterval
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisIntervalProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisIntervalProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisIsLogarithmicDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisIsLogarithmicProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisIsLogarithmic",
		typeof(bool), typeof(XamDataPieBaseChart),
		false,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to false. ValueAxisLogarithmBase is stored and forwarded regardless of this
			// flag, so the base keeps its value while the flag is off.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisIsLogarithmic = (bool)v;
			}, "ValueAxisIsLogarithmic");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisIsLogarithmicDependencyProperty]/*" />
	public bool ValueAxisIsLogarithmic
	{
		get
		{
			return (bool)this.GetValue(XamDataPieBaseChart.ValueAxisIsLogarithmicProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisIsLogarithmicProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisLogarithmBaseDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisLogarithmBaseProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisLogarithmBase",
		typeof(int), typeof(XamDataPieBaseChart),
		10,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Registered as int with the default 10. Values of 0, 1 or negative numbers are not
			// rejected here.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				// Unboxing requires a boxed int. A boxed long or double would throw
				// InvalidCastException, so this property accepts only int.
				c.Implementation.ValueAxisLogarithmBase = (int)v;
			}, "ValueAxisLogarithmBase");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisLogarithmBaseDependencyProperty]/*" />
	public int ValueAxisLogarithmBase
	{
		get
		{
			return (int)this.GetValue(XamDataPieBaseChart.ValueAxisLogarithmBaseProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisLogarithmBaseProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMaximumValueDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisMaximumValueProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMaximumValue",
		typeof(double), typeof(XamDataPieBaseChart),
		Double.NaN,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The requested maximum defaults to Double.NaN. It is a separate property from
			// ValueAxisActualMaximum, which is read back from the inner chart rather than set.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisMaximumValue = (double)v;
			}, "ValueAxisMaximumValue");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMaximumValueDependencyProperty]/*" />
	public double ValueAxisMaximumValue
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisMaximumValueProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisMaximumValueProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMinimumValueDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisMinimumValueProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMinimumValue",
		typeof(double), typeof(XamDataPieBaseChart),
		Double.NaN,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to Double.NaN like the maximum. The two bounds are forwarded independently
			// and are not compared with each other in this class.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisMinimumValue = (double)v;
			}, "ValueAxisMinimumValue");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMinimumValueDependencyProperty]/*" />
	public double ValueAxisMinimumValue
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisMinimumValueProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisMinimumValueProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMinorIntervalDependencyProperty]/*" />
	public static readonly DependencyProperty ValueAxisMinorIntervalProperty = Synetors.DependencyPropertyUtilities.Register("ValueAxisMinorInterval",
		typeof(double), typeof(XamDataPieBaseChart),
		0.0,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// Defaults to 0.0 and is forwarded independently of ValueAxisInterval.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueAxisMinorInterval = (double)v;
			}, "ValueAxisMinorInterval");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueAxisMinorIntervalDependencyProperty]/*" />
	public double ValueAxisMinorInterval
	{
		get
		{
			return (double)this.GetValue(XamDataPieBaseChart.ValueAxisMinorIntervalProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueAxisMinorIntervalProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueMemberPathDependencyProperty]/*" />
	public static readonly DependencyProperty ValueMemberPathProperty = Synetors.DependencyPropertyUtilities.Register("ValueMemberPath",
		typeof(string), typeof(XamDataPieBaseChart),
		null,
		delegate(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// The path string is forwarded as given, null by default. No check is made here that
			// it names a member of the data items.
			XamDomainChart.SetInnerProperty<XamDataPieBaseChart>(d, e.NewValue, delegate(XamDataPieBaseChart c, object v)
			{
				c.Implementation.ValueMemberPath = (string)v;
			}, "ValueMemberPath");
		});

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[XamDataPieBaseChartValueMemberPathDependencyProperty]/*" />
	public string ValueMemberPath
	{
		get
		{
			return (string)this.GetValue(XamDataPieBaseChart.ValueMemberPathProperty);
		}
		set
		{
			this.SetValue(XamDataPieBaseChart.ValueMemberPathProperty, value);
		}
	}

	/// <template file="Synetors.Controls.Charts/doc/XamDataPieBaseChart/XamDataPieBaseChart.xml" path="/Class/Members[GetOthersContext]/*" />
	public OthersCategoryContext GetOthersContext()
	{
		// Asks the inner chart afresh on each call; nothing is cached in this wrapper, so two
		// calls can return different objects.
		return this.Implementation.GetOthersContext();
	}

	/// <summary>
	/// Event handler for when a PropertyChange event is raised on the Implementation.
	/// </summary>
	/// <param name="propertyName">The name of the property that was changed.</param>
	internal override void OnImplementation_PropertyChanged(string propertyName)
	{
		// A null or empty name means the inner chart did not say which property changed. Every
		// mirrored property is then re-read in one pass. A non-empty name refreshes only its
		// matching property, and an unrecognised name reaches the default case and changes
		// nothing.
		if (string.IsNullOrEmpty(propertyName))
		{
			// SetCurrentValue changes the effective value without making it a local value, so a
			// binding set on the property is not replaced by this push from the inner chart. If
			// the value really changes, the property's change callback runs and the value travels
			// back through SetInnerProperty. If it is unchanged, no callback runs.
			this.SetCurrentValue(AngleAxisFavorLabellingScaleEndProperty, this.Implementation.AngleAxisFavorLabellingScaleEnd);
			// Each line here is independent. A callback fired by one line sees the properties
			// above it already refreshed, and those below it still holding their old values.
			this.SetCurrentValue(AngleAxisIntervalProperty, this.Implementation.AngleAxisInterval);
			this.SetCurrentValue(AngleAxisMinorIntervalProperty, this.Implementation.AngleAxisMinorInterval);
			this.SetCurrentValue(DarkSliceLabelColorProperty, this.Implementation.DarkSliceLabelColor);
			this.SetCurrentValue(FireMouseLeaveOnManipulationStartProperty, this.Implementation.FireMouseLeaveOnManipulationStart);
			this.SetCurrentValue(InnerExtentProperty, this.Implementation.InnerExtent);
			this.SetCurrentValue(LabelMemberPathProperty, this.Implementation.LabelMemberPath);
			this.SetCurrentValue(LegendEmptyValuesModeProperty, this.Implementation.LegendEmptyValuesMode);
			this.SetCurrentValue(LegendLabelMemberPathProperty, this.Implementation.LegendLabelMemberPath);
			this.SetCurrentValue(LegendOthersSliceLabelFormatProperty, this.Implementation.LegendOthersSliceLabelFormat);
			this.SetCurrentValue(LegendOthersSliceLabelFormatSpecifiersProperty, this.Implementation.LegendOthersSliceLabelFormatSpecifiers);
			this.SetCurrentValue(LegendSliceLabelContentModeProperty, this.Implementation.LegendSliceLabelContentMode);
			this.SetCurrentValue(LegendSliceLabelFormatProperty, this.Implementation.LegendSliceLabelFormat);
			this.SetCurrentValue(LegendSliceLabelFormatSpecifiersProperty, this.Implementation.LegendSliceLabelFormatSpecifiers);
			this.SetCurrentValue(LightSliceLabelColorProperty, this.Implementation.LightSliceLabelColor);
			this.SetCurrentValue(MarkerCollisionProperty, this.Implementation.MarkerCollision);
			this.SetCurrentValue(OthersCategoryBrushProperty, this.Implementation.OthersCategoryBrush);
			this.SetCurrentValue(OthersCategoryOutlineProperty, this.Implementation.OthersCategoryOutline);
			this.SetCurrentValue(OthersCategoryTextProperty, this.Implementation.OthersCategoryText);
			this.SetCurrentValue(OthersCategoryThresholdProperty, this.Implementation.OthersCategoryThreshold);
			this.SetCurrentValue(OthersCategoryTypeProperty, this.Implementation.OthersCategoryType);
			this.SetCurrentValue(OthersSliceLabelFormatProperty, this.Implementation.OthersSliceLabelFormat);
			this.SetCurrentValue(OthersSliceLabelFormatSpecifiersProperty, this.Implementation.OthersSliceLabelFormatSpecifiers);
			// NaN copied from the inner chart counts as equal to a stored NaN, so this line fires
			// no callback when both sides hold NaN.
			this.SetCurrentValue(RadiusExtentProperty, this.Implementation.RadiusExtent);
			this.SetCurrentValue(RadiusXProperty, this.Implementation.RadiusX);
			this.SetCurrentValue(RadiusYProperty, this.Implementation.RadiusY);
			this.SetCurrentValue(SelectionThicknessProperty, this.Implementation.SelectionThickness);
			this.SetCurrentValue(SliceLabelContentModeProperty, this.Implementation.SliceLabelContentMode);
			this.SetCurrentValue(SliceLabelContentSeparatorProperty, this.Implementation.SliceLabelContentSeparator);
			this.SetCurrentValue(SliceLabelFormatProperty, this.Implementation.SliceLabelFormat);
			this.SetCurrentValue(SliceLabelFormatSpecifiersProperty, this.Implementation.SliceLabelFormatSpecifiers);
			this.SetCurrentValue(SliceLabelPositionModeProperty, this.Implementation.SliceLabelPositionMode);
			this.SetCurrentValue(StartAngleProperty, this.Implementation.StartAngle);
			this.SetCurrentValue(SweepDirectionProperty, this.Implementation.SweepDirection);
			this.SetCurrentValue(UseInsetOutlinesProperty, this.Implementation.UseInsetOutlines);
			this.SetCurrentValue(ValueAxisAbbreviateLargeNumbersProperty, this.Implementation.ValueAxisAbbreviateLargeNumbers);
			// The read-only pair needs SetValue with the private key. SetCurrentValue accepts only
			// the public DependencyProperty and would throw for a read-only property.
			this.SetValue(ValueAxisActualMaximumPropertyKey, this.Implementation.ValueAxisActualMaximum);
			// Same handling as the actual maximum: written through the key and never sent back,
			// because this property has no change callback.
			this.SetValue(ValueAxisActualMinimumPropertyKey, this.Implementation.ValueAxisActualMinimum);
			this.SetCurrentValue(ValueAxisAutoRangeBufferModeProperty, this.Implementation.ValueAxisAutoRangeBufferMode);
			this.SetCurrentValue(ValueAxisFavorLabellingScaleEndProperty, this.Implementation.ValueAxisFavorLabellingScaleEnd);
			this.SetCurrentValue(ValueAxisIntervalProperty, this.Implementation.ValueAxisInterval);
			this.SetCurrentValue(ValueAxisIsLogarithmicProperty, this.Implementation.ValueAxisIsLogarithmic);
			this.SetCurrentValue(ValueAxisLogarithmBaseProperty, this.Implementation.ValueAxisLogarithmBase);
			this.SetCurrentValue(ValueAxisMaximumValueProperty, this.Implementation.ValueAxisMaximumValue);
			this.SetCurrentValue(ValueAxisMinimumValueProperty, this.Implementation.ValueAxisMinimumValue);
			this.SetCurrentValue(ValueAxisMinorIntervalProperty, this.Implementation.ValueAxisMinorInterval);
			// The last of the bulk refreshes. A property added to the class has to be added here,
			// in the named switch below and in the notification switch, or it will go stale on one
			// of those paths.
			this.SetCurrentValue(ValueMemberPathProperty, this.Implementation.ValueMemberPath);
		}
		else
		{
			// Each case string has to equal the name that Implementation reports. A mismatch, a
			// typo for example, falls through to default and silently leaves the dependency
			// property stale.
			switch (propertyName)
			{
				case "AngleAxisFavorLabellingScaleEnd":
					// Named refresh: copies only this one value from the inner chart. Any change
					// callback it triggers sees the other properties unchanged.
					this.SetCurrentValue(AngleAxisFavorLabellingScaleEndProperty, this.Implementation.AngleAxisFavorLabellingScaleEnd);
					break;
				case "AngleAxisInterval":
					this.SetCurrentValue(AngleAxisIntervalProperty, this.Implementation.AngleAxisInterval);
					break;
				case "AngleAxisMinorInterval":
					this.SetCurrentValue(AngleAxisMinorIntervalProperty, this.Implementation.AngleAxisMinorInterval);
					break;
				case "DarkSliceLabelColor":
					this.SetCurrentValue(DarkSliceLabelColorProperty, this.Implementation.DarkSliceLabelColor);
					break;
				case "FireMouseLeaveOnManipulationStart":
					this.SetCurrentValue(FireMouseLeaveOnManipulationStartProperty, this.Implementation.FireMouseLeaveOnManipulationStart);
					break;
				case "InnerExtent":
					this.SetCurrentValue(InnerExtentProperty, this.Implementation.InnerExtent);
					break;
				case "LabelMemberPath":
					this.SetCurrentValue(LabelMemberPathProperty, this.Implementation.LabelMemberPath);
					break;
				case "LegendEmptyValuesMode":
					this.SetCurrentValue(LegendEmptyValuesModeProperty, this.Implementation.LegendEmptyValuesMode);
					break;
				case "LegendLabelMemberPath":
					this.SetCurrentValue(LegendLabelMemberPathProperty, this.Implementation.LegendLabelMemberPath);
					break;
				case "LegendOthersSliceLabelFormat":
					this.SetCurrentValue(LegendOthersSliceLabelFormatProperty, this.Implementation.LegendOthersSliceLabelFormat);
					break;
				case "LegendOthersSliceLabelFormatSpecifiers":
					this.SetCurrentValue(LegendOthersSliceLabelFormatSpecifiersProperty, this.Implementation.LegendOthersSliceLabelFormatSpecifiers);
					break;
				case "LegendSliceLabelContentMode":
					this.SetCurrentValue(LegendSliceLabelContentModeProperty, this.Implementation.LegendSliceLabelContentMode);
					break;
				case "LegendSliceLabelFormat":
					this.SetCurrentValue(LegendSliceLabelFormatProperty, this.Implementation.LegendSliceLabelFormat);
					break;
				case "LegendSliceLabelFormatSpecifiers":
					this.SetCurrentValue(LegendSliceLabelFormatSpecifiersProperty, this.Implementation.LegendSliceLabelFormatSpecifiers);
					break;
				case "LightSliceLabelColor":
					this.SetCurrentValue(LightSliceLabelColorProperty, this.Implementation.LightSliceLabelColor);
					break;
				case "MarkerCollision":
					this.SetCurrentValue(MarkerCollisionProperty, this.Implementation.MarkerCollision);
					break;
				case "OthersCategoryBrush":
					this.SetCurrentValue(OthersCategoryBrushProperty, this.Implementation.OthersCategoryBrush);
					break;
				case "OthersCategoryOutline":
					this.SetCurrentValue(OthersCategoryOutlineProperty, this.Implementation.OthersCategoryOutline);
					break;
				case "OthersCategoryText":
					this.SetCurrentValue(OthersCategoryTextProperty, this.Implementation.OthersCategoryText);
					break;
				case "OthersCategoryThreshold":
					this.SetCurrentValue(OthersCategoryThresholdProperty, this.Implementation.OthersCategoryThreshold);
					break;
				case "OthersCategoryType":
					this.SetCurrentValue(OthersCategoryTypeProperty, this.Implementation.OthersCategoryType);
					break;
				case "OthersSliceLabelFormat":
					this.SetCurrentValue(OthersSliceLabelFormatProperty, this.Implementation.OthersSliceLabelFormat);
					break;
				case "OthersSliceLabelFormatSpecifiers":
					this.SetCurrentValue(OthersSliceLabelFormatSpecifiersProperty, this.Implementation.OthersSliceLabelFormatSpecifiers);
					break;
				case "RadiusExtent":
					this.SetCurrentValue(RadiusExtentProperty, this.Implementation.RadiusExtent);
					break;
				case "RadiusX":
					this.SetCurrentValue(RadiusXProperty, this.Implementation.RadiusX);
					break;
				case "RadiusY":
					this.SetCurrentValue(RadiusYProperty, this.Implementation.RadiusY);
					break;
				case "SelectionThickness":
					this.SetCurrentValue(SelectionThicknessProperty, this.Implementation.SelectionThickness);
					break;
				case "SliceLabelContentMode":
					this.SetCurrentValue(SliceLabelContentModeProperty, this.Implementation.SliceLabelContentMode);
					break;
				case "SliceLabelContentSeparator":
					this.SetCurrentValue(SliceLabelContentSeparatorProperty, this.Implementation.SliceLabelContentSeparator);
					break;
				case "SliceLabelFormat":
					this.SetCurrentValue(SliceLabelFormatProperty, this.Implementation.SliceLabelFormat);
					break;
				case "SliceLabelFormatSpecifiers":
					this.SetCurrentValue(SliceLabelFormatSpecifiersProperty, this.Implementation.SliceLabelFormatSpecifiers);
					break;
				case "SliceLabelPositionMode":
					this.SetCurrentValue(SliceLabelPositionModeProperty, this.Implementation.SliceLabelPositionMode);
					break;
				case "StartAngle":
					this.SetCurrentValue(StartAngleProperty, this.Implementation.StartAngle);
					break;
				case "SweepDirection":
					this.SetCurrentValue(SweepDirectionProperty, this.Implementation.SweepDirection);
					break;
				case "UseInsetOutlines":
					this.SetCurrentValue(UseInsetOutlinesProperty, this.Implementation.UseInsetOutlines);
					break;
				case "ValueAxisAbbreviateLargeNumbers":
					this.SetCurrentValue(ValueAxisAbbreviateLargeNumbersProperty, this.Implementation.ValueAxisAbbreviateLargeNumbers);
					break;
				// The two read-only cases use SetValue with the key, for the same reason as in the
				// bulk branch above.
				case "ValueAxisActualMaximum":
					this.SetValue(ValueAxisActualMaximumPropertyKey, this.Implementation.ValueAxisActualMaximum);
					break;
				// A refresh of the actual minimum leaves ValueAxisActualMaximum untouched. When
				// both change, each needs its own notification.
				case "ValueAxisActualMinimum":
					this.SetValue(ValueAxisActualMinimumPropertyKey, this.Implementation.ValueAxisActualMinimum);
					break;
				case "ValueAxisAutoRangeBufferMode":
					this.SetCurrentValue(ValueAxisAutoRangeBufferModeProperty, this.Implementation.ValueAxisAutoRangeBufferMode);
					break;
				case "ValueAxisFavorLabellingScaleEnd":
					this.SetCurrentValue(ValueAxisFavorLabellingScaleEndProperty, this.Implementation.ValueAxisFavorLabellingScaleEnd);
					break;
				case "ValueAxisInterval":
					this.SetCurrentValue(ValueAxisIntervalProperty, this.Implementation.ValueAxisInterval);
					break;
				case "ValueAxisIsLogarithmic":
					this.SetCurrentValue(ValueAxisIsLogarithmicProperty, this.Implementation.ValueAxisIsLogarithmic);
					break;
				case "ValueAxisLogarithmBase":
					this.SetCurrentValue(ValueAxisLogarithmBaseProperty, this.Implementation.ValueAxisLogarithmBase);
					break;
				case "ValueAxisMaximumValue":
					this.SetCurrentValue(ValueAxisMaximumValueProperty, this.Implementation.ValueAxisMaximumValue);
					break;
				case "ValueAxisMinimumValue":
					this.SetCurrentValue(ValueAxisMinimumValueProperty, this.Implementation.ValueAxisMinimumValue);
					break;
				case "ValueAxisMinorInterval":
					this.SetCurrentValue(ValueAxisMinorIntervalProperty, this.Implementation.ValueAxisMinorInterval);
					break;
				case "ValueMemberPath":
					this.SetCurrentValue(ValueMemberPathProperty, this.Implementation.ValueMemberPath);
					break;
				// Names this class does not mirror, including those belonging to the base chart,
				// do nothing here and are left to the base call that follows.
				default:
					break;
			}
		}

		// The base handling runs after this class has refreshed its own properties, so whatever it
		// does for this name already sees the updated values.
		base.OnImplementation_PropertyChanged(propertyName);

		// This switch only decides whether to raise OnPropertyChanged, and its case list mirrors
		// the refresh switch above. A switch on a null string matches no case label, so for a null
		// or empty name this method itself raises no notification.
		switch (propertyName)
		{
			case "AngleAxisFavorLabellingScaleEnd":
			case "AngleAxisInterval":
			case "AngleAxisMinorInterval":
			case "DarkSliceLabelColor":
			case "FireMouseLeaveOnManipulationStart":
			case "InnerExtent":
			case "LabelMemberPath":
			case "LegendEmptyValuesMode":
			case "LegendLabelMemberPath":
			case "LegendOthersSliceLabelFormat":
			case "LegendOthersSliceLabelFormatSpecifiers":
			case "LegendSliceLabelContentMode":
			case "LegendSliceLabelFormat":
			case "LegendSliceLabelFormatSpecifiers":
			case "LightSliceLabelColor":
			case "MarkerCollision":
			case "OthersCategoryBrush":
			case "OthersCategoryOutline":
			case "OthersCategoryText":
			case "OthersCategoryThreshold":
			case "OthersCategoryType":
			case "OthersSliceLabelFormat":
			case "OthersSliceLabelFormatSpecifiers":
			case "RadiusExtent":
			case "RadiusX":
			case "RadiusY":
			case "SelectionThickness":
			case "SliceLabelContentMode":
			case "SliceLabelContentSeparator":
			case "SliceLabelFormat":
			case "SliceLabelFormatSpecifiers":
			case "SliceLabelPositionMode":
			case "StartAngle":
			case "SweepDirection":
			case "UseInsetOutlines":
			case "ValueAxisAbbreviateLargeNumbers":
			case "ValueAxisActualMaximum":
			case "ValueAxisActualMinimum":
			case "ValueAxisAutoRangeBufferMode":
			case "ValueAxisFavorLabellingScaleEnd":
			case "ValueAxisInterval":
			case "ValueAxisIsLogarithmic":
			case "ValueAxisLogarithmBase":
			case "ValueAxisMaximumValue":
			case "ValueAxisMinimumValue":
			case "ValueAxisMinorInterval":
			case "ValueMemberPath":
				// Raised with the same name that came in, after the dependency property already
				// holds the new value, so listeners that read the property get the refreshed
				// value.
				OnPropertyChanged(propertyName);
				break;
		}
	}

	/// <summary>
	/// impl is passed straight to the base constructor, and this class does no setup of its own.
	/// Registered defaults are not copied onto impl here: a value reaches impl only when a
	/// property's change callback runs.
	/// </summary>
	internal XamDataPieBaseChart(Synetors.DataPieBaseChart impl) : base(impl) { }

	}
}
