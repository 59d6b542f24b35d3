using System.Windows;
using System.Windows.Controls;


namespace Synetors.Controls.Maps
{
    /// <summary>
    /// A control than can draw a single data point as a circle or asterisk with a dynamic visual scale.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class BubbleGauge : System.Windows.Controls.ContentControl
    {
        /// <summary>
        /// Identifies the <see cref="Value"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value",
            typeof(double), typeof(BubbleGauge), new PropertyMetadata(0.5, new PropertyChangedCallback(OnValueChanged)));


        /// <summary>
        /// Constructs and initializes a new instance of a <see cref="BubbleGauge"/> class.
        /// </summary>
        public BubbleGauge()
        {
            this.DefaultStyleKey = typeof(BubbleGauge);
            // The content size is derived from ActualWidth and ActualHeight, so every resize has
            // to recompute it.
            this.SizeChanged += BubbleGauge_SizeChanged;
        }

        void BubbleGauge_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Update();
        }

        /// <summary>
        /// Gets/sets a value [0.0,1.0] indicating the relative visual scale of the bubble.
        /// </summary>
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as BubbleGauge).Update();
        }

        private void Update()
        {
            // NaN falls back to 0.5, the property's default. Any other value is clamped to [0, 1].
            double value = double.IsNaN(Value) ? 0.5 : MathUtil.Clamp(Value, 0,1);
            // Maps [0, 1] onto [0.5, 1], so the content is never smaller than half the gauge. For
            // example, value 0.4 gives 0.7, and a 100x60 gauge sizes its content to 70x42.
            double relative = 0.5 + 0.5 * value;

            FrameworkElement fe = Content as FrameworkElement;
            if (fe != null)
            {
                // Layout rounding is switched off so the fractional sizes computed here are not
                // snapped to whole pixels.
                fe.UseLayoutRounding = false;
                fe.Width = relative * ActualWidth;
                fe.Height = relative * ActualHeight;
            }
        }
    }
}
