using System;
using System.Diagnostics;
using System.Collections.Generic;

namespace Synetors.Documents
{
	/// <summary>
	/// Provides information about a completed change to a <see cref="TextDocument"/>.
	/// </summary>
	public class TextChangedEventArgs : EventArgs
	{

		// Fields
		private IList<TextChange> m_Changes;
		/// <summary>
		/// These fields are assigned only in the constructor. Unlike the changing args, there is no
		/// Cancel because the change has already been applied.
		/// </summary>
		private TextDocumentSnapshot m_Before;
		private TextDocumentSnapshot m_After;
		private TextChangeSource m_Source;

		/// <summary>
		/// Initializes a new instance of the <see cref="TextChangedEventArgs"/> class.
		/// </summary>
		/// <param name="changes">A list containing the collapsed text changes.</param>
		/// <param name="before">The before snapshot.</param>
		/// <param name="after">The after snapshot.</param>
		/// <param name="source">The change source.</param>
		internal TextChangedEventArgs(IList<TextChange> changes, TextDocumentSnapshot before, TextDocumentSnapshot after, TextChangeSource source)
		{
			// Error checking
			Debug.Assert(changes != null);
			Debug.Assert(before != null);
			Debug.Assert(after != null);

			// The caller's list is stored directly, so the caller must not change it while
			// handlers may still read Changes.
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
