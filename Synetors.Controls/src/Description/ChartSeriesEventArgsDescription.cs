/*
 * Describes a ChartSeriesEventArgs with a single Series reference. The setter stores the value and
 * then calls MarkDirty with the property name "Series".
 */
using System;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
    [DontObfuscate]
    [DontHide]
    public class ChartSeriesEventArgsDescription : Description
    {
		private SeriesDescription _series;
		public virtual string Type
		{
			get
			{
				return "ChartSeriesEventArgs";
			}
		}
		public ChartSeriesEventArgsDescription()
		{
		}
		/// <summary>
		/// Gets or sets the value of 'Series'
		/// </summary>
		[ClientName("series")]
		public SeriesDescription Series
		{
			get
			{
				return _series;
			}
			set
			{
				_series = value;
				// MarkDirty is called after every assignment, including null or an unchanged
				// value.
				MarkDirty("Series");
			}
		}
    }
}
