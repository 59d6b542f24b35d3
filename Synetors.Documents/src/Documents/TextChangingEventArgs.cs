using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Synetors.Documents
{
	/// <summary>
	/// Provides information about a pending change to a <see cref="TextDocument"/>.
	/// </summary>
	public class TextChangingEventArgs : System.ComponentModel.CancelEventArgs
	{

		// Fields
		private IList<TextChange> m_Changes;
		/// <summary>
		/// These fields are assigned only in the constructor, so the args stay fixed for every
		/// handler of the event.
		/// </summary>
		private TextDocumentSnapshot m_Before;
		private TextDocumentSnapshot m_After;
		private TextChangeSource m_Source;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextChangingEventArgs"/> class.
		/// </summary>
		/// <param name="changes">A list containing the collapsed text changes.</param>
		/// <param name="before">The before snapshot.</param>
		/// <param name="after">The after snapshot.</param>
		/// <param name="source">The change source.</param>
        internal TextChangingEventArgs(IList<TextChange> changes, TextDocumentSnapshot before, TextDocumentSnapshot after, TextChangeSource source)
		{
			// Error checking
			Debug.Assert(changes != null);
			Debug.Assert(before != null);
			Debug.Assert(after != null);

			// The list is kept as given rather than copied, so it must not be changed after the
			// event is raised.
			m_Changes = changes;
			m_Before = before;
			m_After = after;
			m_Source = source;
		}

		/// <summary>
		/// Gets the snapshot of the <see cref="TextDocument"/> after the change is performed.
		/// </summary>
		public TextDocumentSnapshot After
		{
			get { return m_After; }
		}

		/// <summary>
		/// Gets the snapshot of the <see cref="TextDocument"/> before the change is performed.
		/// </summary>
		public TextDocumentSnapshot Before
		{
			get { return m_Before; }
		}

		/// <summary>
		/// This property specifies whether the change can be canceled.
		/// </summary>
		public Boolean CanCancel
		{
			// Only changes whose source is TextChangeSource.Change may be cancelled. For any other
			// source, setting Cancel has no meaning to callers that check this property.
			get { return this.Source == TextChangeSource.Change; }
		}

		/// <summary>
		/// Gets a read-only list of zero or more <see cref="TextChange"/> instances that compose the text change operation.
		/// </summary>
		public IList<TextChange> Changes
		{
			get { return m_Changes; }
		}

		/// <summary>
		/// Gets the source of the change operation.
		/// </summary>
		public TextChangeSource Source
		{
			get { return m_Source; }
		}

	}
}
