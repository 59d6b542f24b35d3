using System;
using System.Linq;

namespace Synetors.Documents.Tagging
{
    // [Intellisense.TagSpan.v12.2"]
	/// <summary>
	///		Contains metadata for objects derived from <see cref="Documents.Tagging.ITag"/>.
	/// </summary>
	/// <typeparam name="T">
	///		<see cref="Documents.Tagging.ITag"/>-derived type.
	/// </typeparam>
	///<seealso cref="Synetors.Documents.Tagging.ITag" />
	///<seealso cref="Synetors.Documents.Tagging.ITagSpan{T}" />
	public class TagSpan<T> : ITagSpan<T>
		where T : ITag
	{


		// [Intellisense.TagSpan.ctor.v12.2"]
		/// <summary>
		///		Creates a new instance of <see cref="Synetors.Documents.Tagging.TagSpan{T}"/>.
		///</summary>
		public TagSpan(SnapshotSpan span, T tag)
		{
		    // A null tag is rejected; the span is a value passed in and is stored as given.
		    if (tag == null) throw new ArgumentNullException("tag");
		    Span = span;
		    Tag = tag;
		}
		// [/Intellisense.TagSpan.ctor]


		#region Properties




// [Intellisense.TagSpan.Span.v12.2"]
		/// <summary>
		///		Gets the <see cref="Synetors.Documents.SnapshotSpan"/> instance.
		/// </summary>
		/// <value>
		///		A <see cref="Synetors.Documents.SnapshotSpan"/> instance.
		/// </value>
		public SnapshotSpan Span { get; private set; }
// [/Intellisense.TagSpan.Span]


// [Intellisense.TagSpan.Tag.v12.2"]
		/// <summary>
		///		Gets the <see cref="Synetors.Documents.Tagging.ITag"/>-derived entity.
		/// </summary>
		/// <value>
		///		A <see cref="Synetors.Documents.Tagging.ITag"/>-derived entity.
		/// </value>
		public T Tag { get; private set; }
// [/Intellisense.TagSpan.Tag]

		#endregion

	}
// [/Intellisense.TagSpan]
}
