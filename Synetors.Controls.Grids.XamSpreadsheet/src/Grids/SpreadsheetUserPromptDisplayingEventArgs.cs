using System;

namespace Synetors.Controls.Grids
{
	/// <summary>
	/// Arguments provided for the <see cref="XamSpreadsheet.UserPromptDisplayingEvent"/>.
	/// </summary>
	public class SpreadsheetUserPromptDisplayingEventArgs : EventArgs
	{
		private SpreadsheetUserPromptInfo _promptInfo;

		internal SpreadsheetUserPromptDisplayingEventArgs(SpreadsheetUserPromptInfo promptInfo)
		{
			// promptInfo must not be null, because every property reads from it or writes to it.
			CoreUtilities.ValidateNotNull(promptInfo);
			_promptInfo = promptInfo;
		}

		/// <summary>
		/// Gets a value indicating whether the user can cancel the operation that triggered the error.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if the user can cancel the error operation, otherwise <c>false</c>.
		/// </returns>
		public bool CanCancel
		{
			get { return _promptInfo.AllowCancel; }
		}

		/// <summary>
		/// Gets/sets a value indicating whether to cancel the operation that caused the prompt to open.
		/// </summary>
		public bool Cancel
		{
			get { return _promptInfo.Cancel; }
			// Writes go straight to the shared prompt info, so the control sees the handler's
			// choice after the event.
			set { _promptInfo.Cancel = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to display a message box. When <c>false</c> the user
		/// prompt will not display and the operation will be cancelled if Cancel is not set otherwise.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if displaying the message; otherwise, <c>false</c>.
		/// </returns>
		public bool DisplayMessage
		{
			get { return _promptInfo.DisplayMessage; }
			set { _promptInfo.DisplayMessage = value; }
		}
        
        /// <summary>
        /// Get the exception associated with making the error (if available). This will be <c>null</c> when the trigger is <see cref="SpreadsheetUserPromptTrigger.Save"/>
        /// </summary>
        /// <returns>
        /// The gets the exception associated with making the error.
        /// </returns>
        public Exception Exception
        {
            get { return _promptInfo.Exception; }
        }

        /// <summary>
        /// Gets/sets the message to display on the userprompt.
        /// </summary>
        public string Message
		{
			get { return _promptInfo.Message; }
			set { _promptInfo.Message = value; }
		}

		/// <summary>
		/// Gets the event trigger.
		/// </summary>
		public SpreadsheetUserPromptTrigger Trigger
		{
			get { return _promptInfo.Trigger; }
		}
	}
}
