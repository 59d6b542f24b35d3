using System;
using System.Xml.Serialization;

namespace Synetors.Controls
{
	/// <summary>
	/// Contains arguments for a data chart's RefreshCompleted event.
	/// </summary>
	[System.Runtime.CompilerServices.WFWidgetAttribute()]
	[System.Runtime.CompilerServices.XamWidgetAttribute()]
	[System.Runtime.CompilerServices.UwpWidgetAttribute()]
	[System.Runtime.CompilerServices.HybridJavaWidgetAttribute()]
	public class RefreshCompletedEventArgs : EventArgs
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the RefreshCompletedEventArgs class.
        /// </summary>
        public RefreshCompletedEventArgs()
        {
        }
        #endregion

      
    }
}
