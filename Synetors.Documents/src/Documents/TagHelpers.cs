using System;

using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Synetors.Documents
{
	/// <summary>
	/// Represents a collection of snapshot spans that has been normalized and cannot be modified.
	/// </summary>
	/// <remarks>
	/// <para class="body">This class contains a collection of <see cref="SnapshotSpan"/>s.  Due to the fact that it inherits from
	/// <see cref="ReadOnlyCollection{T}"/>, the contents cannot be modified.
	/// </para>
	/// </remarks>
	public class NormalizedSnapshotSpanCollection : ReadOnlyCollection<SnapshotSpan>
	{
		/// <summary>
		/// The base collection wraps the given list, so it is only read-only through this view; the
		/// constructor does not sort or merge the spans.
		/// </summary>
		internal NormalizedSnapshotSpanCollection(IList<SnapshotSpan> list) : base(list) {}
	}

	/// <summary>
	/// Provides data for the <see cref="TextDocument.TagsChanged"/> event.
	/// </summary>
	public class TagsChangedEventArgs : EventArgs
	{
		/// <summary>
		/// SnapshotSpan is held as given; the args expose it read-only through Span.
		/// </summary>
		SnapshotSpan _span;

		internal TagsChangedEventArgs(SnapshotSpan span)
		{
			_span = span;
		}

		/// <summary>
		/// Gets the <see cref="SnapshotSpan" /> that describes the <see cref="Snapshot" /> region that has had its tags change.
		/// </summary>
		public SnapshotSpan Span { get { return _span; } }
	}
}
