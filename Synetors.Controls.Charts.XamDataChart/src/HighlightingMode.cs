using System.Windows;
using System.Windows.Media.Animation;
using Synetors.Controls.Charts.Util;
using System.Runtime.CompilerServices;
using Synetors.System;
using Synetors.Collections;
namespace Synetors.Controls.Charts
{
    /// <summary>
    /// Options for marker highlighting modes.
    /// </summary>
    [JAVADontHide()]
    [SwiftWidget]
    [KotlinWidget]
    [WFWidget]
    public enum HighlightingMode
    {
        /// <summary>
        /// Markers are highlighted based on the closest series markers to the mouse/touch position.
        /// </summary>
        Closest = 0,
        /// <summary>
        /// Markers are highlighted only when the mouse/touch position is over the marker's bounding box.
        /// </summary>
        DirectlyOver = 1
    }

}
