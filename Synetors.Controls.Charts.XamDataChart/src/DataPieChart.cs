/*
 * Configures a chart that shows its data as a single radial pie series and carries four settings:
 * the chart type and three transition-in options. Each setter updates its backing field and calls
 * OnPropertyUpdated only when the value actually changes. OnPropertyUpdated reacts in one of two
 * ways. A chart-type change rebuilds all series from the data adapter, because GetSeriesType
 * decides each series type from ChartType. A transition change is pushed onto every existing
 * RadialBase series. New series receive the current transition values in InitializeSeries, so
 * created and existing series stay in step.
 */
using System;
namespace Synetors.Controls.Charts
{
    using System.Collections.Generic;
    using System.Windows;
    using Synetors.Controls.Charts;
    using System.Windows.Controls;

    /// <summary>
    /// Represents the Data Pie Chart.
    /// </summary>
    [System.Runtime.CompilerServices.WFWidgetAttribute("UltraDataPieChart", IsLicensed=true)]
    [System.Runtime.CompilerServices.XamWidgetAttribute("DataPieChartView")]
    [System.Runtime.CompilerServices.XamWrapperAttribute()]
    [System.Runtime.CompilerServices.XamWrapperWidgetAttribute("XamDataPieChart")]
    [System.Runtime.CompilerServices.UwpWidgetAttribute("XamDataPieChart")]
    [System.Runtime.CompilerServices.WpfWidgetAttribute("XamDataPieChart")]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute("DataPieChart")]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute("DataPieChart")]
    [System.Runtime.CompilerServices.WidgetElementAttribute()]
    [System.Runtime.CompilerServices.WidgetDependencyPropertyAttribute()]
    internal class DataPieChart  : DataPieBaseChart
    {
        
        #region Members
        
        /// <summary>
        /// Has no initializer, so it starts at default(DataPieChartType), the enum member whose
        /// underlying value is zero.
        /// </summary>
        private DataPieChartType _ChartType;
        /// <summary>
        /// Starts as true, which agrees with the WidgetDefaultBooleanAttribute(true) on the
        /// IsTransitionInEnabled property.
        /// </summary>
        private Boolean _IsTransitionInEnabled = true;
        /// <summary>
        /// Has no initializer, so it starts at the CategoryTransitionInMode member with underlying
        /// value zero.
        /// </summary>
        private CategoryTransitionInMode _TransitionInMode;
        /// <summary>
        /// Enum.Parse looks the member up by name, ignoring case, each time a chart is constructed.
        /// If no member named IndexScaled exists, it throws ArgumentException, and construction
        /// fails.
        /// </summary>
        private TransitionInSpeedType _TransitionInSpeedType = (TransitionInSpeedType)Enum.Parse(typeof(TransitionInSpeedType),"IndexScaled",true);
        
        
        #endregion
        #region DataPieChart_CreateExternalObject
        
		/// <summary>
        /// This code is for internal use
        /// </summary>
        internal override Synetors.Controls.Charts.XamDomainChart CreateExternalObject()
        {
            XamDataPieChart newXam = new XamDataPieChart(this);
            
            
			// this will cause the xam to populate properties not initialized
			newXam.OnImplementation_PropertyChanged(string.Empty);
            // Each call builds a new wrapper around this chart, so callers get a distinct object
            // every time.
            return newXam;
        }
        #endregion // DataPieChart_CreateExternalObject

        #region OnInnerPropertyChanged
				
		/// <summary>
        /// This code is for internal use
        /// </summary>
        protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
			// Adds nothing beyond the base handling; the chart's own property reactions live in
			// OnPropertyUpdated.
			base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
		}

		/// <summary>
        /// This code is for internal use
        /// </summary>
        protected override void PropertyUpdatedOverridePlatform(string propertyName, object oldValue, object newValue)
        {
			base.PropertyUpdatedOverridePlatform(propertyName, oldValue, newValue);
		}
        #endregion // OnInnerPropertyChanged
        #region Constructor
        
		/// <summary>
        /// Initializes a new instance of the <see cref="DataPieChart"/> class.
        /// </summary>
        public DataPieChart() : base()
        {
			// C# field initializers run before the base constructor, so the transition defaults
			// are already set when axes are ensured here.
			this.EnsureAxesInitialized();
			
      
        }

		#endregion // Constructor

        #region Domain Base Class Overrides

        #region SupportedDataSeries
        protected override List<Synetors.Controls.Charts.DataAdapters.DataSeriesType> SupportedDataSeries
        {
            get
            {
                // Builds a new list on each read, containing RadialPie as its only entry.
                return new List<Synetors.Controls.Charts.DataAdapters.DataSeriesType>() { Synetors.Controls.Charts.DataAdapters.DataSeriesType.RadialPie };
            }
        }
        #endregion // SupportedDataSeries
        #region SupportedDataRules
        protected override List<Synetors.Controls.Charts.DataAdapters.IDataSeriesAdapterRule> SupportedDataRules
        {
            get
            {
                // Returns new rule instances on each read. SimplePieSeriesRule comes first, then
                // SubCollectionsRule.
                return new List<Synetors.Controls.Charts.DataAdapters.IDataSeriesAdapterRule>() 
                {
                    new Synetors.Controls.Charts.DataAdapters.Rules.SimplePieSeriesRule(),
                    new Synetors.Controls.Charts.DataAdapters.Rules.SubCollectionsRule()
                };
            }
        }


		/// <summary>
        /// This code is for internal use
        /// </summary>
        protected override bool SupportsMultipleSeries
        {
            get
            {
                // Returning false restricts the chart to a single series.
                return false;
            }
        }


        #endregion // SupportedDataRules

        #region GetSeriesType
        /// <summary>
        /// This code is for internal use
        /// </summary>
        protected override Synetors.Controls.Charts.DataAdapters.DataSeriesType GetSeriesType(Synetors.Controls.Charts.DataAdapters.DataSeries ds)
        {
            // Decides the series type for each adapted data series. For example, with ChartType
            // set to Auto, a series the adapter suggests as some other type keeps that suggestion.
            // With Pie, or any unlisted value, every series becomes RadialPie.
            switch (this.ChartType)
            {
                case Controls.Charts.DataPieChartType.Auto:
                    return ds.SuggestedSeries;

                case Controls.Charts.DataPieChartType.Pie:
                default:
                    return Synetors.Controls.Charts.DataAdapters.DataSeriesType.RadialPie;

            }
        }
        #endregion // GetSeriesType

        #endregion // Domain Base Class Overrides

		/// <summary>
		/// This code is for internal use.
		/// 
		/// Creates a new <see cref="Series"/> item for a given <see cref="DataSeries"/>.
		/// </summary>
		/// <param name="ds"></param>
		/// <param name="resolvedSeries"></param>
		/// <returns></returns>
		protected override Series CreateSeries(Synetors.Controls.Charts.DataAdapters.DataSeries ds, Synetors.Controls.Charts.DataAdapters.DataSeriesType resolvedSeries)
		{
			return base.CreateSeries(ds, resolvedSeries);
		}		

		/// <summary>
		/// This code is for internal use.
		/// </summary>
		protected override void InitializeChart(Controls.Charts.XamDataChart dataChart)
		{
			base.InitializeChart(dataChart);
		}

		/// <summary>
		/// This code is for internal use.
		/// 
		/// Allows series level properties to be initialized after creation.
		/// </summary>
		/// <param name="series"></param>
		protected override void InitializeSeries(Series series, int index)
		{
            // The base initialization runs first, and then the transition settings are layered on
            // top. A series that isn't a RadialBase returns early and keeps whatever the base set.
            base.InitializeSeries(series, index);

            RadialBase sb;
            if ((sb = series as RadialBase) == null)
                return;

            // Copies the chart's current values so that series created after a setting changed
            // still match it. Later changes reach existing series through OnPropertyUpdated.
            sb.IsTransitionInEnabled = this.IsTransitionInEnabled;
            sb.TransitionInMode = this.TransitionInMode;
            sb.TransitionInSpeedType = this.TransitionInSpeedType;
        }

        protected override void ApplyMarkers(Series series, int index)
        {
            // Only a RadialPieSeries receives the resolved marker type; other series keep what the
            // base applied.
            base.ApplyMarkers(series, index);

            RadialPieSeries sb;
            if ((sb = series as RadialPieSeries) != null)
                sb.MarkerType = this.ResolveMarkerType(series, index);
        }

        protected override MarkerType ResolveDefaultMarkerType(Series series)
        {
            // Pie series show no markers unless something overrides this default.
            return MarkerType.Hidden;
        }

        /// <summary>
        /// This code is for internal use
        /// </summary>
        protected override void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            // The base update runs first, and then the chart applies its own reactions for the
            // four properties it declares.
            base.OnPropertyUpdated(propertyName, oldValue, newValue);
            switch (propertyName)
            {
                case ChartTypePropertyName:
                    // Changing ChartType changes what GetSeriesType returns, so the series are
                    // recreated rather than patched. For example, switching from Pie to Auto lets
                    // each data series take the adapter's suggested type.
                    this.ForceRepopulateSeriesFromAdapter();
                    break;
                case IsTransitionInEnabledPropertyName:
                    // The cast to Boolean relies on the IsTransitionInEnabled setter passing the
                    // property's own type as newValue. Series that aren't RadialBase are skipped.
                    this.ForAllSeries((series) =>
                    {
                        RadialBase sb;
                        if ((sb = series as RadialBase) == null)
                            return;

                        sb.IsTransitionInEnabled = (Boolean)newValue;
                    });
                    break;
                case TransitionInModePropertyName:
                    // Applies the new mode to every RadialBase series now present; series created
                    // later get it in InitializeSeries.
                    this.ForAllSeries((series) =>
                    {
                        RadialBase sb;
                        if ((sb = series as RadialBase) == null)
                            return;

                        sb.TransitionInMode = (CategoryTransitionInMode)newValue;
                    });
                    break;
                case TransitionInSpeedTypePropertyName:
                    // Same pattern as the mode change: each RadialBase series takes the cast
                    // newValue.
                    this.ForAllSeries((series) =>
                    {
                        RadialBase sb;
                        if ((sb = series as RadialBase) == null)
                            return;

                        sb.TransitionInSpeedType = (TransitionInSpeedType)newValue;
                    });
                    break;
            }
        }

        #region Properties

        #region DomainType
        /// <summary>
        /// This code is for internal use
        /// </summary>
        public override DomainType DomainType
        {
            get
            {
                // Fixed as Pie whatever ChartType is set to.
                return Synetors.Controls.Charts.DomainType.Pie;
            }
        }
        #endregion //DomainType

        #region ChartType
        /// <summary>
        /// This name is passed as propertyName and matched in the OnPropertyUpdated switch, so the
        /// two must stay identical.
        /// </summary>
        private const string ChartTypePropertyName = "ChartType";

        /// <summary>
        /// Gets/sets the ChartType
        /// </summary>
        public Synetors.Controls.Charts.DataPieChartType ChartType
        {
            get
            {
                return this._ChartType;
            }
            set
            {
                // Assigning the current value is ignored, so no series rebuild is triggered.
                if (value != this._ChartType)
                {
                    // The old value is captured before the field is overwritten, so the
                    // notification carries both values.
                    Synetors.Controls.Charts.DataPieChartType oldValue = this.ChartType;
                    this._ChartType = value;
                    this.OnPropertyUpdated(ChartTypePropertyName, oldValue, this.ChartType);
                }
            }
        }

        #endregion //ChartType
        #region IsTransitionInEnabled
        private const string IsTransitionInEnabledPropertyName = "IsTransitionInEnabled";

        /// <summary>
        /// Gets/sets the IsTransitionInEnabled
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultBooleanAttribute(true)]
        public System.Boolean IsTransitionInEnabled
        {
            get
            {
                return this._IsTransitionInEnabled;
            }
            set
            {
                // Reads through the getter, then compares; an equal value returns without
                // notifying.
                System.Boolean oldValue = this.IsTransitionInEnabled;
                if (value != oldValue)
                {
                    this._IsTransitionInEnabled = value;
                    this.OnPropertyUpdated(IsTransitionInEnabledPropertyName, oldValue, this.IsTransitionInEnabled);
                }
            }
        }

        #endregion //IsTransitionInEnabled
        #region TransitionInMode
        private const string TransitionInModePropertyName = "TransitionInMode";

        /// <summary>
        /// Gets/sets the TransitionInMode
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultStringAttribute("auto")]
        public Synetors.Controls.Charts.CategoryTransitionInMode TransitionInMode
        {
            get
            {
                return this._TransitionInMode;
            }
            set
            {
                // The same change guard as the other setters: only a different mode reaches
                // OnPropertyUpdated.
                Synetors.Controls.Charts.CategoryTransitionInMode oldValue = this.TransitionInMode;
                if (value != oldValue)
                {
                    this._TransitionInMode = value;
                    this.OnPropertyUpdated(TransitionInModePropertyName, oldValue, this.TransitionInMode);
                }
            }
        }

        #endregion //TransitionInMode
        #region TransitionInSpeedType
        private const string TransitionInSpeedTypePropertyName = "TransitionInSpeedType";

        /// <summary>
        /// Gets/sets the TransitionInSpeedType
        /// </summary>
        [System.Runtime.CompilerServices.WidgetDefaultStringAttribute("indexScaled")]
        public Synetors.Controls.Charts.TransitionInSpeedType TransitionInSpeedType
        {
            get
            {
                return this._TransitionInSpeedType;
            }
            set
            {
                // Only a value that differs from the current one updates the field and is pushed
                // to the series.
                Synetors.Controls.Charts.TransitionInSpeedType oldValue = this.TransitionInSpeedType;
                if (value != oldValue)
                {
                    this._TransitionInSpeedType = value;
                    this.OnPropertyUpdated(TransitionInSpeedTypePropertyName, oldValue, this.TransitionInSpeedType);
                }
            }
        }

        #endregion //TransitionInSpeedType

        #endregion // Properties
    }
}
