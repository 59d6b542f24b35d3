using System;

namespace Synetors.Controls
{
	/// <summary>
	/// An <see cref="Exception"/> indicating that a <see cref="IDataSourceDataProvider"/> is in an invalid state for the requested operation due to it not being initialized.
	/// </summary>
	public class DataProviderNotInitializedException : Exception
	{
		#region constructor

		/// <summary>
		/// Initializes the <see cref="DataProviderNotInitializedException"/>
		/// </summary>
		/// <param name="message">The message.</param>
		/// <remarks>
		/// <p class="body">Do not create this exception direclty as it is used only internally.</p>
		/// </remarks>
		public DataProviderNotInitializedException( string message )
			: base( message )
		{
			// nothing here.
		}

		#endregion
	}
}
