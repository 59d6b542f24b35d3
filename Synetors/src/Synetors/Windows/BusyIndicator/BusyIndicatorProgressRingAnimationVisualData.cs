using System.Windows;
using System.Windows.Media;
using Synetors.Windows.Automation.Peers;

namespace Synetors.Windows.BusyIndicator
{
    /// <summary>
    /// Visual data specific to the progress ring animation.
    /// </summary>
	public class BusyIndicatorProgressRingAnimationVisualData : BusyIndicatorAnimationVisualData
	{
		#region Constructor

        /// <summary>
        /// Visual data specific to the progress ring animation.
        /// </summary>
        public BusyIndicatorProgressRingAnimationVisualData() : base()
        {
        } 

		#endregion //Constructor
	}   
}
