using System.Windows;

namespace Synetors.ColorTuner
{
    /// <summary>
    /// Class ApplyThemePageControl
    /// </summary>
	public class ApplyThemePageControl: ColorTunerContentControl
	{
        /// <summary>
        /// Initializes the <see cref="ApplyThemePageControl"/> class.
        /// </summary>
		static ApplyThemePageControl()
		{
			// Makes the control look up its default style keyed by this type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ApplyThemePageControl), new FrameworkPropertyMetadata(typeof(ApplyThemePageControl)));
		}
	}
}
