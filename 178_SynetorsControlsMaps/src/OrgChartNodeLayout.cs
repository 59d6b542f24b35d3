/*
 * Holds display settings for org chart nodes as dependency properties. These include key, target
 * type name, excluded properties, display path, templates, styles, tooltip options and node
 * buffers. NodeLayouts nests layouts into a tree, and the OrgChart reference is pushed down from a
 * layout to its collection and from there to each child layout. Every property change goes through
 * OnPropertyUpdated. Key, TargetTypeName, ExcludeProperties and NodeLayouts reinitialize the
 * chart, any other property only rearranges it, and PropertyChanged is raised afterwards.
 * GetAllLayouts flattens the tree depth-first.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Synetors.Controls.Maps
{
    /// <summary>
    /// Tells designers which control types the NodeStyle and ExpansionIndicatorStyle styles target.
    /// </summary>
    [StyleTypedProperty(Property = "NodeStyle", StyleTargetType = typeof(OrgChartNodeControl))]
    [StyleTypedProperty(Property = "ExpansionIndicatorStyle", StyleTargetType = typeof(ToggleButton))]
    [DesignTimeVisible(false)]
    public class OrgChartNodeLayout : FrameworkElement, INotifyPropertyChanged
    {
        #region Constants

        /// <summary>
        /// These names serve both the property registrations and the case labels in
        /// OnPropertyUpdated, so a renamed constant changes both together.
        /// </summary>
        private const string NodeLayoutsPropertyName = "NodeLayouts";
        private const string KeyPropertyName = "Key";
        private const string ExcludePropertiesPropertyName = "ExcludeProperties";
        private const string TargetTypeNamePropertyName = "TargetTypeName";
        private const string DisplayMemberPathPropertyName = "DisplayMemberPath";
        private const string ItemTemplatePropertyName = "ItemTemplate";
        private const string ExpansionIndicatorVisibilityPropertyName = "ExpansionIndicatorVisibility";
        private const string ExpansionIndicatorStylePropertyName = "ExpansionIndicatorStyle";
        private const string NodeStylePropertyName = "NodeStyle";
        private const string AllowToolTipsPropertyName = "AllowToolTips";
        private const string ToolTipPathPropertyName = "ToolTipPath";
        private const string ToolTipContentTemplatePropertyName = "ToolTipContentTemplate";
        private const string HorizontalNodeBufferPropertyName = "HorizontalNodeBuffer";
        private const string VerticalNodeBufferPropertyName = "VerticalNodeBuffer";

        #endregion // Constants

		#region Constructor

		/// <summary>
		/// NodeLayouts starts as an empty collection. While OrgChart is still null, the setter's
		/// update call does nothing to any chart.
		/// </summary>
		public OrgChartNodeLayout()
		{
			NodeLayouts = new OrgChartNodeLayoutCollection();
		}

		#endregion // Constructor

        #region Properties

        #region Public Properties

        #region NodeLayouts

		private OrgChartNodeLayoutCollection _nodeLayouts;
		/// <summary>
		/// Gets/sets nodes <see cref="OrgChartNodeLayout"/> collection.
		/// </summary>
		public OrgChartNodeLayoutCollection NodeLayouts
		{
			get
			{
				return _nodeLayouts;
			}
			set
			{
                // The current OrgChart is handed to the new collection, which passes it on to each
                // layout already in it. A null collection is accepted.
                OrgChartNodeLayoutCollection oldValue = _nodeLayouts;
				_nodeLayouts = value;
                if ( _nodeLayouts != null )
                    _nodeLayouts.OrgChart = OrgChart;
				// Runs on every assignment, including assigning the same collection again, and
				// reinitializes the chart when one is attached.
				OnPropertyUpdated(NodeLayoutsPropertyName, oldValue, value);
			}
		}
		
		#endregion // NodeLayouts

        #region Key

        /// <summary>
        /// Identifies the Key DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty KeyProperty = DependencyProperty.Register(KeyPropertyName, typeof(string), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(KeyPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets the key of the node.
        /// </summary>
		public string Key
        {
            // Key's change callback calls OnPropertyUpdated with the constant name, as every
            // registered property here does. WPF invokes it only when the effective value changes,
            // so setting the same key again does nothing.
            get
            {
                // The `as` cast returns null for a non-string value, while the other getters use
                // direct casts.
                return GetValue(KeyProperty) as string;
            }
            set
            {
                SetValue(KeyProperty, value);
            }
        }
	
		#endregion // Key

        #region ExcludeProperties

        /// <summary>
        /// Identifies the ExcludeProperties DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ExcludePropertiesProperty = DependencyProperty.Register(ExcludePropertiesPropertyName, typeof(string), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ExcludePropertiesPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets ExcludeProperties.
		/// </summary>
		public string ExcludeProperties
        {
            // A change reinitializes the chart rather than just rearranging it.
            get
            {
                return (string)GetValue(ExcludePropertiesProperty);
            }
            set
            {
                SetValue(ExcludePropertiesProperty, value);
            }
        }
	
		#endregion // ExcludeProperties

        #region TargetTypeName

        /// <summary>
        /// Identifies the TargetTypeName DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty TargetTypeNameProperty = DependencyProperty.Register(TargetTypeNamePropertyName, typeof(string), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(TargetTypeNamePropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets TargetTypeName.
		/// </summary>
		public string TargetTypeName
        {
            // A change reinitializes the chart. FromTargetTypeName in the collection compares
            // against this value.
            get
            {
                return (string)GetValue(TargetTypeNameProperty);
            }
            set
            {
                SetValue(TargetTypeNameProperty, value);
            }
        }
	
		#endregion // TargetTypeName

        #region DisplayMemberPath

        /// <summary>
        /// Identifies the DisplayMemberPath DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(DisplayMemberPathPropertyName, typeof(string), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(DisplayMemberPathPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets DisplayMemberPath.
		/// </summary>
		public string DisplayMemberPath
        {
            // Not one of the four reinitializing names, so a change only rearranges the chart.
            get
            {
                return (string)GetValue(DisplayMemberPathProperty);
            }
            set
            {
                SetValue(DisplayMemberPathProperty, value);
            }
        }
	
		#endregion // DisplayMemberPath

        #region ItemTemplate

        /// <summary>
        /// Identifies the ItemTemplate DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register(ItemTemplatePropertyName, typeof(DataTemplate), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ItemTemplatePropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets ItemTemplate.
		/// </summary>
		public DataTemplate ItemTemplate
        {
            // A template change only triggers a rearrange, not a full reinitialization.
            get
            {
                return (DataTemplate)GetValue(ItemTemplateProperty);
            }
            set
            {
                SetValue(ItemTemplateProperty, value);
            }
        }
	
		#endregion // ItemTemplate

        #region ExpansionIndicatorVisibility

        /// <summary>
        /// Identifies the ExpansionIndicatorVisibility DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorVisibilityProperty = DependencyProperty.Register(ExpansionIndicatorVisibilityPropertyName, typeof(Visibility?), typeof(OrgChartNodeLayout), new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ExpansionIndicatorVisibilityPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets the visibility of the expand/collapse 
        /// indicator button.
        /// </summary>
        [TypeConverter(typeof(NullableEnumTypeConverter<Visibility>))]
		public Visibility? ExpansionIndicatorVisibility
        {
            // Null means this layout sets no value. The default is null, and the attribute names a
            // converter for the nullable enum used when the property is set from markup.
            get
            {
                return (Visibility?)GetValue(ExpansionIndicatorVisibilityProperty);
            }
            set
            {
                SetValue(ExpansionIndicatorVisibilityProperty, value);
            }
        }
		
		#endregion // ExpansionIndicatorVisibility

        #region ExpansionIndicatorStyle

        /// <summary>
        /// Identifies the ExpansionIndicatorStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ExpansionIndicatorStyleProperty = DependencyProperty.Register(ExpansionIndicatorStylePropertyName, typeof(Style), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ExpansionIndicatorStylePropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets Expander Style.
		/// </summary>
		public Style ExpansionIndicatorStyle
        {
            // Defaults to null. A change rearranges the chart when one is attached.
            get
            {
                return (Style)GetValue(ExpansionIndicatorStyleProperty);
            }
            set
            {
                SetValue(ExpansionIndicatorStyleProperty, value);
            }
        }
	
		#endregion // ExpansionIndicatorStyle

        #region NodeStyle

        /// <summary>
        /// Identifies the NodeStyle DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty NodeStyleProperty = DependencyProperty.Register(NodeStylePropertyName, typeof(Style), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(NodeStylePropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets NodeStyle.
		/// </summary>
		public Style NodeStyle
        {
            // A change only rearranges the chart.
            get
            {
                return (Style)GetValue(NodeStyleProperty);
            }
            set
            {
                SetValue(NodeStyleProperty, value);
            }
        }
	
		#endregion // NodeStyle

        #region AllowToolTips

        /// <summary>
        /// Identifies the AllowToolTips DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty AllowToolTipsProperty = DependencyProperty.Register(AllowToolTipsPropertyName, typeof(bool), typeof(OrgChartNodeLayout), new PropertyMetadata(true, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(AllowToolTipsPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets whether tooltips are allowed.
        /// </summary>
		public bool AllowToolTips
        {
            // Defaults to true, unlike the other properties here, which default to null or NaN.
            get
            {
                return (bool)GetValue(AllowToolTipsProperty);
            }
            set
            {
                SetValue(AllowToolTipsProperty, value);
            }
        }
	
		#endregion // AllowToolTips

        #region ToolTipPath

        /// <summary>
        /// Identifies the ToolTipPath DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ToolTipPathProperty = DependencyProperty.Register(ToolTipPathPropertyName, typeof(string), typeof(OrgChartNodeLayout),  new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ToolTipPathPropertyName, e.OldValue, e.NewValue)));

		/// <summary>
		/// Gets/sets ToolTipPath.
		/// </summary>
		public string ToolTipPath
        {
            // Stored as a plain string. A change rearranges the chart.
            get
            {
                return (string)GetValue(ToolTipPathProperty);
            }
            set
            {
                SetValue(ToolTipPathProperty, value);
            }
        }
	
		#endregion // ToolTipPath

        #region ToolTipContentTemplate

        /// <summary>
        /// Identifies the ToolTipContentTemplate DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty ToolTipContentTemplateProperty = DependencyProperty.Register(ToolTipContentTemplatePropertyName, typeof(DataTemplate), typeof(OrgChartNodeLayout), new PropertyMetadata(null, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(ToolTipContentTemplatePropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets the ToolTipContentTemplate.
        /// </summary>
		public DataTemplate ToolTipContentTemplate
        {
            // A change rearranges the chart.
            get
            {
                return (DataTemplate)GetValue(ToolTipContentTemplateProperty);
            }
            set
            {
                SetValue(ToolTipContentTemplateProperty, value);
            }
        }
	
		#endregion // ToolTipContentTemplate

        #region HorizontalNodeBuffer

        /// <summary>
        /// Identifies the HorizontalNodeBuffer DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty HorizontalNodeBufferProperty = DependencyProperty.Register(HorizontalNodeBufferPropertyName, typeof(double), typeof(OrgChartNodeLayout), new PropertyMetadata(double.NaN, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(HorizontalNodeBufferPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets the amount of space on the left and 
        /// right of each node.
        /// </summary>
		public double HorizontalNodeBuffer
        {
            // Defaults to NaN rather than zero. A change rearranges the chart.
            get
            {
                return (double)GetValue(HorizontalNodeBufferProperty);
            }
            set
            {
                SetValue(HorizontalNodeBufferProperty, value);
            }
        }
	
		#endregion // HorizontalNodeBuffer

        #region VerticalNodeBuffer

        /// <summary>
        /// Identifies the VerticalNodeBuffer DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty VerticalNodeBufferProperty = DependencyProperty.Register(VerticalNodeBufferPropertyName, typeof(double), typeof(OrgChartNodeLayout), new PropertyMetadata(double.NaN, (d, e) => (d as OrgChartNodeLayout).OnPropertyUpdated(VerticalNodeBufferPropertyName, e.OldValue, e.NewValue)));

        /// <summary>
        /// Gets/sets the amount of space on top and 
        /// bottom of each node.
        /// </summary>
		public double VerticalNodeBuffer
        {
            // Defaults to NaN like the horizontal buffer. A change rearranges the chart.
            get
            {
                return (double)GetValue(VerticalNodeBufferProperty);
            }
            set
            {
                SetValue(VerticalNodeBufferProperty, value);
            }
        }
	
		#endregion // VerticalNodeBuffer

		#endregion // Public Properties

		#region Internal Properties

		#region OrgChart
		/// <summary>
		/// Set by the owning collection or directly, and pushed down into NodeLayouts.
		/// </summary>
		private XamOrgChart _orgChart;
		/// <summary>
		/// Assigning this reaches the whole layout tree: the collection's setter assigns each child
		/// layout, whose own setter repeats the step. No change notification is raised.
		/// </summary>
		internal XamOrgChart OrgChart
		{
			get
			{
				return _orgChart;
			}
			set
			{
				_orgChart = value;
                if ( NodeLayouts != null )
					NodeLayouts.OrgChart = value;
			}
		}

        #endregion // OrgChart

        #endregion // Internal Properties

        #endregion // Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Central handler for every property change. Key, TargetTypeName, ExcludeProperties and
        /// NodeLayouts run InitOrgChart, and all other names run RearrangeElements. Listeners are
        /// then notified after the chart has been updated. An override that skips the base call
        /// stops both the chart update and PropertyChanged.
        /// </summary>
        protected virtual void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {        
			switch (propertyName)
			{
				// These four properties reinitialize the whole chart.
				case TargetTypeNamePropertyName:
				case NodeLayoutsPropertyName:
				case KeyPropertyName:
				case ExcludePropertiesPropertyName:
					UpdateOrgChart();
					break;
				default:
					// Any other name only rearranges the existing chart.
					RearrangeOrgChart();
					break;
			}
            OnPropertyChanged( new PropertyChangedEventArgs( propertyName ) );
        }
        #endregion // Public Methods

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with this layout as the sender when anyone has subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged( PropertyChangedEventArgs ea )
        {
            if ( PropertyChanged != null )
                PropertyChanged( this, ea );
        }

        #endregion

        #region Internal Methods

        #region GetAllLayouts
        /// <summary>
        /// Returns a new list in pre-order: this layout first, then each child's subtree in
        /// collection order. Example: root A with children B and C, where B holds D, yields A, B,
        /// D, C. A null NodeLayouts gives a list holding only this layout.
        /// </summary>
        internal System.Collections.Generic.List<OrgChartNodeLayout> GetAllLayouts()
        {
            System.Collections.Generic.List<OrgChartNodeLayout> layouts =
                new System.Collections.Generic.List<OrgChartNodeLayout>();

            // Add self
            layouts.Add( this );

            // Add children
            if ( NodeLayouts != null )
            {
                foreach ( var item in NodeLayouts )
                {
                    // Add item layouts
                    layouts.AddRange( item.GetAllLayouts() );

                }
            }

            return layouts;
        }
        #endregion // GetAllLayouts

        #endregion // Internal Methods

        #region Private Methods

        #region RearrangeOrgChart
        /// <summary>
        /// Does nothing until a chart is attached.
        /// </summary>
        private void RearrangeOrgChart()
        {
            if (OrgChart != null)
                OrgChart.RearrangeElements(true, false);
        }
        #endregion // RearrangeOrgChart

        #region UpdateOrgChart
        /// <summary>
        /// Does nothing until a chart is attached. Otherwise it runs the chart's full
        /// initialization.
        /// </summary>
        private void UpdateOrgChart()
        {
            if (OrgChart != null)
            {
                OrgChart.InitOrgChart();
            }
        }
        #endregion // UpdateOrgChart

        #endregion // Private Methods

        #endregion // Methods
    }
}
