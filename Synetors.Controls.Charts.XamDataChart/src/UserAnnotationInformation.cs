using System;
using System.Windows.Media;

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Defines the information for a UserAnnotationInformation annotation that is to be displayed. 
    /// </summary>
	[System.Runtime.CompilerServices.WidgetAttribute]
    [System.Runtime.CompilerServices.JsonAPIMarshalByValueAttribute]
    [System.Runtime.CompilerServices.TSEmitModuleDefinitionsAttribute]
    public class UserAnnotationInformation
    {
        /// <summary>
        /// Gets the ID that was assigned to this annotation.
        /// </summary>
        public string AnnotationId { get; internal set; }

        /// <summary>
        /// Gets or Sets the Label for this UserAnnotationInformation <see cref="CalloutLayer"/> PointAnnotation.
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets the color for the badge of this UserAnnotationInformation <see cref="CalloutLayer"/> PointAnnotation.
        /// </summary>
        public Brush BadgeColor { get; set; }

        /// <summary>
        /// Gets or sets the color for the content of this UserAnnotationInformation <see cref="CalloutLayer"/> PointAnnotation.
        /// </summary>
        public Brush MainColor { get; set; }

        /// <summary>
        /// Gets or sets the relevane data for this UserAnnotationInformation <see cref="CalloutLayer"/> PointAnnotation.
        /// </summary>
        public string AnnotationData { get; set; }

        /// <summary>
        /// Gets or sets the Uri to the image for this UserAnnotationInformation <see cref="CalloutLayer"/> PointAnnotation.
        /// </summary>
        public string BadgeImageUri { get; set; }

        /// <summary>
        /// Gets or sets where the absolute x position for the dialog should be placed.
        /// </summary>
        public double DialogSuggestedXLocation { get; set; }

        /// <summary>
        /// Gets or sets where the absolute Y position for the dialog should be placed.
        /// </summary>
        public double DialogSuggestedYLocation { get; set; }

        /// <summary>
        /// Copies every publicly settable value from info onto this instance. AnnotationId is left
        /// out, so this instance keeps its own ID. A null info throws NullReferenceException on the
        /// first read.
        /// </summary>
        internal void CopyFrom(UserAnnotationInformation info)
        {
            this.Label = info.Label;
            // Brushes are reference types, so after the copy both instances refer to the same
            // Brush objects.
            this.BadgeColor = info.BadgeColor;
            this.MainColor = info.MainColor;
            this.AnnotationData = info.AnnotationData;
            this.BadgeImageUri = info.BadgeImageUri;
            this.AnnotationData = info.AnnotationData;
            // The suggested dialog coordinates are doubles, so they are copied by value.
            this.DialogSuggestedXLocation = info.DialogSuggestedXLocation;
            this.DialogSuggestedYLocation = info.DialogSuggestedYLocation;
        }
    }
}
