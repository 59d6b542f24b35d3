using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Synetors.Controls.Timelines
{
    /// <summary>
    /// Content holder whose look comes entirely from its default style.
    /// </summary>
    [DesignTimeVisible(false)]
	public class MessageControl : ContentControl
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="MessageControl"/> class.
		/// </summary>

		public MessageControl()
		{
			this.DefaultStyleKey = typeof( MessageControl );
		}

		#endregion //Constructor	
	}
}
