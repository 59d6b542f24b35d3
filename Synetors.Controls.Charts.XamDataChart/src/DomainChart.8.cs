using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Synetors.Controls.Charts
{
	internal abstract partial class DomainChart : IWidgetInternalObject, System.ComponentModel.INotifyPropertyChanged, IDataLegendTarget, Toolbar.IToolbarTarget, IDomainChartLike
	{
		#region Static fields

		#region Randomizer

        private static readonly Random Randomizer = new Random();

		#endregion // Randomizer

        #region Rand

		private static Random _rand = new Random();

		#endregion //Rand

		#endregion // Static fields

		#region Methods

		#region PropertyUpdatedOverridePlatform
		/// <summary>
        /// Routes the platform's property update call to C#'s OnPropertyUpdated.
        /// </summary>
		/// <param name="propertyName">The property to update.</param>
        /// <param name="oldValue">The previous value.</param>
        /// <param name="newValue">The new value.</param>
		protected virtual void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
        {
            #pragma warning disable 162
			// Only these properties are forwarded from here. TitleMargin, SubtitleMargin and the
			// selection, focus and highlighting durations raise an update, but it matches no case
			// in this switch.
			switch (propertyName)
			{
				case TitleForegroundPropertyName:
					// Without an inner chart the new title colour is not forwarded, and it is not
					// replayed later by anything in this file. It stays only in the backing field.
					if (this.DataChart != null)
					{
						this.DataChart.TitleForeground = TitleForeground;
					}
					
					break;
					
				case TitleFontSizePropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.TitleFontSize = TitleFontSize;
					}
					
					break;
					
				case TitleFontFamilyPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.TitleFontFamily = TitleFontFamily;
					}
					
					break;
					
				case TitleFontStretchPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.TitleFontStretch = TitleFontStretch;
					}
					
					break;
					
				case TitleFontStylePropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.TitleFontStyle = TitleFontStyle;
					}
					
					break;
					
				case TitleFontWeightPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.TitleFontWeight = TitleFontWeight;
					}
					
					break;
					
				case SubtitleForegroundPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleForeground = SubtitleForeground;
					}
					
					break;
					
				case SubtitleFontSizePropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleFontSize = SubtitleFontSize;
					}
					
					break;
					
				case SubtitleFontFamilyPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleFontFamily = SubtitleFontFamily;
					}
					
					break;
					
				case SubtitleFontStretchPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleFontStretch = SubtitleFontStretch;
					}
					
					break;
					
				case SubtitleFontStylePropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleFontStyle = SubtitleFontStyle;
					}
					
					break;
					
				case SubtitleFontWeightPropertyName:
					if (this.DataChart != null)
					{
						this.DataChart.SubtitleFontWeight = SubtitleFontWeight;
					}
					
					break;
					
				case TransitionDurationPropertyName:
					{
                        // Every series present now gets the new duration. A series added later
                        // does not get it from this case.
                        this.ForEachDataSeries(series => {
                            series.TransitionDuration = this.TransitionDuration;
                        });
					}
					
					break;
					
				case TransitionEasingFunctionPropertyName:
					{
                        // The shared easing goes to every series separately from the in and out
                        // easings. How a series combines them is decided by the series, not here.
                        this.ForEachDataSeries(series => {
                            series.TransitionEasingFunction = this.TransitionEasingFunction;
                        });
					}
					
					break;
					
				case TransitionInDurationPropertyName:
					{
                        this.ForEachDataSeries(series => {
                            series.TransitionInDuration = this.TransitionInDuration;
                        });
					}
					
					break;
					
				case TransitionInEasingFunctionPropertyName:
					{
                        this.ForEachDataSeries(series => {
                            series.TransitionInEasingFunction = this.TransitionInEasingFunction;
                        });
					}
					
					break;
					
				case TransitionOutDurationPropertyName:
					{
                        this.ForEachDataSeries(series => {
                            series.TransitionOutDuration = this.TransitionOutDuration;
                        });
					}
					
					break;
					
				case TransitionOutEasingFunctionPropertyName:
					{
                        this.ForEachDataSeries(series => {
                            series.TransitionOutEasingFunction = this.TransitionOutEasingFunction;
                        });
					}
					
					break;
					
				case ToolTipStylePropertyName:
					{
                        // The inner chart is reached through OnDataChart rather than a null check
                        // on DataChart. Whether the lambda runs when no chart exists depends on
                        // that helper.
                        this.OnDataChart(chart => {
                            chart.ToolTipStyle = this.ToolTipStyle;

						});
					}
					
					break;
					
				case ToolTipsPropertyName:
					{
                        // This uses the overload that also passes each series' index, so the
                        // tooltip can be picked by position.
                        this.ForEachDataSeries((series, index) => 
						{
                            // Tooltips are reused in a cycle by series index modulo the list
                            // length. With three series and two templates, series 0, 1 and 2 get
                            // templates 0, 1 and 0.
                            series.ToolTip = ArrayUtil.GetModulusObject(this.ToolTips, index);
							// The series is asked to re-evaluate its default tooltip after the
							// explicit tooltip changes, so the two stay consistent.
							series.UpdateShowDefaultTooltip();
						});
					}
					
					break;
				
			}
            #pragma warning restore 162
        }
		#endregion //PropertyUpdatedOverridePlatform

		#endregion // Methods

		#region Properties

		#region TitleForeground

		/// <summary>
		/// Returns or sets a brush object that determines the appearance of the chart's title.
		/// </summary>
		public System.Windows.Media.Brush TitleForeground
		{ 
			get
			{
				return this._TitleForeground; 
			}
			set
			{
                var oldValue = this.TitleForeground;
				// For reference types the != test compares references. Assigning the same brush
				// instance again raises no update, even if that brush has been changed in place.
				if (value != oldValue)
				{
					this._TitleForeground = value;
					// The current value is read back from the property, not taken from value.
					// Whatever the getter now returns is what listeners see as the new value.
					this.OnPropertyUpdated(TitleForegroundPropertyName, oldValue, this.TitleForeground);
				}
			}
		}
		#endregion //TitleForeground

		#region ToolTipStyle

		/// <summary>
		/// Gets or sets a <see cref="Style"/> that is applied to tooltips.
		/// </summary>
		public System.Windows.Style ToolTipStyle
		{ 
			get
			{
				return this._ToolTipStyle; 
			}
			set
			{
                var oldValue = this.ToolTipStyle;
				// A different Style instance with identical setters still counts as a change and
				// is pushed to the inner chart.
				if (value != oldValue)
				{
					this._ToolTipStyle = value;
					this.OnPropertyUpdated(ToolTipStylePropertyName, oldValue, this.ToolTipStyle);
				}
			}
		}
		#endregion //ToolTipStyle

		#region TransitionInDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the transition-in for all instances of <see cref="ISeries"/>.
		/// </summary>
		public System.TimeSpan TransitionInDuration
		{ 
			get
			{
				return this._TransitionInDuration; 
			}
			set
			{
                var oldValue = this.TransitionInDuration;
				// TimeSpan compares by value. Setting an equal duration again does not re-push it
				// to every series.
				if (value != oldValue)
				{
					this._TransitionInDuration = value;
					this.OnPropertyUpdated(TransitionInDurationPropertyName, oldValue, this.TransitionInDuration);
				}
			}
		}
		#endregion //TransitionInDuration

		#region TransitionInEasingFunction

		/// <summary>
		/// Gets or sets the <see cref="EasingFunctionBase"/> of the transition-in for all instances of <see cref="ISeries"/>
		/// </summary>
		public System.Windows.Media.Animation.EasingFunctionBase TransitionInEasingFunction
		{ 
			get
			{
				return this._TransitionInEasingFunction; 
			}
			set
			{
                var oldValue = this.TransitionInEasingFunction;
				// Easing functions compare by reference. A new instance with the same settings is
				// still propagated to all series.
				if (value != oldValue)
				{
					this._TransitionInEasingFunction = value;
					this.OnPropertyUpdated(TransitionInEasingFunctionPropertyName, oldValue, this.TransitionInEasingFunction);
				}
			}
		}
		#endregion //TransitionInEasingFunction

		#region TransitionOutDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the transition-out for all instances of <see cref="ISeries"/>
		/// </summary>
		public System.TimeSpan TransitionOutDuration
		{ 
			get
			{
				return this._TransitionOutDuration; 
			}
			set
			{
                var oldValue = this.TransitionOutDuration;
				if (value != oldValue)
				{
					this._TransitionOutDuration = value;
					this.OnPropertyUpdated(TransitionOutDurationPropertyName, oldValue, this.TransitionOutDuration);
				}
			}
		}
		#endregion //TransitionOutDuration

		#region TransitionOutEasingFunction

		/// <summary>
		/// Gets or sets the <see cref="EasingFunctionBase"/> of the transition-out for all instances of <see cref="ISeries"/>
		/// </summary>
		public System.Windows.Media.Animation.EasingFunctionBase TransitionOutEasingFunction
		{ 
			get
			{
				return this._TransitionOutEasingFunction; 
			}
			set
			{
                var oldValue = this.TransitionOutEasingFunction;
				if (value != oldValue)
				{
					this._TransitionOutEasingFunction = value;
					this.OnPropertyUpdated(TransitionOutEasingFunctionPropertyName, oldValue, this.TransitionOutEasingFunction);
				}
			}
		}
		#endregion //TransitionOutEasingFunction

		#region TransitionEasingFunction

		/// <summary>
		/// Gets or sets the <see cref="EasingFunctionBase"/> of the transition for all instances of <see cref="ISeries"/>
		/// </summary>
		/// <seealso cref="TransitionInEasingFunction"/>
		/// <seealso cref="TransitionOutEasingFunction"/>
		public System.Windows.Media.Animation.EasingFunctionBase TransitionEasingFunction
		{ 
			get
			{
				return this._TransitionEasingFunction; 
			}
			set
			{
                var oldValue = this.TransitionEasingFunction;
				if (value != oldValue)
				{
					// This is the general easing. The in and out variants are separate properties,
					// and each has its own case in the switch.
					this._TransitionEasingFunction = value;
					this.OnPropertyUpdated(TransitionEasingFunctionPropertyName, oldValue, this.TransitionEasingFunction);
				}
			}
		}
		#endregion //TransitionEasingFunction

		#region TransitionDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the transition for all instances of <see cref="ISeries"/>
		/// </summary>
		/// <seealso cref="TransitionInDuration"/>
		/// <seealso cref="TransitionOutDuration"/>
		public System.TimeSpan TransitionDuration
		{ 
			get
			{
				return this._TransitionDuration; 
			}
			set
			{
                var oldValue = this.TransitionDuration;
				if (value != oldValue)
				{
					// The general duration is stored separately from the in and out durations.
					// Setting this does not change TransitionInDuration or TransitionOutDuration.
					this._TransitionDuration = value;
					this.OnPropertyUpdated(TransitionDurationPropertyName, oldValue, this.TransitionDuration);
				}
			}
		}
		#endregion //TransitionDuration

		#region SelectionTransitionDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the selection transition.
		/// </summary>
		public System.TimeSpan SelectionTransitionDuration
		{ 
			get
			{
				return this._SelectionTransitionDuration; 
			}
			set
			{
                var oldValue = this.SelectionTransitionDuration;
				if (value != oldValue)
				{
					// This raises an update, but the switch has no case for it, so nothing is
					// forwarded from this file.
					this._SelectionTransitionDuration = value;
					this.OnPropertyUpdated(SelectionTransitionDurationPropertyName, oldValue, this.SelectionTransitionDuration);
				}
			}
		}
		#endregion //SelectionTransitionDuration

		#region FocusTransitionDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the focus transition.
		/// </summary>
		public System.TimeSpan FocusTransitionDuration
		{ 
			get
			{
				return this._FocusTransitionDuration; 
			}
			set
			{
                var oldValue = this.FocusTransitionDuration;
				if (value != oldValue)
				{
					this._FocusTransitionDuration = value;
					this.OnPropertyUpdated(FocusTransitionDurationPropertyName, oldValue, this.FocusTransitionDuration);
				}
			}
		}
		#endregion //FocusTransitionDuration

		#region HighlightingTransitionDuration

		/// <summary>
		/// Gets or sets the <see cref="TimeSpan"/> of the highlighting transition.
		/// </summary>
		public System.TimeSpan HighlightingTransitionDuration
		{ 
			get
			{
				return this._HighlightingTransitionDuration; 
			}
			set
			{
                var oldValue = this.HighlightingTransitionDuration;
				if (value != oldValue)
				{
					this._HighlightingTransitionDuration = value;
					this.OnPropertyUpdated(HighlightingTransitionDurationPropertyName, oldValue, this.HighlightingTransitionDuration);
				}
			}
		}
		#endregion //HighlightingTransitionDuration

		#region TitleFontFamily

		/// <summary>
		/// Returns or sets the font settings of the chart's title as a <see cref="System.Windows.Media.FontFamily"/> object.
		/// </summary>
		public System.Windows.Media.FontFamily TitleFontFamily
		{ 
			get
			{
				return this._TitleFontFamily; 
			}
			set
			{
                var oldValue = this.TitleFontFamily;
				if (value != oldValue)
				{
					this._TitleFontFamily = value;
					this.OnPropertyUpdated(TitleFontFamilyPropertyName, oldValue, this.TitleFontFamily);
				}
			}
		}
		#endregion //TitleFontFamily

		#region TitleFontSize

		/// <summary>
		/// Returns or sets the font settings of the chart's title.
		/// </summary>
		public double TitleFontSize
		{ 
			get
			{
				return this._TitleFontSize; 
			}
			set
			{
                var oldValue = this.TitleFontSize;
				// Doubles compare with !=, so a NaN value always counts as a change. Every
				// assignment of NaN raises an update.
				if (value != oldValue)
				{
					this._TitleFontSize = value;
					this.OnPropertyUpdated(TitleFontSizePropertyName, oldValue, this.TitleFontSize);
				}
			}
		}
		#endregion //TitleFontSize

		#region TitleFontStretch

		/// <summary>
		/// Returns or sets the font settings of the chart's title.
		/// </summary>
		public System.Windows.FontStretch TitleFontStretch
		{ 
			get
			{
				return this._TitleFontStretch; 
			}
			set
			{
                var oldValue = this.TitleFontStretch;
				if (value != oldValue)
				{
					this._TitleFontStretch = value;
					this.OnPropertyUpdated(TitleFontStretchPropertyName, oldValue, this.TitleFontStretch);
				}
			}
		}
		#endregion //TitleFontStretch

		#region TitleFontStyle

		/// <summary>
		/// Returns or sets the font settings of the chart's title.
		/// </summary>
		public System.Windows.FontStyle TitleFontStyle
		{ 
			get
			{
				return this._TitleFontStyle; 
			}
			set
			{
                var oldValue = this.TitleFontStyle;
				if (value != oldValue)
				{
					this._TitleFontStyle = value;
					this.OnPropertyUpdated(TitleFontStylePropertyName, oldValue, this.TitleFontStyle);
				}
			}
		}
		#endregion //TitleFontStyle

		#region TitleFontWeight

		/// <summary>
		/// Returns or sets the font settings of the chart's title.
		/// </summary>
		public System.Windows.FontWeight TitleFontWeight
		{ 
			get
			{
				return this._TitleFontWeight; 
			}
			set
			{
                var oldValue = this.TitleFontWeight;
				if (value != oldValue)
				{
					this._TitleFontWeight = value;
					this.OnPropertyUpdated(TitleFontWeightPropertyName, oldValue, this.TitleFontWeight);
				}
			}
		}
		#endregion //TitleFontWeight

		#region TitleMargin

		/// <summary>
		/// Returns or sets the margin of the chart's title.
		/// </summary>
		public System.Windows.Thickness TitleMargin
		{ 
			get
			{
				return this._TitleMargin; 
			}
			set
			{
                var oldValue = this.TitleMargin;
				// Thickness compares by value. Changing only one side still raises the update.
				if (value != oldValue)
				{
					this._TitleMargin = value;
					this.OnPropertyUpdated(TitleMarginPropertyName, oldValue, this.TitleMargin);
				}
			}
		}
		#endregion //TitleMargin

		#region SubtitleFontFamily

		/// <summary>
		/// Returns or sets the font settings of the chart's subtitle as a <see cref="System.Windows.Media.FontFamily"/> object.
		/// </summary>
		public System.Windows.Media.FontFamily SubtitleFontFamily
		{ 
			get
			{
				return this._SubtitleFontFamily; 
			}
			set
			{
                var oldValue = this.SubtitleFontFamily;
				if (value != oldValue)
				{
					this._SubtitleFontFamily = value;
					this.OnPropertyUpdated(SubtitleFontFamilyPropertyName, oldValue, this.SubtitleFontFamily);
				}
			}
		}
		#endregion //SubtitleFontFamily

		#region SubtitleFontSize

		/// <summary>
		/// Returns or sets the font settings of the chart's subtitle.
		/// </summary>
		public double SubtitleFontSize
		{ 
			get
			{
				return this._SubtitleFontSize; 
			}
			set
			{
                var oldValue = this.SubtitleFontSize;
				if (value != oldValue)
				{
					this._SubtitleFontSize = value;
					this.OnPropertyUpdated(SubtitleFontSizePropertyName, oldValue, this.SubtitleFontSize);
				}
			}
		}
		#endregion //SubtitleFontSize

		#region SubtitleFontStretch

		/// <summary>
		/// Returns or sets the font settings of the chart's subtitle.
		/// </summary>
		public System.Windows.FontStretch SubtitleFontStretch
		{ 
			get
			{
				return this._SubtitleFontStretch; 
			}
			set
			{
                var oldValue = this.SubtitleFontStretch;
				if (value != oldValue)
				{
					this._SubtitleFontStretch = value;
					this.OnPropertyUpdated(SubtitleFontStretchPropertyName, oldValue, this.SubtitleFontStretch);
				}
			}
		}
		#endregion //SubtitleFontStretch

		#region SubtitleFontStyle

		/// <summary>
		/// Returns or sets the font settings of the chart's subtitle.
		/// </summary>
		public System.Windows.FontStyle SubtitleFontStyle
		{ 
			get
			{
				return this._SubtitleFontStyle; 
			}
			set
			{
                var oldValue = this.SubtitleFontStyle;
				if (value != oldValue)
				{
					this._SubtitleFontStyle = value;
					this.OnPropertyUpdated(SubtitleFontStylePropertyName, oldValue, this.SubtitleFontStyle);
				}
			}
		}
		#endregion //SubtitleFontStyle

		#region SubtitleFontWeight

		/// <summary>
		/// Returns or sets the font settings of the chart's subtitle.
		/// </summary>
		public System.Windows.FontWeight SubtitleFontWeight
		{ 
			get
			{
				return this._SubtitleFontWeight; 
			}
			set
			{
                var oldValue = this.SubtitleFontWeight;
				if (value != oldValue)
				{
					this._SubtitleFontWeight = value;
					this.OnPropertyUpdated(SubtitleFontWeightPropertyName, oldValue, this.SubtitleFontWeight);
				}
			}
		}
		#endregion //SubtitleFontWeight

		#region SubtitleMargin

		/// <summary>
		/// Returns or sets the margin of the chart's subtitle.
		/// </summary>
		public System.Windows.Thickness SubtitleMargin
		{ 
			get
			{
				return this._SubtitleMargin; 
			}
			set
			{
                var oldValue = this.SubtitleMargin;
				if (value != oldValue)
				{
					this._SubtitleMargin = value;
					this.OnPropertyUpdated(SubtitleMarginPropertyName, oldValue, this.SubtitleMargin);
				}
			}
		}
		#endregion //SubtitleMargin

		#region SubtitleForeground

		/// <summary>
		/// Gets or sets the brush to use in the rendering of subtitle text.
		/// </summary>
		public System.Windows.Media.Brush SubtitleForeground
		{ 
			get
			{
				return this._SubtitleForeground; 
			}
			set
			{
                var oldValue = this.SubtitleForeground;
				if (value != oldValue)
				{
					this._SubtitleForeground = value;
					this.OnPropertyUpdated(SubtitleForegroundPropertyName, oldValue, this.SubtitleForeground);
				}
			}
		}
		#endregion //SubtitleForeground

		#region ToolTips

		/// <summary>
		/// Gets or Sets a collection of item templates to use to tooltip data bound items.
		/// </summary>
		public System.Collections.IList ToolTips
		{ 
			get
			{
				return this._ToolTips; 
			}
			set
			{
                var oldValue = this.ToolTips;
				// Only replacing the list triggers a reassignment. Adding to or removing from the
				// current list does not notify, so series keep their old tooltips.
				if (value != oldValue)
				{
					this._ToolTips = value;
					this.OnPropertyUpdated(ToolTipsPropertyName, oldValue, this.ToolTips);
				}
			}
		}
		#endregion //ToolTips

		#endregion // Properties
	}
}
