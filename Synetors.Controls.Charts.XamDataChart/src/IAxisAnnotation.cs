/*
 * Describes an axis annotation's label text, value, formatting and styling, including an optional
 * badge, so layout code can draw it without knowing its concrete type.
 */
using System.Windows;
using Synetors.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using Synetors.Collections;
using System.Collections;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Runtime.CompilerServices;

using System.Security.Cryptography;
using PListOfColor = Synetors.System.Collections.Generic.IList<System.Windows.Media.Color>;
namespace Synetors.Controls.Charts
{
	[JsonAPIRedirect("AxisAnnotation")]
	interface IAxisAnnotation
    {
		string Text { get; }
		object Value { get; }
		/// <summary>
		/// Resolves the label string at call time, while Text is a separate read-only property.
		/// </summary>
		string ResolveLabelValue();
		string LabelFormat { get; set; }
		object[] LabelFormatSpecifiers { get; set; }
		event AxisFormatLabelEventHandler FormatLabel;
		/// <summary>
		/// PropertyChanged lets owners observe annotation changes and refresh the axis.
		/// </summary>
		event PropertyChangedEventHandler PropertyChanged;
		Brush Foreground { get; }
		Brush Background { get; }
		Brush Outline { get; }
		double StrokeThickness { get; }
		double BackgroundCornerRadius { get; }
		Thickness BackgroundPadding { get; }
		bool IsPillShaped { get; set; }
		bool IsBadgeEnabled { get; }
        Brush BadgeBackground { get; }
        Brush BadgeOutline { get; }
        double BadgeOutlineThickness { get; }
        double BadgeCornerRadius { get; }
        double BadgeMargin { get; }
        double BadgeSize { get; }
        string BadgeImagePath { get; }
        /// <summary>
        /// The caller hands in the action to run as part of the extent-reset check.
        /// </summary>
        void CheckForExtentReset(Action act);
    }
}
