using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Media;
using Synetors;
using Synetors.Controls;
using Synetors.Controls.Charts;
using Synetors.Controls.DataSource;
using Synetors.Controls.Toolbar;

namespace Synetors.Controls.Charts
{
	internal abstract partial class DomainChart : IWidgetInternalObject, INotifyPropertyChanged, IDataLegendTarget, IToolbarTarget, IDomainChartLike
	{
		/// <summary>
		/// Properties whose names end in "TextStyle" are split into four font properties instead of
		/// being stored as they are. A value that is not a FontInfo is dropped, and the early
		/// return means the style itself is never stored either.
		/// </summary>
		private void OnDataToolTipPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			if (propertyName.EndsWith("TextStyle"))
			{
				if (newValue is FontInfo)
				{
					// Missing font parts fall back to Verdana, normal weight and normal style, so
					// the tooltip always receives all four values.
					double fontSize = FontUtil.GetFontSize(newValue as FontInfo);
					FontFamily fontFamily = FontUtil.GetFontFamily(newValue as FontInfo, "Verdana");
					FontWeight fontWeight = FontUtil.GetFontWeight(newValue as FontInfo, FontWeights.Normal);
					FontStyle fontStyle = FontUtil.GetFontStyle(newValue as FontInfo, FontStyles.Normal);

					// Builds the base name for the four font properties. For example,
					// "DataToolTipTitleTextStyle" becomes "DataToolTipTitleText", which yields
					// "DataToolTipTitleTextFontSize", "DataToolTipTitleTextFontStyle" and so on.
					string propBaseName = propertyName.Replace("TextStyle", "Text");
					ApplyDataTooltipProperty(propBaseName + "FontSize", fontSize);
					ApplyDataTooltipProperty(propBaseName + "FontStyle", fontStyle);
					ApplyDataTooltipProperty(propBaseName + "FontFamily", fontFamily);
					ApplyDataTooltipProperty(propBaseName + "FontWeight", fontWeight);
				}
				return;
			}
			ApplyDataTooltipProperty(propertyName, newValue);
		}

		/// <summary>
		/// Records an overlay value and pushes every recorded overlay to each data tooltip
		/// annotation layer. The list keeps the order in which names were first seen, and the
		/// dictionary keeps the latest value for each name. A repeated name updates its value but
		/// keeps its original position.
		/// </summary>
		private void ApplyDataTooltipProperty(string propertyName, object propValue)
		{
			// The list and the dictionary must hold the same keys. Add new names to both here,
			// because ApplyDataTooltipOverlays walks the list and indexes the dictionary with each
			// entry.
			if (!_dataToolTipOverlays.ContainsKey(propertyName))
			{
				_dataToolTipOverlaysList.Add(propertyName);
				_dataToolTipOverlays.Add(propertyName, propValue);
			}
			else
			{
				_dataToolTipOverlays[propertyName] = propValue;
			}
			// All overlays are reapplied, not just the changed one, so a layer that is updated
			// here ends up with the full accumulated set.
			this.ForEachAnnotationLayer(l =>
			{
				if (this.AnnotationLayerProxy.IsDataToolTipLayer(l))
				{
					this.ApplyDataTooltipOverlays(l);
				}
			});
		}

		/// <summary>
		/// Replays every stored overlay onto one tooltip layer, in first-seen order.
		/// </summary>
		private void ApplyDataTooltipOverlays(Series l)
		{
			for (int i = 0; i < _dataToolTipOverlaysList.Count; i++)
			{
				string propName = _dataToolTipOverlaysList[i];
				object propValue = _dataToolTipOverlays[propName];
				// The layer expects names without the "DataToolTip" prefix. For example,
				// "DataToolTipTitleTextFontSize" is passed on as "TitleTextFontSize". Names
				// without the prefix are passed through unchanged.
				if (propName.StartsWith("DataToolTip"))
				{
					propName = propName.Substring("DataToolTip".Length);
				}

				this.AnnotationLayerProxy.UpdateDataToolTipPropertyByName(l, propName, propValue);
			}
		}



