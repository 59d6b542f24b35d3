using System;
using System.Windows;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// An enumeration of values used to specify where <see cref="AxisLabel"/> values should be rendered in relation to the <see cref="XamTimeline"/>.
	/// </summary>
	public enum Position
	{
		/// <summary>
		/// Indicates a position that occurs before in the sort order.
		/// </summary>
		TopOrLeft,
		/// <summary>
		/// Indicates a position that occurs after the first item in the sort order.
		/// </summary>
		BottomOrRight
	}

	/// <summary>
	/// Exposes the brush actually used for rendering, which can differ from the one that was set.
	/// </summary>
	internal interface IActualFill
	{
		/// <summary>
		/// Read and written by the layout code, so both accessors are required.
		/// </summary>
		System.Windows.Media.Brush ActualFill { get; set; }
	}

	/// <summary>
	/// Enumeration value used to determine the unit type of date axis.
	/// </summary>
	/// <seealso cref="DateTimeAxis"/>
	/// <seealso cref="CalendarUnitType"/>
	/// <remarks>
	/// The values in this enumeration correspond directly with values in the <see cref="CalendarUnitType"/> enumeration. The names of 
	/// corresponding enum values cycle from finer to larger detail, with values of this enum omitting the <i>Halves</i> and <i>Quarters</i> elements.
	/// The numerical value of the <i>Years</i> element is one less than the numerical value of the corresponding element in the <i>CalendarUnitType</i> enumeration 
	/// because the <i>CalendarUnitType.Half</i> element is not included in this enumeration.
	/// </remarks>
	public enum DateTimeUnitType
	{
		/// <summary>
		/// Dynamically sizes the time interval used base on the available space
		/// </summary>
		Auto,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Year"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Years,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Month"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Months,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Week"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Weeks,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Day"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Days,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Hour"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Hours,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Minute"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Minutes,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Second"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Seconds,
		/// <summary>
		/// Corresponds to the <see cref="CalendarUnitType.Millisecond"/> <b>CalendarUnitType</b> enum value.
		/// </summary>
		Milliseconds
	}
}
