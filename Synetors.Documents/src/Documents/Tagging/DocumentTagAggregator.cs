using System;
using System.Linq;
using System.Collections.Generic;

namespace Synetors.Documents.Tagging
{
	// [Intellisense.DocumentTagAggregator.v12.2"]
	/// <summary>
	///		Enables aggregation of <see cref="Synetors.Documents.Tagging.ITag"/> handling by <see cref="Synetors.Documents.Tagging.ITagger{T}"/>.
	/// </summary>
	/// <typeparam name="T"><see cref="Synetors.Documents.Tagging.ITag"/>-derived type.</typeparam>
	public class DocumentTagAggregator<T> : ITagAggregator<T>
		where T : ITag
	{

		// [Intellisense.DocumentTagAggregator.ctor.v12.2"]
		/// <summary>
		///     Creates a new instance of <see cref="Synetors.Documents.Tagging.DocumentTagAggregator{T}"/>.
		///</summary>
		internal DocumentTagAggregator(TextDocument document)
		{
		    // GetTags dereferences Document on every call, so a null document is refused at
		    // construction.
		    if (document == null) throw new ArgumentNullException("document");
		    Document = document;
		}
		// [/Intellisense.DocumentTagAggregator.ctor]

		#region Properties


// [Intellisense.DocumentTagAggregator.Document.v12.2"]
		/// <summary>
		///		Gets <see cref="Synetors.Documents.TextDocument"/> from which to retrieve tags.
		/// </summary>
		/// <value>
		///		A <see cref="Synetors.Documents.TextDocument"/> instance.
		/// </value>
		internal TextDocument Document { get; set; }
// [/Intellisense.DocumentTagAggregator.Document]


		#endregion


		#region Events

// [Intellisense.DocumentTagAggregator.OnTagsChanged.v12.2"]
		/// <summary>
		/// Raises the TagsChanged event.
		/// </summary>
		/// <param name="args">The <see cref="TagsChangedEventArgs" /> instance containing the event data.</param>
		protected virtual void OnTagsChanged(TagsChangedEventArgs args)
		{
			if (this.TagsChanged != null)
				TagsChanged(this, args);
		}
// [/Intellisense.DocumentTagAggregator.OnTagsChanged]


// [Intellisense.DocumentTagAggregator.TagsChanged.v12.2"]
		/// <summary>
		/// Occurs when the set of tags has changed.
		/// </summary>
		public event EventHandler<TagsChangedEventArgs> TagsChanged;
// [/Intellisense.DocumentTagAggregator.TagsChanged]

		#endregion


		#region Methods

// [Intellisense.DocumentTagAggregator.GetTags.v12.2"]
		/// <summary>
		///		Returns all tags that intersect with or are adjacent to the 
		///		specified <paramref name="spans"/>.
		/// </summary>
		/// <param name="spans">
		///		A collection of <see cref="Synetors.Documents.NormalizedSnapshotSpanCollection"/> instances.
		/// </param>
		/// <returns>
		///		A collection of <see cref="Synetors.Documents.Tagging.ITagSpan{T}"/>.
		/// </returns>
		public IEnumerable<ITagSpan<T>> GetTags(NormalizedSnapshotSpanCollection spans)
		{
            TextDocument document = this.Document;
            // Providers are visited in cache order, and their tags are concatenated in that order
            // with no merging or de-duplication.
            List<ITaggerProvider> taggerProviderCache = document.TaggerProviderCache;
            foreach (ITaggerProvider tp in taggerProviderCache)
            {
                // Only providers whose declared tag type is a T are used; if none match, the
                // sequence is empty.
                if (typeof(T).IsAssignableFrom(tp.SupportedTagType))
                {
                    // A new tagger is created on every enumeration, so no tagger state carries
                    // over between calls.
                    ITagger<T> tagger = tp.CreateTagger<T>(document);
                    foreach (ITagSpan<T> span in tagger.GetTags(spans))
                    {
                        yield return span;
                    }
                }
            }
		}



// [/Intellisense.DocumentTagAggregator.GetTags]

		#endregion

	}
// [/Intellisense.DocumentTagAggregator]
}