		[UnownedAttribute]
		private void OnMarkerTypesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Markers are reapplied to every data series with its index, because marker types are
			// picked per series position.
			this.ForEachDataSeries((series, i) =>
			{
				this.ApplyMarkers(series, i);
			});
		}

		[UnownedAttribute]
		private void OnValueModesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// A change in value modes requires the series to be rebuilt from the data adapter, so
			// the work is queued rather than run inline. IsRepopulatingSeries is passed by
			// reference to QueueWork.
			this.QueueWork(DoRepopulateSeriesFromDataAdapter, ref IsRepopulatingSeries);
		}

		[UnownedAttribute]
		internal void OnDataSourcePropertiesRequestedChanged(object sender, DataSourcePropertiesRequestedChangedEventArgs args)
		{
			this.UpdateIncludedProperties();
		}

		/// <summary>
		/// Copies the properties requested by an IDataSource into IncludedProperties. Any other
		/// kind of source, or a null source, leaves IncludedProperties untouched.
		/// </summary>
		private void UpdateIncludedProperties()
		{
			if (this.ActualItemsSource == null)
				return;

			if (!(this.ActualItemsSource is IDataSource))
				return;

			var dataSource = this.ActualItemsSource as IDataSource;
			this.IncludedProperties = dataSource.PropertiesRequested;
		}


		[UnownedAttribute]
		private void OnTrendLineTypesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Trend line types change the set of series, so a repopulation is queued just as for
			// value modes.
			QueueWork(DoRepopulateSeriesFromDataAdapter, ref IsRepopulatingSeries);
		}

		/// <summary>
		/// The collection of sort descriptions that should be applied to the data before they are plotted.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to sort the data prior to plotting.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection SortDescriptions
		{
			get
			{
				return this._sortDescriptions;
			}
		}

		/// <summary>
		/// The collection of sort descriptions that should be applied to the groups before they are plotted.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to sort the groups prior to plotting.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection GroupSortDescriptions
		{
			get
			{
				return this._groupSortDescriptions;
			}
		}

		/// <summary>
		/// The collection of group descriptions that should be applied to the data prior to plotting.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to group the data prior to plotting.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection GroupDescriptions
		{
			get
			{
				return this._groupDescriptions;
			}
		}

		/// <summary>
		/// The collection of filters that should be applied to the data before they are plotted in the chart
		/// </summary>
		[JsonAPITreatAsCollection]
		[BlazorAlwaysWriteback]
		[WidgetDependencyProperty(false)]
		public FilterExpressionCollection FilterExpressions
		{
			get
			{
				return this._filterExpressions;
			}
		}

		/// <summary>
		/// The collection of filters that should be applied to the data before are found by the chart.
		/// </summary>
		[JsonAPITreatAsCollection]
		[BlazorAlwaysWriteback]
		[WidgetDependencyProperty(false)]
		public FilterExpressionCollection HighlightFilterExpressions
		{
			get
			{
				return this._highlightFilterExpressions;
			}
		}

		/// <summary>
		/// The collection of summary descriptions that should be used when performin summaries in the series.
		/// </summary>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSummaryDescriptionCollection SummaryDescriptions
		{
			get
			{
				return this._summaryDescriptions;
			}
		}

		/// <summary>
		/// Gets/sets the selection mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property represents the selection mode of series in XamDomainChart.</para>
		/// </remarks>
		/// <seealso cref="SelectionBehavior"/>
		[WidgetDefaultString("auto")]
		public SeriesSelectionMode SelectionMode
		{
			get
			{
				return this._selectionMode;
			}
			set
			{
				// The field is assigned before the comparison, and a notification is raised only
				// when the value actually differs.
				SeriesSelectionMode oldValue = this._selectionMode;
				this._selectionMode = value;
				if (oldValue != this._selectionMode)
				{
					// OnPropertyUpdated receives both values so that handlers can react to the
					// transition.
					this.OnPropertyUpdated(SelectionModePropertyName, oldValue, this._selectionMode);
				}
			}
		}

		/// <summary>
		/// Gets/sets the focus mode.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property represents the focus mode of series in XamDomainChart.</para>
		/// </remarks>
		/// <seealso cref="SelectionBehavior"/>
		[WidgetDefaultString("auto")]
		public SeriesSelectionMode FocusMode
		{
			get
			{
				return this._focusMode;
			}
			set
			{
				SeriesSelectionMode oldValue = this._focusMode;
				this._focusMode = value;
				if (oldValue != this._focusMode)
				{
					this.OnPropertyUpdated(FocusModePropertyName, oldValue, this._focusMode);
				}
			}
		}

		/// <summary>
		/// Gets/sets the selection color.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property represents the selection color of series in XamDomainChart.</para>
		/// </remarks>
		/// <seealso cref="SelectionMode"/>
		public Brush SelectionBrush
		{
			get
			{
				return this._SelectionBrush;
			}
			set
			{
				Brush oldValue = this._SelectionBrush;
				this._SelectionBrush = value;
				// Brushes are compared by reference. Assigning an equal but distinct brush still
				// raises a notification.
				if (oldValue != this._SelectionBrush)
				{
					this.OnPropertyUpdated(SelectionBrushPropertyName, oldValue, this._SelectionBrush);
				}
			}
		}

		/// <summary>
		/// Gets/sets the focus color.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property represents the focus color of series in XamDomainChart.</para>
		/// </remarks>
		/// <seealso cref="FocusMode"/>
		public Brush FocusBrush
		{
			get
			{
				return this._FocusBrush;
			}
			set
			{
				Brush oldValue = this._FocusBrush;
				this._FocusBrush = value;
				if (oldValue != this._FocusBrush)
				{
					this.OnPropertyUpdated(FocusBrushPropertyName, oldValue, this._FocusBrush);
				}
			}
		}

		/// <summary>
		/// Gets/sets selection behavior on mouse hover.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property represents the SelectionBehavior of series in XamDomainChart.</para>
		/// </remarks>
		/// <seealso cref="SelectionMode"/>
		[WidgetDefaultString("auto")]
		public SeriesSelectionBehavior SelectionBehavior
		{
			get
			{
				return this._selectionBehavior;
			}
			set
			{
				SeriesSelectionBehavior oldValue = this._selectionBehavior;
				this._selectionBehavior = value;
				if (oldValue != this._selectionBehavior)
				{
					this.OnPropertyUpdated(SelectionBehaviorPropertyName, oldValue, this._selectionBehavior);
				}
			}
		}

		/// <summary>
		/// Returns a collection of currently selected items in the series
		/// </summary>
		/// <remarks>
		/// <para class="body">This  read-only property returns a collection of currently selected items in the series.
		/// This collection can be used to manually select, or deselect series items. When ChartSelectedItemCollection.ItemsSource
		/// value is set and data adapter is set, the collection is monitored for changes. ChartSelectedItemCollection.ItemsSource is 
		/// the unordered collection of indexes, associated with items in the data adapter. Any time series item is selected or deselected, 
		/// this collection is updated with the appropriate index.</para>
		/// </remarks>
		[DontObfuscate]
		[TSTwoWayProperty(true, "SelectedSeriesItemsChanged", "CurrentItems", false, false)]
		[JsonAPITreatAsCollection]
		[WidgetDependencyProperty(false)]
		[BlazorAlwaysWriteback]
		public ChartSelectedItemCollection SelectedSeriesItems
		{
			get
			{
				// Once DataChart exists, its live collection is returned. Before that, the initial
				// collection holds selections made by callers.
				if (this.DataChart != null)
				{
					return this.DataChart.SelectedSeriesItems;
				}
				return this._initialSelectedSeriesItems;
			}
		}

		/// <summary>
		/// Returns a collection of currently focused items in the series
		/// </summary>
		/// <remarks>
		/// <para class="body">This  read-only property returns a collection of currently focused items in the series.
		/// This collection can be used to manually set focus, or clear focus on a series item.  When ChartSelectedItemCollection.ItemsSource
		/// value is set and data adapter is set, the collection is monitored for changes. ChartSelectedItemCollection.ItemsSource is 
		/// the unordered collection of indexes, associated with items in the data adapter. Any time series item is focused, 
		/// this collection is updated with the appropriate index.  This collection is independent of the selection collection.</para>
		/// </remarks>
		[DontObfuscate]
		[TSTwoWayProperty(true, "FocusedSeriesItemsChanged", "CurrentItems", false, false)]
		[JsonAPITreatAsCollection]
		[WidgetDependencyProperty(false)]
		[BlazorAlwaysWriteback]
		public ChartSelectedItemCollection FocusedSeriesItems
		{
			get
			{
				// Before DataChart exists, focus changes are collected in the initial collection,
				// and after that DataChart's own collection is returned. This mirrors
				// SelectedSeriesItems.
				if (this.DataChart != null)
				{
					return this.DataChart.FocusedSeriesItems;
				}
				return this._initialFocusedSeriesItems;
			}
		}

		/// <summary>
		/// A collection of initial sort descriptions that will be used for the series in this chart .
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to sort the series.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection InitialSortDescriptions
		{
			get
			{
				return _initialSortDescriptions;
			}
		}

		/// <summary>
		/// A collection of initial group sort descriptions that will be used for the series in this chart .
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to sort the series.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection InitialGroupSortDescriptions
		{
			get
			{
				return this._initialGroupSortDescriptions;
			}
		}

		/// <summary>
		/// A collection of initial group descriptions that will be used for the series in this chart .
		/// </summary>
		/// <remarks>
		/// <para class="body">This property returns the ObservableCollection of ChartSortDescriptionCollection 
		/// objects that will be used to group the series.</para>
		/// </remarks>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSortDescriptionCollection InitialGroupDescriptions
		{
			get
			{
				return this._initialGroupDescriptions;
			}
		}

		/// <summary>
		/// The collection of filters that should be applied to the data before they are plotted in the chart
		/// </summary>
		[JsonAPITreatAsCollection]
		[WidgetDependencyProperty(false)]
		public FilterExpressionCollection InitialFilterExpressions
		{
			get
			{
				return this._initialFilterExpressions;
			}
		}

		/// <summary>
		/// The collection of filters that should be applied to the data before they are plotted in the lookup layer
		/// </summary>
		[JsonAPITreatAsCollection]
		[WidgetDependencyProperty(false)]
		public FilterExpressionCollection InitialHighlightFilterExpressions
		{
			get
			{
				return this._initialHighlightFilterExpressions;
			}
		}


		/// <summary>
		/// The collection of summary descriptions that should be applied to the series in the chart.
		/// </summary>
		[WidgetDependencyProperty(false)]
		[JsonAPITreatAsCollection]
		public ChartSummaryDescriptionCollection InitialSummaryDescriptions
		{
			get
			{
				return this._initialSummaryDescriptions;
			}
		}

		/// <summary>
		/// Gets or sets the initial sort criteria for the chart as a semicolon-delimited collection of strings. Must be used carefully, as
		/// this will overwrite the current SortDescriptions collection.
		/// </summary>
		/// <remarks>
		/// If a sort criterion appears more than once, only the last one will be applied. Each subsequent added sort criteria will be appended to the SortDescriptions collection.
		/// </remarks>
		public string InitialSorts
		{
			get
			{
				return _initialSorts;
			}
			set
			{
				string oldVal = this._initialSorts;
				this._initialSorts = value;

				// Any change rebuilds the initial sort descriptions from scratch. Setting null
				// leaves the collection empty.
				if (oldVal != value)
				{
					this._initialSortDescriptions.Clear();
					if (this._initialSorts != null)
					{
						// The parser calls back once per criterion in the string. Only the
						// property and direction are kept, and the display value is ignored.
						_sortGroupParser.Parse(this._initialSorts, (prop, sortDir, display) =>
						{
							this._initialSortDescriptions.All.Add(new ChartSortDescription(prop, sortDir));
						});
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the initial sort criteria for the chart as a semicolon-delimited collection of strings. Must be used carefully, as
		/// this will overwrite the current GroupSortDescriptions collection.
		/// </summary>
		/// <remarks>
		/// If a sort criterion appears more than once, only the last one will be applied. Each subsequent added sort criteria will be appended to the GroupSortDescriptions collection.
		/// </remarks>
		public string GroupSorts
		{
			get
			{
				return this._groupSorts;
			}
			set
			{
				string oldVal = this._groupSorts;
				this._groupSorts = value;
				if (oldVal != value)
				{
					// This clears and rebuilds the initial group sort descriptions.
					this._initialGroupSortDescriptions.Clear();
					this._sortGroupParser.Parse(this._groupSorts, (prop, sortDir, display) =>
					{
						// Group sort properties are wrapped in brackets unless they already start
						// with one. For example, "Region" becomes "[Region]", while "[Region]"
						// stays as it is.
						if (!prop.StartsWith("["))
						{
							prop = "[" + prop + "]";
						}
						this._initialGroupSortDescriptions.All.Add(new ChartSortDescription(prop, sortDir));
					});
				}
			}
		}

		/// <summary>
		/// Gets or sets the initial group criteria for the chart as a semicolon-delimited collection of strings. Must be used carefully, as
		/// this will overwrite the current GroupDescriptions collection.
		/// </summary>
		/// <remarks>
		/// If a group criterion appears more than once, only the last one will be applied. Each subsequent added group criteria will be appended to the GroupDescriptions collection.
		/// </remarks>
		public string InitialGroups
		{
			get
			{
				return _initialGroups;
			}
			set
			{
				string oldVal = this._initialGroups;
				this._initialGroups = value;

				if (oldVal != value)
				{
					// Any change rebuilds the initial group descriptions. Setting null leaves them
					// empty.
					this._initialGroupDescriptions.Clear();
					if (this._initialGroups != null)
					{
						_sortGroupParser.Parse(this._initialGroups, (prop, sortDir, display) =>
						{
							this._initialGroupDescriptions.All.Add(new ChartSortDescription(prop, sortDir));
						});
					}
				}
			}
		}

		public string InitialFilter
		{
			set
			{
				string oldVal = this._initialFilter;
				this._initialFilter = value;
				// The string is stored before parsing, so the getter returns the new text even
				// when parsing fails.
				if (oldVal != value)
				{
					// The old expressions are cleared first, so a string that fails to parse
					// leaves no filter at all rather than the previous one.
					this._initialFilterExpressions.Clear();
					if (value != null)
					{
						FilterExpressionParsingResult result = FilterExpressionParsingHelper.GetFilterExpression(value);
						// Parse errors are reported through FilterStringErrorsParsing only if a
						// handler is attached. Otherwise they are dropped silently.
						if (!string.IsNullOrEmpty(result.Errors))
						{
							if (this.FilterStringErrorsParsing != null)
							{
								this.FilterStringErrorsParsing(this, new FilterStringErrorsParsingEventArgs
								{
									PropertyName = "InitialFilter",
									Errors = result.Errors,
								});
							}
							return;
						}
						// A successful parse yields one expression, and it is added as the only
						// entry.
						this._initialFilterExpressions.All.Add(result.Result);
					}
				}
			}
			get
			{
				return this._initialFilter;
			}
		}

		public string InitialHighlightFilter
		{
			set
			{
				// This follows the same rules as InitialFilter. The text is stored first, the old
				// expressions are cleared, and on a parse error the collection stays empty and the
				// event reports "InitialHighlightFilter".
				string oldVal = this._initialHighlightFilter;
				this._initialHighlightFilter = value;
				if (oldVal != value)
				{
					this._initialHighlightFilterExpressions.Clear();
					if (value != null)
					{
						FilterExpressionParsingResult result = FilterExpressionParsingHelper.GetFilterExpression(value);
						if (!string.IsNullOrEmpty(result.Errors))
						{
							if (this.FilterStringErrorsParsing != null)
							{
								this.FilterStringErrorsParsing(this, new FilterStringErrorsParsingEventArgs
								{
									PropertyName = "InitialHighlightFilter",
									Errors = result.Errors,
								});
							}
							return;
						}
						this._initialHighlightFilterExpressions.All.Add(result.Result);
					}
				}
			}
			get
			{
				return this._initialHighlightFilter;
			}
		}

		public event FilterStringErrorsParsingEventHandler FilterStringErrorsParsing;


		/// <summary>
		/// Gets or sets the initial summary criteria for the chart as a semicolon-delimited collection of strings. 
		/// Must be used carefully, as this will overwrite the current SortDescriptions collection.
		/// </summary>
		/// <remarks>
		/// If a sort criterion appears more than once, only the last one will be applied. 
		/// Each subsequent added sort criteria will be appended to the SortDescriptions collection.
		/// </remarks>
		public string InitialSummaries
		{
			get
			{
				return _initialSummaries;
			}
			set
			{
				string oldVal = this._initialSummaries;
				this._initialSummaries = value;

				// Any change rebuilds the initial summaries. Each parsed entry carries a property,
				// an operand and an alias, and the alias is kept on the description.
				if (oldVal != value)
				{
					this._initialSummaryDescriptions.Clear();
					if (this._initialSummaries != null)
					{
						_summaryParser.Parse(this._initialSummaries, (prop, op, alias) =>
						{
							this._initialSummaryDescriptions.All.Add(new ChartSummaryDescription(prop, op) { Alias = alias });
						});
					}
				}
			}
		}

		[TSSuppressWidgetMember]
		[DontObfuscate]
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[KotlinWidgetMemberName("dataSource")]
		[SwiftWidgetMemberName("dataSource")]
		[JsonAPIRefAlternate("BaseDataSource")]
		[TSWidgetMemberName("DataSource")]
		public object ItemsSource
		{
			get
			{
				return _ItemsSource;
			}
			set
			{
				// Comparison is by reference, so setting the same object again does nothing and
				// raises no notification.
				object oldValue = ItemsSource;
				if (oldValue != value)
				{
					this._ItemsSource = value;
					this.OnPropertyUpdated(ItemsSourcePropertyName, oldValue, this.ItemsSource);
				}
			}
		}


		[TSSuppressWidgetMember]
		[DontObfuscate]
		[WFWidgetMemberName("ActualDataSource")]
		[JsonAPISuppressWidgetMember]
		[TSWidgetMemberName("ActualDataSource")]
		[SwiftWidgetMemberName("actualDataSource")]
		[KotlinWidgetMemberName("actualDataSource")]
		public object ActualItemsSource
		{
			get
			{
				return _ActualItemsSource;
			}
			internal set
			{
				// Only internal code sets this value. A change in this value is one of the inputs
				// UpdateIncludedProperties reads.
				object oldValue = this.ActualItemsSource;
				if (oldValue != value)
				{
					this._ActualItemsSource = value;
					this.OnPropertyUpdated(ActualItemsSourcePropertyName, oldValue, this.ActualItemsSource);
				}
			}
		}

		[DontObfuscate]
		[WFSuppressWidgetMember]
		[JsonAPITreatAsRef]
		[JsonAPIRefAlternate("BaseDataSource")]
		[TSWidgetMemberName("highlightedDataSource")]
		[KotlinWidgetMemberName("highlightedDataSource")]
		[SwiftWidgetMemberName("highlightedDataSource")]
		public object HighlightedItemsSource
		{
			get
			{
				return _HighlightedItemsSource;
			}
			set
			{
				// Like ItemsSource, the value is stored and reported only when the reference
				// changes.
				object oldValue = HighlightedItemsSource;
				if (oldValue != value)
				{
					this._HighlightedItemsSource = value;
					this.OnPropertyUpdated(HighlightedItemsSourcePropertyName, oldValue, this.HighlightedItemsSource);
				}
			}
		}



		[TSSuppressWidgetMember]
		[DontObfuscate]
		[WFWidgetMemberName("ActualHighlightedDataSource")]
		[JsonAPISuppressWidgetMember]
		[TSWidgetMemberName("ActualHighlightedDataSource")]
		[SwiftWidgetMemberName("actualHighlightedDataSource")]
		[KotlinWidgetMemberName("actualHighlightedDataSource")]
		public object ActualHighlightedItemsSource
		{
			get
			{
				return _ActualHighlightedItemsSource;
			}
			internal set
			{
				// Only internal code sets this value, and notification fires only on a reference
				// change.
				object oldValue = ActualHighlightedItemsSource;
				if (oldValue != value)
				{
					this._ActualHighlightedItemsSource = value;
					this.OnPropertyUpdated(ActualHighlightedItemsSourcePropertyName, oldValue, this.ActualHighlightedItemsSource);
				}
			}
		}

		/// <summary>
		/// Gets or sets the item properties to include when the ItemsSource is an IEnumerable of CLR objects.
		/// </summary>
		/// <remarks>
		/// If set the collection as empty or leaves it uninitialized - no properties will
		/// be bound automatically and only mapped properties will be evaluated.
		/// </remarks>
		[TypeConverter(typeof(StringArrayConverter))]
		public string[] IncludedProperties
		{
			get
			{
				return this._includedProperties;
			}
			set
			{
				// Arrays are compared by reference. Assigning a new array with the same contents
				// still raises a notification.
				string[] oldValue = this._includedProperties;
				this._includedProperties = value;
				if (oldValue != this._includedProperties)
				{
					this.OnPropertyUpdated(IncludedPropertiesPropertyName, oldValue, this._includedProperties);
				}
			}
		}

		/// <summary>
		/// Gets or sets the item properties to exclude when the ItemsSource is an IEnumerable of CLR objects.
		/// </summary>
		/// <remarks>
		/// If set the collection as empty or leaves it uninitialized - no properties will
		/// be bound automatically and only mapped properties will be evaluated.
		/// </remarks>
		[TypeConverter(typeof(StringArrayConverter))]
		public string[] ExcludedProperties
		{
			get
			{
				return this._excludedProperties;
			}
			set
			{
				// This uses the same reference comparison as IncludedProperties.
				string[] oldValue = this._excludedProperties;
				this._excludedProperties = value;
				if (oldValue != this._excludedProperties)
				{
					this.OnPropertyUpdated(ExcludedPropertiesPropertyName, oldValue, this._excludedProperties);
				}
			}
		}

		/// <summary>
		/// Gets or sets the BrushCollection that is used to fill the data plotted in the chart.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		[WFSuppressWidgetMember]
		public BrushCollection Brushes
		{
			get
			{
				return this._Brushes;
			}
			set
			{
				// Replacing the collection notifies listeners. Changing items inside the same
				// collection does not go through this setter.
				BrushCollection oldValue = this.Brushes;
				if (value != oldValue)
				{
					this._Brushes = value;
					this.OnPropertyUpdated(BrushesPropertyName, oldValue, this.Brushes);
				}
			}
		}

		/// <summary>
		/// Gets the value of the BrushCollection that is used to outline the data plotted in the chart.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		[WFSuppressWidgetMember]
		public BrushCollection Outlines
		{
			get
			{
				return _Outlines;
			}
			set
			{
				BrushCollection oldValue = Outlines;
				if (value != oldValue)
				{
					_Outlines = value;
					this.OnPropertyUpdated(OutlinesPropertyName, oldValue, this.Outlines);
				}
			}
		}

		/// <summary>
		/// Gets the value of the BrushCollection that actually represents the displayed colors of the data plotted in the chart.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		[WFSuppressWidgetMember]
		public BrushCollection ActualBrushes
		{
			get
			{
				return _ActualBrushes;
			}
			internal set
			{
				// Only internal code sets this value, and it reflects the colours that are
				// actually displayed.
				var oldValue = this._ActualBrushes;
				if (value != oldValue)
				{
					this._ActualBrushes = value;
					this.OnPropertyUpdated(ActualBrushesPropertyName, oldValue, this.ActualBrushes);
				}
			}
		}

		/// <summary>
		/// Gets the value of the BrushCollection that actually represents the outline colors of the data plotted in the chart.
		/// </summary>
		[XamWrapperCreateDefaultValue]
		[WFSuppressWidgetMember]
		public BrushCollection ActualOutlines
		{
			get
			{
				return _ActualOutlines;
			}
			set
			{
				// This setter is public, unlike the one for ActualBrushes, and it notifies
				// listeners only on a reference change.
				BrushCollection oldValue = _ActualOutlines;
				if (value != oldValue)
				{
					_ActualOutlines = value;
					this.OnPropertyUpdated(ActualOutlinesPropertyName, oldValue, this.ActualOutlines);
				}
			}
		}


		[TSSuppressWidgetMember]
		[DontObfuscate]
		[JsonAPITreatAsRef]
		public LegendBase Legend
		{
			get
			{
				return this._Legend;
			}
			set
			{
				LegendBase oldValue = this.Legend;
				if (value != oldValue)
				{
					this._Legend = value;
					this.OnPropertyUpdated(LegendPropertyName, oldValue, this.Legend);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the user should be able to zoom and pan the chart horizontally.
		/// </summary>
		[WidgetDefaultBoolean(true)]
		public virtual bool IsHorizontalZoomEnabled
		{
			get
			{
				return this._IsHorizontalZoomEnabled;
			}
			set
			{
				bool oldValue = IsHorizontalZoomEnabled;
				if (value != oldValue)
				{
					this._IsHorizontalZoomEnabled = value; this.OnPropertyUpdated(IsHorizontalZoomEnabledPropertyName, oldValue, this.IsHorizontalZoomEnabled);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the user should be able to zoom and pan the chart vertically.
		/// </summary>
		[WidgetDefaultBooleanAttribute(true)]
		public virtual bool IsVerticalZoomEnabled
		{
			get
			{
				return this._IsVerticalZoomEnabled;
			}
			set
			{
				bool oldValue = IsVerticalZoomEnabled;
				if (value != oldValue)
				{
					this._IsVerticalZoomEnabled = value; this.OnPropertyUpdated(IsVerticalZoomEnabledPropertyName, oldValue, this.IsVerticalZoomEnabled);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to enable mock data. If there is a value here, the chart will display this value.
		/// </summary>
		[WidgetDefaultBooleanAttribute(false)]
		public virtual bool ShouldDisplayMockData
		{
			get
			{
				return _ShouldDisplayMockData;
			}
			set
			{
				bool oldValue = ShouldDisplayMockData;
				if (value != oldValue)
				{
					this._ShouldDisplayMockData = value; this.OnPropertyUpdated(ShouldDisplayMockDataPropertyName, oldValue, this.ShouldDisplayMockData);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether mock data will use skeleton style.
		/// </summary>
		[WidgetDefaultBooleanAttribute(false)]
		public virtual bool ShouldUseSkeletonStyleForMockData
		{
			get
			{
				return _ShouldUseSkeletonStyleForMockData;
			}
			set
			{
				bool oldValue = ShouldUseSkeletonStyleForMockData;
				if (value != oldValue)
				{
					this._ShouldUseSkeletonStyleForMockData = value; this.OnPropertyUpdated(ShouldUseSkeletonStyleForMockDataPropertyName, oldValue, this.ShouldUseSkeletonStyleForMockData);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the crosshairs should be moved to the closest data point when mouse hovers the chart.
		/// </summary>
		[WidgetDefaultBooleanAttribute(false)]
		public virtual bool ShouldSimulateHoverMoveCrosshairPoint
		{
			get
			{
				return _ShouldSimulateHoverMoveCrosshairPoint;
			}
			set
			{
				bool oldValue = ShouldSimulateHoverMoveCrosshairPoint;
				if (value != oldValue)
				{
					this._ShouldSimulateHoverMoveCrosshairPoint = value; this.OnPropertyUpdated(ShouldSimulateHoverMoveCrosshairPointPropertyName, oldValue, this.ShouldSimulateHoverMoveCrosshairPoint);
				}
			}
		}

		/// <summary>
		/// Gets or sets the display behavior for the values of highlighted series
		/// </summary>
		[WidgetDefaultString("hidden")]
		public virtual SeriesHighlightedValuesDisplayMode HighlightedValuesDisplayMode
		{
			get
			{
				return this._HighlightedValuesDisplayMode;
			}
			set
			{

				SeriesHighlightedValuesDisplayMode oldValue = this.HighlightedValuesDisplayMode;
				if (value != oldValue)
				{
					this._HighlightedValuesDisplayMode = value;
					OnPropertyUpdated(HighlightedValuesDisplayModePropertyName, oldValue, this.HighlightedValuesDisplayMode);
				}
			}
		}

		/// <summary>
		/// Gets/sets if highlighted series is enabled or not.
		/// </summary>
		/// <remarks><para class="body">This property indicates if the highlighted series is enabled or not.</para></remarks>
		[WidgetDefaultBoolean(false)]
		public virtual bool IsSeriesHighlightingEnabled
		{
			get
			{
				return _IsSeriesHighlightingEnabled;
			}
			set
			{
				bool oldValue = IsSeriesHighlightingEnabled;
				if (value != oldValue)
				{
					this._IsSeriesHighlightingEnabled = value;
					OnPropertyUpdated(IsSeriesHighlightingEnabledPropertyName, oldValue, IsSeriesHighlightingEnabled);
				}
			}
		}

		/// <summary>
		/// Controls whether the legend entries for highlighted series are visible
		/// </summary>
		[WidgetDefaultString("visible")]
		public virtual Visibility HighlightedLegendItemVisibility
		{
			get
			{
				return _HighlightedLegendItemVisibility;
			}
			set
			{
				Visibility oldValue = HighlightedLegendItemVisibility;
				if (value != oldValue)
				{
					this._HighlightedLegendItemVisibility = value;
					OnPropertyUpdated(HighlightedLegendItemVisibilityPropertyName, oldValue, HighlightedLegendItemVisibility);
				}
			}
		}

		/// <summary>
		/// Controls whether the legend entries for the chart series is visible
		/// </summary>
		[WidgetDefaultString("visible")]
		public virtual Visibility LegendItemVisibility
		{
			get
			{
				return _LegendItemVisibility;
			}
			set
			{
				Visibility oldValue = LegendItemVisibility;
				if (value != oldValue)
				{
					_LegendItemVisibility = value;
					OnPropertyUpdated(LegendItemVisibilityPropertyName, oldValue, LegendItemVisibility);
				}
			}
		}

		/// <summary>
		/// Gets or sets the bounding rectangle that describes the view window of the DataChart.
		/// </summary>
		public Rect WindowRect
		{
			get
			{
				return this._WindowRect;
			}
			set
			{
				// Rect is a value type, so this is a value comparison and an identical rectangle
				// raises no notification.
				Rect oldValue = WindowRect;
				if (value != oldValue)
				{
					this._WindowRect = value;
					this.OnPropertyUpdated(WindowRectPropertyName, oldValue, WindowRect);
				}
			}
		}

		/// <summary>
		/// Gets the actual bounding rectangle that describes the view window of the DataChart being shown.
		/// </summary>
		public Rect Viewport
		{
			get
			{
				// Returns Rect.Empty until DataChart exists, so callers must handle an empty
				// rectangle.
				return (DataChart == null) ? Rect.Empty : DataChart.ViewportRect;
			}
		}

		/// <summary>
		/// Gets or sets the title of the chart.
		/// </summary>
		[TSWidgetMemberName("chartTitle")]
		public string Title
		{
			get
			{
				return _Title;
			}
			set
			{
				string oldValue = Title;
				if (value != oldValue)
				{
					_Title = value;
					this.OnPropertyUpdated(TitlePropertyName, oldValue, Title);
				}
			}
		}

		/// <summary>
		/// Gets or sets the subtitle of the chart.
		/// </summary>
		public string Subtitle
		{
			get
			{
				return _Subtitle;
			}
			set
			{
				string oldValue = Subtitle;
				if (value != oldValue)
				{
					_Subtitle = value;
					this.OnPropertyUpdated(SubtitlePropertyName, oldValue, Subtitle);
				}
			}
		}

		/// <summary>
		/// Gets or sets the horizontal title alignment of the chart. This controls the horizontal alignment of the TitleTextBlock within the TitleContentPresenter.
		/// </summary>
		[WidgetDefaultString("center")]
		public HorizontalAlignment TitleAlignment
		{
			get
			{
				return this._TitleAlignment;
			}
			set
			{
				// Enum values are compared by value, and only an actual change is reported.
				HorizontalAlignment oldValue = TitleAlignment;
				if (oldValue != value)
				{
					_TitleAlignment = value;
					OnPropertyUpdated(TitleAlignmentPropertyName, oldValue, TitleAlignment);
				}
			}
		}

		/// <summary>
		/// Gets or sets the horizontal subtitle alignment of the chart. This controls the the horizontal alignment of the SubtitleTextBlock within the TitleContentPresenter.
		/// </summary>
		[WidgetDefaultString("center")]
		public HorizontalAlignment SubtitleAlignment
		{
			get
			{
				return _SubtitleAlignment;
			}
			set
			{
				HorizontalAlignment oldValue = SubtitleAlignment;
				if (oldValue != value)
				{
					_SubtitleAlignment = value;
					OnPropertyUpdated(SubtitleAlignmentPropertyName, oldValue, SubtitleAlignment);
				}
			}
		}

	}
}
