using System;
using System.Windows;
namespace Synetors.Controls.Charts
{
	// Summary:
	//     Represents an axis whose visible range can be selected by date and time.
	internal interface ITimeRangeSelectorAxis
	{
		//
		// Summary:
		//     Gets the actual minimum datetime of the axis.
		[System.Runtime.CompilerServices.JAVAClientName("FetchActualMinimumValue")]
		[System.Runtime.CompilerServices.KotlinClientName("FetchActualMinimumValue")]
		DateTime ActualMinimumValue { get; }

		//
		// Summary:
		//     Gets the actual maximum datetime of the axis.
		[System.Runtime.CompilerServices.JAVAClientName("FetchActualMaximumValue")]
		[System.Runtime.CompilerServices.KotlinClientName("FetchActualMaximumValue")]
		DateTime ActualMaximumValue { get; }

		//
		// Summary:
		//     Gets the datetime for the start of the current visible range.
		[System.Runtime.CompilerServices.JAVAClientName("FetchVisibleMinimum")]
		[System.Runtime.CompilerServices.KotlinClientName("FetchVisibleMinimum")]
		DateTime VisibleMinimum { get; }

		//
		// Summary:
		//     Gets the datetime for the end of the current visible range.
		[System.Runtime.CompilerServices.JAVAClientName("FetchVisibleMaximum")]
		[System.Runtime.CompilerServices.KotlinClientName("FetchVisibleMaximum")]
		DateTime VisibleMaximum { get; }
		/// <summary>
		/// Window rectangle that shows the selected span from selectionStart to selectionEnd.
		/// </summary>
		Rect GetWindowRectForSelection(DateTime selectionStart, DateTime selectionEnd);
		/// <summary>
		/// Member path that supplies the date and time values.
		/// </summary>
		string DateTimeMemberPath { get; }

		/// <summary>
		/// Raised when the visible range changes.
		/// </summary>
		event EventHandler<EventArgs> VisibleRangeChanged;

		/// <summary>
		/// Format used for item labels.
		/// </summary>
		string ItemLabelFormat();

		/// <summary>
		/// Configured minimum and maximum, unlike the Actual values, which are read only.
		/// </summary>
		DateTime MinimumValue { get; set; }

		DateTime MaximumValue { get; set; }
	}
}
