using System.Windows;
using System.Windows.Controls;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Content holder for the legend's heading, styled through TimelineLegend.TitleStyle.
	/// </summary>
	public class Title : ContentControl
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="Title"/> class.
		/// </summary>

		public Title()
		{
			this.DefaultStyleKey = typeof( Title );
		}
		#endregion //Constructor	
	}
}
