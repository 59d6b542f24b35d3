using System;

namespace Synetors.Controls.Editors
{
	/// <summary>
	/// Provides access to the <see cref="RichDocumentView"/> when its selection has changed.
	/// </summary>
	public class SelectionChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Initializes a new instance of a <see cref="SelectionChangedEventArgs"/>.
		/// </summary>
		/// <param name="documentView">The <see cref="RichDocumentView"/> for which the selection has changed for.</param>
		public SelectionChangedEventArgs(RichDocumentView documentView)
		{
			// Handlers can rely on DocumentView never being null.
			Synetors.CoreUtilities.ValidateNotNull(documentView, "documentView");
			this.DocumentView = documentView;
		}

		/// <summary>
		/// Gets the <see cref="RichDocumentView"/> for which the selection has changed.
		/// </summary>
		public RichDocumentView DocumentView
		{
			get;
			private set;
		}
	}
}
