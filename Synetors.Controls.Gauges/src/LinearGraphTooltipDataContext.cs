/*
 * Holds the values shown in one linear graph tooltip (the wrapped item, its name, label, fill
 * brush, outline brush and thickness) as dependency properties, and republishes each change
 * through INotifyPropertyChanged. A property setter calls SetValue, the dependency property system
 * then invokes the static callback given in that property's metadata, the callback calls
 * RaisePropertyChanged, and that raises PropertyChanged with the CLR property name. All values
 * live in the DependencyObject value store, so the wrappers keep no fields of their own. The
 * static callback fields have to be initialized before the registrations that pass them in.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Tooltip data context for linear graph synchronized tooltips. Wraps around an item with a data context.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)] 
    public class LinearGraphTooltipDataContext : DependencyObject, INotifyPropertyChanged
    {
        /// <summary>
        /// These equal the names raised for Thickness and Outline changes, so comparisons against
        /// PropertyChangedEventArgs.PropertyName can use them instead of repeating the literals.
        /// </summary>
        internal const string ThicknessPropertyName = "Thickness";
        internal const string OutlinePropertyName = "Outline";


        #region Properties

        #region Item

        /// <summary>
        /// Gets or sets the <see cref="Item"/> property.
        /// </summary>
        public object Item
        {
            get
            {
                // Item is registered with type object, so it is returned without a cast and may
                // hold any value, including null, which is its default.
                return GetValue(ItemProperty);
            }
            set
            {
                SetValue(ItemProperty, value);
            }
        }
        #endregion //Item

        #region ItemName

        /// <summary>
        /// Gets or sets the <see cref="ItemName"/> property.
        /// </summary>
        public string ItemName
        {
            get
            {
                // ItemNameProperty is registered with type object, so SetValue accepts any value;
                // this cast only succeeds when the stored value is a string or null, the default.
                return (string)GetValue(ItemNameProperty);
            }
            set
            {
                SetValue(ItemNameProperty, value);
            }
        }
        #endregion //ItemName

        #region Outline

        /// <summary>
        /// Gets or sets the <see cref="Outline"/> property.
        /// </summary>
        public Brush Outline
        {
            get
            {
                // Outline defaults to null until it is set, as do Brush, Label, ItemName and Item.
                return (Brush)GetValue(OutlineProperty);
            }
            set
            {
                SetValue(OutlineProperty, value);
            }
        }
        #endregion //Outline

        #region ItemBrush

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> property.
        /// </summary>
        public Brush Brush
        {
            get
            {
                // Reads ItemBrushProperty, whose registered name is ItemBrush even though the CLR
                // property is Brush.
                return (Brush)GetValue(ItemBrushProperty);
            }
            set
            {
                SetValue(ItemBrushProperty, value);
            }
        }
        #endregion //ItemBrush

        #region Thickness

        /// <summary>
        /// Gets or sets the <see cref="Thickness"/> property.
        /// </summary>
        public double Thickness
        {
            get
            {
                // The unboxing cast works because the metadata default is 0.0, a double; an
                // integer default such as 0 would make the registration itself throw, since WPF
                // requires the default value to match the registered property type.
                return (double)GetValue(ThicknessProperty);
            }
            set
            {
                SetValue(ThicknessProperty, value);
            }
        }
        #endregion //Thickness

        #region Label

        /// <summary>
        /// Gets or sets the <see cref="Label"/> property.
        /// </summary>
        public string Label
        {
            get
            {
                return (string)GetValue(LabelProperty);
            }
            set
            {
                SetValue(LabelProperty, value);
            }
        }
        #endregion //Label

        #endregion //Properties

        #region Events

        #region Label

        /// <summary>
        /// C# runs static field initializers in textual order, so these callback fields must stay
        /// above the DependencyProperty fields; if they were moved below, each Register call would
        /// receive a null callback and PropertyChanged would never fire. WPF calls a callback only
        /// when the effective value changes, so setting a property to its current value raises
        /// nothing.
        /// </summary>
        private static PropertyChangedCallback LabelChanged = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = o as LinearGraphTooltipDataContext;
            // The name raised is the CLR property name, which is what PropertyChanged listeners
            // compare against.
            dataContext.RaisePropertyChanged("Label", e.OldValue, e.NewValue);
        };
        #endregion

        #region Item

        private static PropertyChangedCallback ItemChanged = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = o as LinearGraphTooltipDataContext;
            dataContext.RaisePropertyChanged("Item", e.OldValue, e.NewValue);
        };
        #endregion


        #region ItemName

        private static PropertyChangedCallback ItemNameChanged = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = o as LinearGraphTooltipDataContext;
            dataContext.RaisePropertyChanged("ItemName", e.OldValue, e.NewValue);
        };
        #endregion

        #region ItemBrush

        /// <summary>
        /// The property is registered as "ItemBrush" but exposed as Brush, so listeners are
        /// notified under "Brush", the name they bind to.
        /// </summary>
        private static PropertyChangedCallback ItemBrushChanged = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = o as LinearGraphTooltipDataContext;
            dataContext.RaisePropertyChanged("Brush", e.OldValue, e.NewValue);
        };
        #endregion

        #region Thickness

        private static PropertyChangedCallback ThicknessChanged = delegate(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = o as LinearGraphTooltipDataContext;
            dataContext.RaisePropertyChanged("Thickness", e.OldValue, e.NewValue);
        };
        #endregion

        #region Outline

        private static PropertyChangedCallback OutlineChanged = delegate(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            LinearGraphTooltipDataContext dataContext = sender as LinearGraphTooltipDataContext;
            dataContext.RaisePropertyChanged("Outline", e.OldValue, e.NewValue);
        };
        #endregion

        #endregion //Events

        #region Methods

        #region RaisePropertyChanged

        /// <summary>
        /// Raises PropertyChanged with only the property name; oldValue and newValue are not used
        /// here but are passed through so overrides can see them. With no subscribers nothing is
        /// raised.
        /// </summary>
        protected virtual void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion //RaisePropertyChanged
        #endregion //Methods

        #region Dependency Properties

        #region LabelProperty

        /// <summary>
        /// Identifies the <see cref="Label"/> dependency property.</summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(null, LabelChanged));
        #endregion //LabelProperty

        #region ItemProperty

        /// <summary>
        /// Identifies the <see cref="Item"/> dependency property.</summary>
        public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(null, ItemChanged));
        #endregion //ItemProperty

        #region ItemNameProperty

        /// <summary>
        /// Identifies the <see cref="ItemName"/> dependency property.</summary>
        public static readonly DependencyProperty ItemNameProperty = DependencyProperty.Register("ItemName", typeof(object), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(null, ItemNameChanged));
        #endregion //ItemNameProperty

        #region ItemBrushProperty

        /// <summary>
        /// Identifies the <see cref="Brush"/> dependency property.</summary>
        public static readonly DependencyProperty ItemBrushProperty = DependencyProperty.Register("ItemBrush", typeof(Brush), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(null, ItemBrushChanged));
        #endregion //ItemBrushProperty

        #region ThicknessProperty

        /// <summary>
        /// Identifies the <see cref="Thickness"/> dependency property.</summary>
        public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register("Thickness", typeof(double), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(0.0, ThicknessChanged));
        #endregion //ThicknessProperty

        #region OutlineProperty

        /// <summary>
        /// Identifies the <see cref="Outline"/> dependency property.</summary>
        public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register("Outline", typeof(Brush), typeof(LinearGraphTooltipDataContext),
            new PropertyMetadata(null, OutlineChanged));
        #endregion //OutlineProperty

        #endregion //Dependency Properties

        #region Interfaces

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Raised once per effective value change of any of the six dependency properties, after
        /// the new value is stored, carrying the CLR property name (Brush for ItemBrushProperty).
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //INotifyPropertyChanged Members

        #endregion //Interfaces
    }
}
