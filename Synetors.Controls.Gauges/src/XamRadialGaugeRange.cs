using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Synetors.Controls.Gauges
{
    /// <summary>
    /// Represents a range of color values for a <see cref="XamRadialGauge"/>.
    /// </summary>
    [Widget("Range")]
    [MainWidget("Range")]
    public class XamRadialGaugeRange : Freezable, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
		/// Identifies the <see cref="BrushProperty"/>.
		/// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register("Brush", typeof(Brush), typeof(XamRadialGaugeRange), new PropertyMetadata(null, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(BrushPropertyName, e.OldValue, e.NewValue);
        }));
		internal const string BrushPropertyName = "Brush";

		/// <summary>
		/// Identifies the <see cref="OutlineProperty"/>.
		/// </summary>
        public static readonly DependencyProperty OutlineProperty = DependencyProperty.Register("Outline", typeof(Brush), typeof(XamRadialGaugeRange), new PropertyMetadata(null, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(OutlinePropertyName, e.OldValue, e.NewValue);
        }));
		internal const string OutlinePropertyName = "Outline";

        /// <summary>
        /// Identifies the <see cref="StartValueProperty"/>.
        /// </summary>
        public static readonly DependencyProperty StartValueProperty = DependencyProperty.Register("StartValue", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(StartValuePropertyName, e.OldValue, e.NewValue);
        }));
		internal const string StartValuePropertyName = "StartValue";

		/// <summary>
		/// Identifies the <see cref="EndValueProperty"/>.
		/// </summary>
        public static readonly DependencyProperty EndValueProperty = DependencyProperty.Register("EndValue", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(EndValuePropertyName, e.OldValue, e.NewValue);
        }));
		internal const string EndValuePropertyName = "EndValue";

		/// <summary>
		/// Identifies the <see cref="InnerStartExtentProperty"/>.
		/// </summary>
        public static readonly DependencyProperty InnerStartExtentProperty = DependencyProperty.Register("InnerStartExtent", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(InnerStartExtentPropertyName, e.OldValue, e.NewValue);
        }));
		internal const string InnerStartExtentPropertyName = "InnerStartExtent";

		/// <summary>
		/// Identifies the <see cref="InnerEndExtentProperty"/>.
		/// </summary>
        public static readonly DependencyProperty InnerEndExtentProperty = DependencyProperty.Register("InnerEndExtent", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(InnerEndExtentPropertyName, e.OldValue, e.NewValue);
        }));
		internal const string InnerEndExtentPropertyName = "InnerEndExtent";

		/// <summary>
		/// Identifies the <see cref="OuterStartExtentProperty"/>.
		/// </summary>
        public static readonly DependencyProperty OuterStartExtentProperty = DependencyProperty.Register("OuterStartExtent", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(OuterStartExtentPropertyName, e.OldValue, e.NewValue);
        }));
		internal const string OuterStartExtentPropertyName = "OuterStartExtent";

		/// <summary>
		/// Identifies the <see cref="OuterEndExtentProperty"/>.
		/// </summary>
        public static readonly DependencyProperty OuterEndExtentProperty = DependencyProperty.Register("OuterEndExtent", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(double.NaN, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(OuterEndExtentPropertyName, e.OldValue, e.NewValue);
        }));
		internal const string OuterEndExtentPropertyName = "OuterEndExtent";

        /// <summary>
        /// Identifies the <see cref="StrokeThicknessProperty"/>.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(XamRadialGaugeRange), new PropertyMetadata(1.0, (o, e) =>
        {
            ((XamRadialGaugeRange)o).OnPropertyChanged(StrokeThicknessPropertyName, e.OldValue, e.NewValue);
        }));

		internal const string StrokeThicknessPropertyName = "StrokeThickness";

        #endregion // Fields

        #region Instance Variables

        private PropertyChangedEventHandler _propertyChangedEventHandler;

        #endregion // Instance Variables

        #region INotifyPropertyChanged Members 

        /// <summary>
        /// Default handler of changes to properties. 
        /// </summary>
        /// <param name="propertyName">Name of the property is changed.</param>
        /// <param name="oldValue">Old value of the property prior to changing.</param>
        /// <param name="newValue">New value of the property.</param>
        protected virtual void PropertyUpdateOverride(string propertyName, object oldValue, object newValue)
        {
        }

		/// <summary>
		/// The subclass hook runs before the PropertyChanged event, so overrides see the change
		/// before any listener does.
		/// </summary>
		private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
		{
			this.PropertyUpdateOverride(propertyName, oldValue, newValue);

			// The handler field is read once here. Listeners added during the call are not invoked
			// for this change.
			if (_propertyChangedEventHandler != null)
			{
				_propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// INotifyPropertyChanged Members
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe. The handler list is combined and published with
            // CompareExchange. If another thread swapped the field in the meantime, the loop
            // retries against the value it found, so no concurrent subscription is lost.
            add
            {
                PropertyChangedEventHandler handler = this._propertyChangedEventHandler, 
					newHandler;
				do
				{
					newHandler = handler;
					PropertyChangedEventHandler combined =
						(PropertyChangedEventHandler)Delegate.Combine(newHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedEventHandler
						, combined, newHandler);
				} while( handler != newHandler );
            }
            // Lock-free unsubscribe, mirroring add. Removing a delegate that was never added
            // leaves the list unchanged.
            remove
            {
				PropertyChangedEventHandler handler = this._propertyChangedEventHandler, 
					newHandler;
				do
				{
					newHandler = handler;
					PropertyChangedEventHandler removed =
						(PropertyChangedEventHandler)Delegate.Remove(newHandler, value);
					handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChangedEventHandler
						, removed, newHandler);
				} while (handler != newHandler);
            }
        }

        #endregion // INotifyPropertyChanged Members

        #region Public Properties

        /// <summary>
		/// Gets/sets the fill <see cref="Brush"/> for the area defined by StartValue and EndValue.
        /// </summary>
        public Brush Brush
        {
            get { return (Brush)this.GetValue(BrushProperty); }
            set { this.SetValue(BrushProperty, value); }
        }

        /// <summary>
		/// Gets/sets the outline <see cref="Brush"/> for the area defined by StartValue and EndValue.
        /// </summary>
        public Brush Outline
        {
            get { return (Brush)this.GetValue(OutlineProperty); }
            set { this.SetValue(OutlineProperty, value); }
        }

        /// <summary>
        /// Gets/sets the value at which the range starts.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double StartValue
        {
            get { return (double)this.GetValue(StartValueProperty); }
            set { this.SetValue(StartValueProperty, value); }
        }

        /// <summary>
		/// Gets/sets the value at which the range ends.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double EndValue
        {
            get { return (double)this.GetValue(EndValueProperty); }
            set { this.SetValue(EndValueProperty, value); }
        }

        /// <summary>
		/// Gets/sets the inner extent of the range at its start.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double InnerStartExtent
        {
            get { return (double)this.GetValue(InnerStartExtentProperty); }
            set { this.SetValue(InnerStartExtentProperty, value); }
        }

        /// <summary>
		/// Gets/sets the inner extent of the range at its end.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double InnerEndExtent
        {
            get { return (double)this.GetValue(InnerEndExtentProperty); }
            set { this.SetValue(InnerEndExtentProperty, value); }
        }

        /// <summary>
		/// Gets/sets the outer extent of the range at its start.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double OuterStartExtent
        {
            get { return (double)this.GetValue(OuterStartExtentProperty); }
            set { this.SetValue(OuterStartExtentProperty, value); }
        }

        /// <summary>
		/// Gets/sets the outer extent of the range at its end.
        /// </summary>
		[WidgetDefaultNumber(Double.NaN)]
        public double OuterEndExtent
        {
            get { return (double)this.GetValue(OuterEndExtentProperty); }
            set { this.SetValue(OuterEndExtentProperty, value); }
        }

        /// <summary>
		/// Gets/sets the thickness of the visual representation of the range.
        /// </summary>
		[WidgetDefaultNumber(1.0)]
		[JAVASuppressWidgetMember]
		public double StrokeThickness
        {
            get { return (double)this.GetValue(StrokeThicknessProperty); }
            set { this.SetValue(StrokeThicknessProperty, value); }
        }
        #endregion // Public Properties

        #region Dummy Impl

		/// <summary>
		/// Creates an instance of the new object.
		/// </summary>
		/// <returns>An instance of the new object.</returns>
		protected override Freezable CreateInstanceCore()
		{
			// Freezable requires this factory to clone and freeze the range. It must return this
			// exact type so that copies keep their properties.
			return new XamRadialGaugeRange();
		}


        #endregion // Dummy Impl
    }

    /// <summary>
    /// Collection to represent color and location settings for the different regions of a radial gauge scale.
    /// </summary>
    public class RadialGaugeRangeCollection
        : System.Windows.FreezableCollection<XamRadialGaugeRange>
    {
        /// <summary>
        /// A FreezableCollection, so changes inside contained ranges propagate as changes of the
        /// collection.
        /// </summary>
        public RadialGaugeRangeCollection()
        {

        }
    }
}
