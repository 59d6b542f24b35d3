using System;

namespace Synetors.Controls.Charts
{
	/// <summary>
    /// Provides the relevant information for the PointAnnotation the user clicked on.
	/// </summary>
	[System.Runtime.CompilerServices.WidgetAttribute]
	public class UserAnnotationInformationEventArgs : System.EventArgs
	{
        /// <summary>
        /// Gets/Sets information for a UserAnnotationInformation annotation. 
        /// </summary>
        public UserAnnotationInformation AnnotationInfo { get; set; }
	}	
}
