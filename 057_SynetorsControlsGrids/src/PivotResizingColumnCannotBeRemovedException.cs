using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// The exception that is thrown when the column being resized is removed from the XamPivotGrid.ColumnAreaItemSource while the resize operation is taking place.
	/// </summary>
	public class PivotResizingColumnCannotBeRemovedException : System.Exception
	{
		/// <summary>
		/// This method returns the localized message for this exception.
		/// </summary>
		/// <returns>The localized message</returns>
		public PivotResizingColumnCannotBeRemovedException()
			: base(String.Format(CultureInfo.CurrentCulture, Synetors.Resources.GetString("PivotResizingColumnCannotBeRemovedException")))
		{
		}

		/// <summary>
		/// This method returns the localized message for this exception.
		/// </summary>
		/// <param name="message">The message that is added to the localized message</param>
		/// <returns>The localized message and the message appended</returns>
		public PivotResizingColumnCannotBeRemovedException(string message)
			: base(String.Format(CultureInfo.CurrentCulture, message))
		{
		}

		/// <summary>
		/// This method returns the user defined exception.
		/// </summary>
		/// <param name="message">The message that is added to the localized message</param>
		/// <param name="innerException">The inner exception.</param>
		/// <returns>The localized message, message plus innerException</returns>
		public PivotResizingColumnCannotBeRemovedException(string message, Exception innerException)
			: base(message, innerException)
        {
        }
	}
}
