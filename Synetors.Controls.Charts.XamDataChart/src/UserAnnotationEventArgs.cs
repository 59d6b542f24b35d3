using System;
#if silverlight
#elif WPF_BUILD
#elif WINDOWS
using Synetors.Shared;
#elif WINUI
using Microsoft.UI.Xaml.Media;
#elif UWP_BUILD
using Windows.UI.Xaml.Media;
#endif

namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Provides information about a custom-styling event for a <see cref="UserAxisAnnotation"/>s.
    /// </summary>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class UserAxisAnnotationStylingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the annotation object being styled.
        /// </summary>
        public UserAxisAnnotation Annotation
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// Provides information about a custom-styling event for a <see cref="UserSliceAnnotation"/>s.
    /// </summary>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class UserSliceAnnotationStylingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the annotation object being styled.
        /// </summary>
        public UserSliceAnnotation Annotation
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// Provides information about a custom-styling event for a <see cref="UserStripAnnotation"/>s.
    /// </summary>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class UserStripAnnotationStylingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the annotation object being styled.
        /// </summary>
        public UserStripAnnotation Annotation
        {
            get;
            internal set;
        }
    }

    /// <summary>
    /// Provides information about a custom-styling event for a <see cref="UserPointAnnotation"/>s.
    /// </summary>
    [System.Runtime.CompilerServices.XamWidget]
    [System.Runtime.CompilerServices.UwpWidget]
    [System.Runtime.CompilerServices.WFWidget]
    public class UserPointAnnotationStylingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the annotation object being styled.
        /// </summary>
        public UserPointAnnotation Annotation
        {
            get;
            internal set;
        }
    }
}
