using System;

namespace Synetors.Controls.Charts
{
	/// <summary>
    /// Provides the relevant information for at time when the tooltip for a UserAnnotationInformation annotation is about to be displayed.
	/// </summary>
	[System.Runtime.CompilerServices.WidgetAttribute]
	public class UserAnnotationToolTipContentUpdatingEventArgs : System.EventArgs
	{
        /// <summary>
        /// Gets/Sets information for a UserAnnotationInformation annotation. 
        /// </summary>
        public UserAnnotationInformation AnnotationInfo { get; set; }

		/// <summary>
		/// Gets/Sets a suggested tooltip. 
		/// </summary>
		public object Content { get; set; }
	}	
}
