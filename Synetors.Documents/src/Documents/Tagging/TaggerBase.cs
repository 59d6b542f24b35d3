using System;
using System.Collections.Generic;
namespace Synetors.Documents.Tagging
{
	// [Intellisense.ClassificationTaggerSource.TaggerBase.v12.2"]
	public abstract class TaggerBase<T> : ITagger<T> where T : ITag
	{

// [Intellisense.TaggerBase.ctor.v12.2"]
		/// <summary>
		/// Initializes a new instance of the <see cref="TaggerBase{T}" /> class.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <exception cref="System.ArgumentNullException">document</exception>
		public TaggerBase(TextDocument document)
		{
			// Every derived tagger reads Document without a null check of its own, so rejecting
			// null here is what lets GetTags assume a document.
			if (document == null) throw new ArgumentNullException("document");
			Document = document;
		}
// [/Intellisense.TaggerBase.ctor]

// [Intellisense.TaggerBase.OnTagsChanged.v12.2"]
		/// <summary>
		/// Called when [tags changed].
		/// </summary>
		/// <param name="args">The <see cref="TagsChangedEventArgs" /> instance containing the event data.</param>
		protected virtual void OnTagsChanged(TagsChangedEventArgs args)
		{
			// Raising TagsChanged with no subscribers is a no-op rather than a null dereference.
			if (this.TagsChanged != null)
				TagsChanged(this, args);
		}
// [/Intellisense.TaggerBase.OnTagsChanged]


// [Intellisense.TaggerBase.Document.v12.2"]
		/// <summary>
		/// Gets the <see cref="Documents.TextDocument" /> context for this tagger.
		/// </summary>
		/// <value>
		/// The document context.
		/// </value>
		protected TextDocument Document { get; private set; }
// [/Intellisense.TaggerBase.Document]

// [Intellisense.TaggerBase.TagsChanged.v12.2"]
		/// <summary>
		/// Occurs when [tags changed].
		/// </summary>
		public event EventHandler<TagsChangedEventArgs> TagsChanged;
// [/Intellisense.TaggerBase.TagsChanged]


// [Intellisense.TaggerBase.GetTags.v12.2"]
		/// <summary>
		/// Returns all tags that intersect with or are adjacent to the specified <paramref name="spans" />.
		/// </summary>
		/// <param name="spans">An enumerable collection of <see cref="Synetors.Documents.SnapshotSpan" />.</param>
		/// <returns>
		/// An enumerable collection of all <see cref="Synetors.Documents.Tagging.ITagSpan{T}" /> that intersect with <paramref name="spans" />.
		/// </returns>
		public abstract IEnumerable<ITagSpan<T>> GetTags(
			NormalizedSnapshotSpanCollection spans);
// [/Intellisense.TaggerBase.GetTags]
	}
}
