namespace Synetors.Documents.Tagging
{
	/// <summary>
	/// The base of every tag a tagger attaches to a span of a document.
	/// </summary>
	public interface ITag
	{
	}
}
