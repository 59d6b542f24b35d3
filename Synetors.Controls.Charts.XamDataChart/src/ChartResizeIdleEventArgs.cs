/*
 * Event data for the chart's resize idle event. It has no properties, so a handler learns only
 * that the event was raised.
 */
using System;

namespace Synetors.Controls.Charts
{
	/// <summary>
	/// Provides information about the idle event of the chart.
	/// </summary>
    [System.Runtime.CompilerServices.XamWidgetAttribute]
    [System.Runtime.CompilerServices.UwpWidgetAttribute]
    [System.Runtime.CompilerServices.WFWidgetAttribute]
    [System.Runtime.CompilerServices.JSDontObfuscateAttribute]
    [System.Runtime.CompilerServices.DartWidgetAttribute]
    [System.Runtime.CompilerServices.JAVAWidgetAttribute]
    [System.Runtime.CompilerServices.KotlinWidgetAttribute]
    [System.Runtime.CompilerServices.SwiftWidgetAttribute]
	public sealed class ChartResizeIdleEventArgs : EventArgs
	{
        /// <summary>
        /// Internal, so only code in this assembly can create instances.
        /// </summary>
        internal ChartResizeIdleEventArgs()
        {

        }
	}	
}
