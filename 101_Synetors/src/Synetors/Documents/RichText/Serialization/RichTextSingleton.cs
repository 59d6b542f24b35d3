/*
 * Holds one default-constructed instance of T per closed type, sealed once in the static
 * constructor.
 */
namespace Synetors.Documents.RichText.Serialization
{
	internal static class RichTextSingleton<T> where T : RichTextObjectBase, new()
	{
		static RichTextSingleton()
		{
			T value = new T();
			value.Seal();
			RichTextSingleton<T>.Instance = value;
		}

		internal static readonly T Instance;
	}
}
