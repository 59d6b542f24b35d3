using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.Controls;
using System.ComponentModel;
using Synetors.Windows;
namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Legend that displays a compilation of data for actively plotted data series.
	/// </summary>
	public partial class XamDataLegend : Control, INotifyPropertyChanged, IDataLegend
	{
		#region implementation

		#region Internal Properties

		internal DataLegendView View { get; set; }
		/// <summary>
		/// Creates a fresh View bound to this legend. It does not assign View; the caller must
		/// store the result.
		/// </summary>
		internal DataLegendView CreateView()
		{
			return new DataLegendView(this);
		}
		/// <summary>
		/// Bounds from the last arrange pass, in the legend's local coordinates.
		/// </summary>
		internal Rect Viewport { get; set; }

		#endregion  // Internal Properties

		#region Public Methods

		/// <summary>
		/// Forces a content refresh and re-layout.
		/// </summary>
		public void Flush()
		{
			if (_content != null && (_content.Width == 0 && _content.Height == 0))
			{
				// is the content hasn't been laid out yet, we will have to wait until arrange is completed to show content.
				// otherwise we'll flush the content clean beyond the measured size of this control which will invalidate measurement
				// causing it to always measure to 0,0
				return;
			}
			// This assumes View has been set. Unlike QueueRefresh, this call has no null check on
			// View.
			this.View.Flush();
		}

		#endregion  // Public Methods

		#region Protected Methods

		/// <summary>
		/// Executes when the default template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			// The base template is applied first so that template children exist before the View
			// looks them up.
			base.OnApplyTemplate();
			// The View gets a lookup delegate rather than the parts themselves, so it decides
			// which named template children it needs.
			this.View.OnTemplateProvided(n => this.GetTemplateChild(n));
		}

		#endregion  // Protected Methods

		#region Private Methods

		#region UIElement methods

		/// <summary>
		/// Provides the behavior for the Measure pass of layout. Classes can override this method to define their own Measure pass behavior.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method is typically overriden in a derived class in order to handle the size provided by the parent of an element.
		/// </para>
		/// </remarks>
		/// <param name="constraint">The available size that the parent element can give to the child element.</param>
		/// <returns>The size that this object determines it needs during layout, based on its calculations of child object allotted sizes.</returns>
		protected override Size MeasureOverride( Size constraint )
		{
			// The base result is discarded. The desired size comes only from the legend's own
			// content and does not depend on the constraint, so the legend may ask for more than
			// the parent offers.
			Size baseSize = base.MeasureOverride( constraint );

			return this.GetDesiredSize();
		}

		/// <summary>
		/// Provides the behavior for the Arrange pass of layout. Classes can override this method to define their own Arrange pass behavior.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This method is typically overriden in a derived class in order to handle arranging the element within the region.
		/// </para>
		/// </remarks>
		/// <param name="arrangeBounds">The computed size that is used to determine the final size of the parent element.</param>
		/// <returns>The final size that the element should use to arrange itself and its children.</returns>
		protected override Size ArrangeOverride( Size arrangeBounds )
		{
			Size baseResult = base.ArrangeOverride( arrangeBounds );

			// An empty arrange result is kept as Rect.Empty instead of a zero-sized rect at the
			// origin, so the two cases stay distinguishable.
			if (baseResult.IsEmpty)
				this.Viewport = Rect.Empty;
			else
				this.Viewport = new Rect(0, 0, baseResult.Width, baseResult.Height);

			return baseResult;
		}

		#endregion //UIElement members

		#region FrameworkElement methods follow

		/// <summary>
		/// Results from a recent change to the content
		/// </summary>
		internal void QueueRefresh()
		{
			// if we are already queued then we don't need to do anything
			if (this._refreshQueued)
				return;

			// With no View the flag stays false, so a later call will try again. Otherwise the
			// flag holds whatever View.QueueRefresh reports, so a refresh the View declined is not
			// recorded as queued.
			if (this.View != null)
				this._refreshQueued = this.View.QueueRefresh();
		}

		/// <summary>
		/// Measure-time guarantee that content exists. If no refresh is queued and content already
		/// exists, nothing is rebuilt and the existing content is reused. If content is missing, a
		/// refresh is queued and the content is then updated right away. If a refresh was already
		/// queued, the content is updated now instead of waiting for it. This way the size returned
		/// during measure never comes from stale or absent content.
		/// </summary>
		private void EnsureContentUpdated()
		{
			if (!this._refreshQueued)
			{
				if (_content == null)
				{
					// When the legend is requested to calculate its desired size we need to 
					// make sure our content has been updated.
					//
					this.QueueRefresh();
				}
				else
					return;
			}

			// Reached either when a refresh was already pending or when one was just queued for
			// missing content. The update runs synchronously so that GetDesiredSize reads the
			// content this call produced.
			this.UpdateContent();
		}

		/// <summary>
		/// Gets the desired size of the legend.
		/// </summary>
		[JAVAClientName("ResolveDesiredSize")]
		[KotlinClientName("ResolveDesiredSize")]
		internal Size GetDesiredSize()
		{
			this.EnsureContentUpdated();

			// Content that could not be produced measures as 0,0 rather than failing.
			if (_content == null)
				return new Size();

			// The content's Width and Height are used as they stand, so a legend whose content is
			// 120 by 40 always requests exactly 120 by 40.
			return new Size(_content.Width, _content.Height);
		}

		#endregion FrameworkElement methods follow

		#endregion Private Methods
		#region IDataLegend
		/// <summary>
		/// Sets a display option by its property name. Names not listed are ignored without any
		/// error. Each value is unboxed or cast to the exact property type, so a value of the wrong
		/// type throws InvalidCastException. For example, a boxed int passed for a font size, which
		/// expects a double, will throw. A null passed for a value-type option such as bool,
		/// double, Thickness or an enum throws NullReferenceException on unboxing.
		/// </summary>
		void IDataLegend.UpdatePropertyByName(string propertyName, object value)
		{
			switch (propertyName)
			{
				case "IsEmbeddedInDataTooltip":
					this.IsEmbeddedInDataTooltip = (bool)value;
					break;
				case "IncludedSeries":
					// The array is assigned without copying it.
					this.IncludedSeries = (string[])value;
					break;
				case "ExcludedSeries":
					this.ExcludedSeries = (string[])value;
					break;
				case "IncludedColumns":
					this.IncludedColumns = (string[])value;
					break;
				case "ExcludedColumns":
					this.ExcludedColumns = (string[])value;
					break;
				case "ValueFormatAbbreviation":
					this.ValueFormatAbbreviation = (DataAbbreviationMode)value;
					break;
				case "ValueFormatMaxFractions":
					// No range checks are made on the fraction counts here. Any minimum/maximum
					// consistency is left to the property itself.
					this.ValueFormatMaxFractions = (int)value;
					break;
				case "ValueFormatMinFractions":
					this.ValueFormatMinFractions = (int)value;
					break;
				case "ValueFormatMode":
					this.ValueFormatMode = (DataLegendValueMode)value;
					break;
				case "ValueFormatCulture":
					this.ValueFormatCulture = (string)value;
					break;
				case "ValueFormatUseGrouping":
					this.ValueFormatUseGrouping = (bool)value;
					break;
				case "ValueFormatString":
					this.ValueFormatString = (string)value;
					break;
				case "ValueFormatSpecifiers":
					this.ValueFormatSpecifiers = (object[])value;
					break;
				case "ValueRowMargin":
					this.ValueRowMargin = (Thickness)value;
					break;
				case "ValueRowVisible":
					this.ValueRowVisible = (bool)value;
					break;
				case "ValueTextWhenMissingData":
					this.ValueTextWhenMissingData = (string)value;
					break;
				case "ValueTextUseSeriesColors":
					this.ValueTextUseSeriesColors = (bool)value;
					break;
				case "ValueTextMargin":
					this.ValueTextMargin = (Thickness)value;
					break;
				case "ValueTextColor":
					this.ValueTextColor = (Brush)value;
					break;
				case "ValueTextFontFamily":
					this.ValueTextFontFamily = (FontFamily)value;
					break;
				case "ValueTextFontSize":
					this.ValueTextFontSize = (double)value;
					break;
				case "ValueTextFontStretch":
					this.ValueTextFontStretch = (FontStretch)value;
					break;
				case "ValueTextFontStyle":
					this.ValueTextFontStyle = (FontStyle)value;
					break;
				case "ValueTextFontWeight":
					this.ValueTextFontWeight = (FontWeight)value;
					break;
				case "HeaderFormatString":
					this.HeaderFormatString = (string)value;
					break;
				case "HeaderFormatSpecifiers":
					this.HeaderFormatSpecifiers = (object[])value;
					break;
				case "HeaderFormatCulture":
					this.HeaderFormatCulture = (string)value;
					break;
				case "HeaderFormatDate":
					this.HeaderFormatDate = (DataLegendHeaderDateMode)value;
					break;
				case "HeaderFormatTime":
					this.HeaderFormatTime = (DataLegendHeaderTimeMode)value;
					break;
				case "HeaderText":
					this.HeaderText = (string)value;
					break;
				case "HeaderTextColor":
					this.HeaderTextColor = (Brush)value;
					break;
				case "HeaderTextMargin":
					this.HeaderTextMargin = (Thickness)value;
					break;
				case "HeaderRowMargin":
					this.HeaderRowMargin = (Thickness)value;
					break;
				case "HeaderRowVisible":
					this.HeaderRowVisible = (bool)value;
					break;
				case "HeaderTextFontFamily":
					this.HeaderTextFontFamily = (FontFamily)value;
					break;
				case "HeaderTextFontSize":
					this.HeaderTextFontSize = (double)value;
					break;
				case "HeaderTextFontStretch":
					this.HeaderTextFontStretch = (FontStretch)value;
					break;
				case "HeaderTextFontStyle":
					this.HeaderTextFontStyle = (FontStyle)value;
					break;
				case "HeaderTextFontWeight":
					this.HeaderTextFontWeight = (FontWeight)value;
					break;
				case "GroupTextColor":
					this.GroupTextColor = (Brush)value;
					break;
				case "GroupTextMargin":
					this.GroupTextMargin = (Thickness)value;
					break;
				case "GroupRowMargin":
					this.GroupRowMargin = (Thickness)value;
					break;
				case "GroupRowVisible":
					this.GroupRowVisible = (bool)value;
					break;
				case "GroupTextFontFamily":
					this.GroupTextFontFamily = (FontFamily)value;
					break;
				case "GroupTextFontSize":
					this.GroupTextFontSize = (double)value;
					break;
				case "GroupTextFontStretch":
					this.GroupTextFontStretch = (FontStretch)value;
					break;
				case "GroupTextFontStyle":
					this.GroupTextFontStyle = (FontStyle)value;
					break;
				case "GroupTextFontWeight":
					this.GroupTextFontWeight = (FontWeight)value;
					break;
				case "SummaryTitleTextColor":
					this.SummaryTitleTextColor = (Brush)value;
					break;
				case "SummaryTitleTextFontFamily":
					this.SummaryTitleTextFontFamily = (FontFamily)value;
					break;
				case "SummaryTitleTextFontSize":
					this.SummaryTitleTextFontSize = (double)value;
					break;
				case "SummaryTitleTextFontStretch":
					this.SummaryTitleTextFontStretch = (FontStretch)value;
					break;
				case "SummaryTitleTextFontStyle":
					this.SummaryTitleTextFontStyle = (FontStyle)value;
					break;
				case "SummaryTitleTextFontWeight":
					this.SummaryTitleTextFontWeight = (FontWeight)value;
					break;
				case "SummaryType":
					this.SummaryType = (DataLegendSummaryType)value;
					break;
				case "SummaryTitleText":
					this.SummaryTitleText = (string)value;
					break;
				case "SummaryTitleTextMargin":
					this.SummaryTitleTextMargin = (Thickness)value;
					break;
				case "SummaryRowMargin":
					this.SummaryRowMargin = (Thickness)value;
					break;
				case "SummaryValueTextColor":
					this.SummaryValueTextColor = (Brush)value;
					break;
				case "SummaryValueTextFontFamily":
					this.SummaryValueTextFontFamily = (FontFamily)value;
					break;
				case "SummaryValueTextFontSize":
					this.SummaryValueTextFontSize = (double)value;
					break;
				case "SummaryValueTextFontStretch":
					this.SummaryValueTextFontStretch = (FontStretch)value;
					break;
				case "SummaryValueTextFontStyle":
					this.SummaryValueTextFontStyle = (FontStyle)value;
					break;
				case "SummaryValueTextFontWeight":
					this.SummaryValueTextFontWeight = (FontWeight)value;
					break;
				case "SummaryLabelText":
					this.SummaryLabelText = (string)value;
					break;
				case "SummaryLabelTextColor":
					this.SummaryLabelTextColor = (Brush)value;
					break;
				case "SummaryLabelTextFontFamily":
					this.SummaryLabelTextFontFamily = (FontFamily)value;
					break;
				case "SummaryLabelTextFontSize":
					this.SummaryLabelTextFontSize = (double)value;
					break;
				case "SummaryLabelTextFontStretch":
					this.SummaryLabelTextFontStretch = (FontStretch)value;
					break;
				case "SummaryLabelTextFontStyle":
					this.SummaryLabelTextFontStyle = (FontStyle)value;
					break;
				case "SummaryLabelTextFontWeight":
					this.SummaryLabelTextFontWeight = (FontWeight)value;
					break;
				case "SummaryUnitsText":
					this.SummaryUnitsText = (string)value;
					break;
				case "SummaryUnitsTextColor":
					this.SummaryUnitsTextColor = (Brush)value;
					break;
				case "SummaryUnitsTextFontFamily":
					this.SummaryUnitsTextFontFamily = (FontFamily)value;
					break;
				case "SummaryUnitsTextFontSize":
					this.SummaryUnitsTextFontSize = (double)value;
					break;
				case "SummaryUnitsTextFontStretch":
					this.SummaryUnitsTextFontStretch = (FontStretch)value;
					break;
				case "SummaryUnitsTextFontStyle":
					this.SummaryUnitsTextFontStyle = (FontStyle)value;
					break;
				case "SummaryUnitsTextFontWeight":
					this.SummaryUnitsTextFontWeight = (FontWeight)value;
					break;
				case "BadgeMargin":
					this.BadgeMargin = (Thickness)value;
					break;
				case "BadgeShape":
					this.BadgeShape = (LegendItemBadgeShape)value;
					break;
				case "UnitsDisplayMode":
					this.UnitsDisplayMode = (DataLegendUnitsMode)value;
					break;
				case "UnitsText":
					this.UnitsText = (string)value;
					break;
				case "UnitsTextColor":
					this.UnitsTextColor = (Brush)value;
					break;
				case "UnitsTextMargin":
					this.UnitsTextMargin = (Thickness)value;
					break;
				case "UnitsTextFontFamily":
					this.UnitsTextFontFamily = (FontFamily)value;
					break;
				case "UnitsTextFontSize":
					this.UnitsTextFontSize = (double)value;
					break;
				case "UnitsTextFontStretch":
					this.UnitsTextFontStretch = (FontStretch)value;
					break;
				case "UnitsTextFontStyle":
					this.UnitsTextFontStyle = (FontStyle)value;
					break;
				case "UnitsTextFontWeight":
					this.UnitsTextFontWeight = (FontWeight)value;
					break;
				case "TitleTextMargin":
					this.TitleTextMargin = (Thickness)value;
					break;
				case "TitleTextColor":
					this.TitleTextColor = (Brush)value;
					break;
				case "TitleTextFontFamily":
					this.TitleTextFontFamily = (FontFamily)value;
					break;
				case "TitleTextFontSize":
					this.TitleTextFontSize = (double)value;
					break;
				case "TitleTextFontStretch":
					this.TitleTextFontStretch = (FontStretch)value;
					break;
				case "TitleTextFontStyle":
					this.TitleTextFontStyle = (FontStyle)value;
					break;
				case "TitleTextFontWeight":
					this.TitleTextFontWeight = (FontWeight)value;
					break;
				case "LabelDisplayMode":
					this.LabelDisplayMode = (DataLegendLabelMode)value;
					break;
				case "LabelTextColor":
					this.LabelTextColor = (Brush)value;
					break;
				case "LabelTextMargin":
					// The flag is set before the margin is assigned. Any logic that runs as the
					// margin changes therefore already sees the margin as user-chosen rather than
					// a default. No other option in this switch records that it was set
					// explicitly.
					this.IsUserSetLabelTextMargin = true;
					this.LabelTextMargin = (Thickness)value;
					break;
				case "LayoutMode":
					this.LayoutMode = (DataLegendLayoutMode)value;
					break;
				case "LabelTextFontFamily":
					this.LabelTextFontFamily = (FontFamily)value;
					break;
				case "LabelTextFontSize":
					this.LabelTextFontSize = (double)value;
					break;
				case "LabelTextFontStretch":
					this.LabelTextFontStretch = (FontStretch)value;
					break;
				case "LabelTextFontStyle":
					this.LabelTextFontStyle = (FontStyle)value;
					break;
				case "LabelTextFontWeight":
					this.LabelTextFontWeight = (FontWeight)value;
					break;
			}
		}
		#endregion
		#endregion
	}
}
