/*
 * Holds an item together with its name, label, fill and outline brushes and a stroke thickness,
 * each as a dependency property. Every property's change callback calls RaisePropertyChanged with
 * a property name, so listeners bound through INotifyPropertyChanged see the same change the
 * dependency system records. The properties share no state beyond the dependency property store
 * and can be set in any order.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// EditorBrowsableState.Never only hides the type from editor member lists; it stays public, so
    /// bindings and code can still use it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LinearGraphTooltipDataContext : DependencyObject, INotifyPropertyChanged
    {	
		#region Item

		public object Item
		{
			get
			{
				return GetValue(ItemProperty);
			}
			set
			{
				SetValue(ItemProperty, value);
			}
		}

		/// <summary>
		/// The default is null, and the callback runs only when the effective value changes, so
		/// setting the same item twice raises no notification.
		/// </summary>
		public static readonly DependencyProperty ItemProperty = DependencyProperty.Register("Item", typeof(object), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(null, (o, e) => (o as LinearGraphTooltipDataContext).RaisePropertyChanged("Item", e.OldValue, e.NewValue)));

		#endregion //Item

		#region ItemName

		public string ItemName
		{
			get
			{
				return (string)GetValue(ItemNameProperty);
			}
			set
			{
				SetValue(ItemNameProperty, value);
			}
		}

		public static readonly DependencyProperty ItemNameProperty = DependencyProperty.Register("ItemName", typeof(object), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(null, (o, e) => (o as LinearGraphTooltipDataContext).RaisePropertyChanged("ItemName", e.OldValue, e.NewValue)));

		#endregion //ItemName

		#region Outline

		/// <summary>
		/// Both the registration and its change callback use this constant, so the registered name
		/// and the raised name cannot drift apart.
		/// </summary>
		internal const string OutlinePropertyName = "Outline";
		/// <summary>
		/// Gets or sets the Outline for the range.
		/// </summary>
		public Brush Outline
		{
			get
			{
				return (Brush)GetValue(OutlineProperty);
			}
			set
			{
				SetValue(OutlineProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Outline"/> property.
		/// </summary>
		public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register(OutlinePropertyName, typeof(Brush), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(null, (sender, e) => (sender as LinearGraphTooltipDataContext).RaisePropertyChanged(OutlinePropertyName, e.OldValue, e.NewValue)));

		#endregion //Outline

		#region Brush

		public Brush Brush
		{
			get
			{
				return (Brush)GetValue(ItemBrushProperty);
			}
			set
			{
				SetValue(ItemBrushProperty, value);
			}
		}

		/// <summary>
		/// This is registered as "ItemBrush" but raises "Brush", the CLR property name, so bindings
		/// to Brush are notified; "ItemBrush" matters only for lookups through the dependency
		/// system.
		/// </summary>
		public static readonly DependencyProperty ItemBrushProperty = DependencyProperty.Register("ItemBrush", typeof(Brush), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(null, (o, e) => (o as LinearGraphTooltipDataContext).RaisePropertyChanged("Brush", e.OldValue, e.NewValue)));

		#endregion //Brush

		#region Thickness

		/// <summary>
		/// The registration defaults to 0d, which must be a double literal because the dependency
		/// system rejects a default whose type differs from the property type.
		/// </summary>
		internal const string ThicknessPropertyName = "Thickness";
		/// <summary>
		/// Gets the stroke thickness for the range
		/// </summary>
		public double Thickness
		{
			get
			{
				return (double)GetValue(ThicknessProperty);
			}
			set
			{
				SetValue(ThicknessProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Thickness"/> property.
		/// </summary>
		public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(ThicknessPropertyName, typeof(double), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(0d, (o, e) => (o as LinearGraphTooltipDataContext).RaisePropertyChanged(ThicknessPropertyName, e.OldValue, e.NewValue)));

		#endregion //Thickness

		#region Label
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

		public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string), typeof(LinearGraphTooltipDataContext), new PropertyMetadata(null, (o, e) => (o as LinearGraphTooltipDataContext).RaisePropertyChanged("Label", e.OldValue, e.NewValue)));
		#endregion Label

		#region INotifyPropertyChanged Members
		/// <summary>
		/// The base version ignores oldValue and newValue and raises only the name; overrides
		/// receive both values, and with no subscribers nothing happens.
		/// </summary>
		protected virtual void RaisePropertyChanged(string propertyName, object oldValue, object newValue)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion //INotifyPropertyChanged Members
	}
}
