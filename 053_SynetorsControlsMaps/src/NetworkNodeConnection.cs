namespace Synetors.Controls.Maps
{
    using System;
    using Synetors;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Effects;
    using Synetors.Controls.Charts;

    /// <summary>
    /// Class that represents the connection in the XamNetworkNode control. It is a directional line with start cap and end cap.
    /// </summary>
    public class NetworkNodeConnection : DependencyObjectNotifier
    {
        #region Members and Constants

        /// <summary>
        /// These names must match the strings passed to OnPropertyUpdated by the property
        /// callbacks, because the switch routes redraw work on them.
        /// </summary>
        internal const string LineCapSizePropertyName = "LineCapSize";
        private const string LineStartCapSizePropertyName = "LineStartCapSize";
        private const string LineEndCapSizePropertyName = "LineEndCapSize";
        internal const string LineStartCapPropertyName = "LineStartCap";
        internal const string LineEndCapPropertyName = "LineEndCap";
        internal const string LineStylePropertyName = "LineStyle";
        internal const string LineStartCapStylePropertyName = "LineStartCapStyle";
        internal const string LineEndCapStylePropertyName = "LineEndCapStyle";
        private const string DefineConnectionCallbackPropertyName = "DefineConnectionCallback";
        internal const string LinePropertyName = "Line";
        internal const string LineThicknessPropertyName = "LineThickness";
        internal const string LineEffectPropertyName = "LineEffect";
        private const string VisibilityPropertyName = "Visibility";
        private double _weight;
        internal bool IsWeightInvalid;

        #endregion //Members and Constants


        #region Ctor

        /// <summary>
        /// Creates a new instance of the <see cref="NetworkNodeConnection"/> class.
        /// </summary>
        public NetworkNodeConnection()
        {
            // The helper is reused for every member-path lookup that Weight performs.
            ChildrenProperty = new FastReflectionHelper();
            // Starts invalid so the first read of Weight loads it from Data.
            IsWeightInvalid = true;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="NetworkNodeConnection"/> class with the specified source and target nodes.
        /// </summary>
        /// <param name="source">Source node.</param>
        /// <param name="target">Target node.</param>
        public NetworkNodeConnection(NetworkNodeNode source, NetworkNodeNode target) : this()
        {
            Source = source;
            Target = target;
        }


        #endregion     //Ctor

        #region Public Properties


        #region LineCapSize

        /// <summary>
        /// Identifies the <see cref="LineCapSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineCapSizeProperty =
            DependencyProperty.Register("LineCapSize", typeof(double?), typeof(NetworkNodeConnection), new PropertyMetadata((double?)null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("LineCapSize", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the size of the start and end caps of the connection.
        /// </summary>
        public double? LineCapSize
        {
            get
            {
                return (double?)this.GetValue(NetworkNodeConnection.LineCapSizeProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineCapSizeProperty, value);
            }
        }

        #endregion //LineCapSize

        #region LineStartCapSize

        /// <summary>
        /// Identifies the <see cref="LineStartCapSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineStartCapSizeProperty =
            DependencyProperty.Register("LineStartCapSize", typeof(double?), typeof(NetworkNodeConnection), new PropertyMetadata((double?)null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("LineStartCapSize", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the size of the start cap of the connection.
        /// </summary>
        public double? LineStartCapSize
        {
            get
            {
                return (double?)this.GetValue(NetworkNodeConnection.LineStartCapSizeProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineStartCapSizeProperty, value);
            }
        }

        #endregion //LineStartCapSize

        #region LineEndCapSize

        /// <summary>
        /// Identifies the <see cref="LineEndCapSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineEndCapSizeProperty =
            DependencyProperty.Register("LineEndCapSize", typeof(double?), typeof(NetworkNodeConnection), new PropertyMetadata((double?)null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("LineEndCapSize", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the size of the end cap of the connection.
        /// </summary>
        public double? LineEndCapSize
        {
            get
            {
                return (double?)this.GetValue(NetworkNodeConnection.LineEndCapSizeProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineEndCapSizeProperty, value);
            }
        }

        #endregion //LineEndCapSize

        #region LineStartCap

        /// <summary>
        /// Identifies the <see cref="LineStartCap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineStartCapProperty =
            DependencyProperty.Register("LineStartCap", typeof (LineCap?), typeof (NetworkNodeConnection),
                new PropertyMetadata(null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("LineStartCap", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the start cap of the connection. 
        /// </summary>
        public LineCap? LineStartCap
        {
            get
            {
                return (LineCap?)this.GetValue(NetworkNodeConnection.LineStartCapProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineStartCapProperty, value);
            }
        }

        #endregion //LineStartCap

        #region LineEndCap

        /// <summary>
        /// Identifies the <see cref="LineEndCap"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineEndCapProperty =
            DependencyProperty.Register("LineEndCap", typeof (LineCap?), typeof (NetworkNodeConnection),
                new PropertyMetadata(null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("LineEndCap", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the end cap of the connection. 
        /// </summary>
        public LineCap? LineEndCap
        {
            get
            {
                return (LineCap?)this.GetValue(NetworkNodeConnection.LineEndCapProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineEndCapProperty, value);
            }
        }

        #endregion //LineEndCap

        #region LineStyle

        /// <summary>
        /// Identifies the <see cref="LineStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineStyleProperty =
            DependencyProperty.Register("LineStyle", typeof (Style), typeof (NetworkNodeConnection),
                new PropertyMetadata(null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("LineStyle", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the visual style of the line element.
        /// </summary>
        public Style LineStyle
        {
            get
            {
                return (Style)this.GetValue(NetworkNodeConnection.LineStyleProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineStyleProperty, value);
            }
        }

        #endregion //LineStyle

        #region LineStartCapStyle

        /// <summary>
        /// Identifies the <see cref="LineStartCapStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineStartCapStyleProperty =
            DependencyProperty.Register("LineStartCapStyle", typeof (Style), typeof (NetworkNodeConnection),
                new PropertyMetadata(null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("LineStartCapStyle", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the visual style of the start cap element.
        /// </summary>
        public Style LineStartCapStyle
        {
            get
            {
                return (Style)this.GetValue(NetworkNodeConnection.LineStartCapStyleProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineStartCapStyleProperty, value);
            }
        }

        #endregion //LineStartCapStyle

        #region LineEndCapStyle

        /// <summary>
        /// Identifies the <see cref="LineEndCapStyle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineEndCapStyleProperty =
            DependencyProperty.Register("LineEndCapStyle", typeof (Style), typeof (NetworkNodeConnection),
                new PropertyMetadata(null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("LineEndCapStyle", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets the visual style of the end cap element.
        /// </summary>
        public Style LineEndCapStyle
        {
            get
            {
                return (Style)this.GetValue(NetworkNodeConnection.LineEndCapStyleProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineEndCapStyleProperty, value);
            }
        }

        #endregion //LineEndCapStyle

        #region DefineConnectionCallback

        /// <summary>
        /// Identifies the <see cref="DefineConnectionCallback"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DefineConnectionCallbackProperty =
            DependencyProperty.Register("DefineConnectionCallback", 
                typeof (Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>), 
                typeof (NetworkNodeConnection), new PropertyMetadata(
                null, (sender, e) =>
                {
                    ((NetworkNodeConnection)sender).OnPropertyUpdated("DefineConnectionCallback", e.OldValue, e.NewValue);
                }));

        /// <summary>
        /// Gets or sets a Func delegate that should return a custom element of the connection.
        /// </summary>
        /// <remarks>
        /// <para>Parameter[0] (<see cref="NetworkNodeConnection"/>) - the connection itself.</para>
        /// <para>The remaining <see cref="Point"/> parameters describe the geometry of the connection.</para>
        /// </remarks>
        public Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement> DefineConnectionCallback
        {
            get
            {
                return (Func<NetworkNodeConnection, Point, Point, Point, Point, FrameworkElement>)this.GetValue(NetworkNodeConnection.DefineConnectionCallbackProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.DefineConnectionCallbackProperty, value);
            }
        }

        #endregion //DefineConnectionCallback

        #region Line

        /// <summary>
        /// Identifies the <see cref="Line"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineProperty =
            DependencyProperty.Register("Line", typeof(Brush), typeof(NetworkNodeConnection), new PropertyMetadata(null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("Line", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the stroke (a brush) used to draw the line of the connection.
        /// </summary>
        public Brush Line
        {
            get
            {
                return (Brush)this.GetValue(NetworkNodeConnection.LineProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineProperty, value);
            }
        }

        #endregion //Line

        #region LineThickness


        /// <summary>
        /// Identifies the <see cref="LineThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineThicknessProperty =
            DependencyProperty.Register("LineThickness", typeof(double?), typeof(NetworkNodeConnection), new PropertyMetadata((double?)null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("LineThickness", e.OldValue, e.NewValue);
            }));




        /// <summary>
        /// Gets or sets the thickness of the line of the connection.
        /// </summary>
        public double? LineThickness
        {
            get
            {
                return (double?)this.GetValue(NetworkNodeConnection.LineThicknessProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineThicknessProperty, value);
            }
        }

        #endregion //LineThickness

        #region LineEffect

        /// <summary>
        /// Identifies the <see cref="LineEffect"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LineEffectProperty =
            DependencyProperty.Register("LineEffect", typeof(Effect), typeof(NetworkNodeConnection), new PropertyMetadata(null, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("LineEffect", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets a bitmap effect that should be applied to the line element.
        /// </summary>
        public Effect LineEffect
        {
            get
            {
                return (Effect)this.GetValue(NetworkNodeConnection.LineEffectProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.LineEffectProperty, value);
            }
        }

        #endregion //LineEffect

        #region Data

        /// <summary>
        /// Gets or sets the data item that this connection is bound to.
        /// </summary>
        public object Data
        {
            get;
            internal set;
        }

        #endregion //Data

        #region Weight

        /// <summary>
        /// Gets or sets the weight of the connection.
        /// </summary>
        public double Weight
        {
            get
            {
                // The value is loaded from Data lazily through the source node's
                // ConnectionWeightMemberPath. Until NodeLayout is set, the stored value is
                // returned and the flag stays set, so a later read will load it again. Source must
                // not be null here.
                if (this.IsWeightInvalid && this.Source.NodeLayout != null)
                {
                    _weight = Convert.ToDouble(this.GetMemberPathValue(this.Data, this.Source.NodeLayout.ConnectionWeightMemberPath));

                    this.IsWeightInvalid = false;
                }

                return _weight;
            }
            set
            {
                // Changes no larger than 0.00001 are ignored, so nearly equal values raise no
                // notification.
                var delta = this._weight - value;
                delta = delta >= 0 ? delta : -delta;

                if (delta > 0.00001)
                {
                    double oldValue = this._weight;
                    this._weight = value;
                    // An explicitly set weight takes priority over the member-path value until
                    // IsWeightInvalid is set again.
                    this.IsWeightInvalid = false;

                    this.OnPropertyUpdated("Weight", oldValue, value);
                }
            }
        }

        #endregion //Weight

        #region Source

        /// <summary>
        /// Gets the connection's source node.
        /// </summary>
        public NetworkNodeNode Source
        {
            get;
            internal set;
        }

        #endregion //Source

        #region Target

        /// <summary>
        /// Gets the connection's target node.
        /// </summary>
        public NetworkNodeNode Target
        {
            get;
            internal set;
        }

        #endregion //Target

        #region NetworkNode

        /// <summary>
        /// Gets the Network node that the edge belongs to.
        /// </summary>
        public XamNetworkNode NetworkNode
        {
            get;
            internal set;
        }

        #endregion //NetworkNode

        #region Visibility

        /// <summary>
        /// Identifies the <see cref="Visibility"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VisibilityProperty =
            DependencyProperty.Register("Visibility", typeof(Visibility), typeof(NetworkNodeConnection), new PropertyMetadata(Visibility.Visible, (sender, e) =>
            {
                ((NetworkNodeConnection)sender).OnPropertyUpdated("Visibility", e.OldValue, e.NewValue);
            }));

        /// <summary>
        /// Gets or sets the visibility of the connection.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return (Visibility)this.GetValue(NetworkNodeConnection.VisibilityProperty);
            }
            set
            {
                this.SetValue(NetworkNodeConnection.VisibilityProperty, value);
            }
        }

        #endregion //Visibility


        #endregion //Properties


        #region Internal properties

        /// <summary>
        /// Object for creating Fast Reflection
        /// </summary>
        internal FastReflectionHelper ChildrenProperty { get; set; }

        /// <summary>
        /// Gets a bool value indicating whether the edge is included in the layout.
        /// </summary>
        internal bool IsIncludedInLayout { get { return this.IsVisible && this.Target != null; } }

        /// <summary>
        /// Gets a bool value indicating whether the edge is visible.
        /// </summary>
        internal bool IsVisible { get { return this.Visibility == Visibility.Visible; } }

        #endregion //Internal Properties


        #region Methods

        /// <summary>
        /// Raises PropertyChanged for every change, then picks the redraw it needs. A visibility
        /// change alters which nodes are linked, so the groups are rebuilt and a full rearrange
        /// follows. Cap, style, brush, thickness, effect and callback changes only re-arrange.
        /// Nothing beyond notification happens until the connection belongs to a NetworkNode.
        /// </summary>
        private void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
        {
            this.OnPropertyChanged(propertyName);

            switch (propertyName)
            {
                case VisibilityPropertyName:
                    
                    if (this.NetworkNode != null)
                    {
                        this.NetworkNode.LayoutUpdateTrigger = LayoutUpdateTriggerType.GraphStructureChanged;
                        this.NetworkNode.RearrangeElements(false, true);
                    }
                    break;
                case LineStartCapPropertyName:
                case LineEndCapPropertyName:
                case LineCapSizePropertyName:
                case LineStartCapSizePropertyName:
                case LineEndCapSizePropertyName:
                case DefineConnectionCallbackPropertyName:
                    if (this.NetworkNode != null)
                    {
                        this.NetworkNode.ArrangeElements(false, false);
                    }
                    break;
                case LineStylePropertyName:
                case LineStartCapStylePropertyName:
                case LineEndCapStylePropertyName:
                case LinePropertyName:
                case LineThicknessPropertyName:
                case LineEffectPropertyName:
                    if (this.NetworkNode != null)
                    {
                        this.NetworkNode.ArrangeElements(false, false);
                    }
                    break;
            }
        }

        /// <summary>
        /// The property name on the shared helper is overwritten on every call, so each lookup
        /// depends on the name it has just set.
        /// </summary>
        private object GetMemberPathValue(object context, string propertyName)
        {
            this.ChildrenProperty.PropertyName = propertyName;

            return this.ChildrenProperty.GetPropertyValue(context);
        }

        #endregion //Methods

    }
}
