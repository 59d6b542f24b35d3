using System;

namespace Synetors.Controls.Timelines
{
	/// <summary>
	/// Arguments for when the <see cref="XamTimelineThumb"/> is changed.
	/// </summary>
	public class NumericTimeChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Carries the new SelectedTime value, where double.MinValue means no selection.
		/// </summary>
		private double _newTime;

		/// <summary>
		/// Initializes a new instance of the <see cref="NumericTimeChangedEventArgs"/> class.
		/// </summary>
		public NumericTimeChangedEventArgs(double newTime) 
		{
			this.NewTime = newTime; 
		}

		/// <summary>
		/// Gets the new time.
		/// </summary>
		public double NewTime 
		{
			get { return this._newTime; }
			set { this._newTime = value; }
		}
	}
}
