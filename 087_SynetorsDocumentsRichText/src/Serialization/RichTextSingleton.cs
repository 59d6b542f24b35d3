/*
 * Creates one instance per type T in the static constructor and seals it before publishing it, so
 * every reader sees the same sealed object.
 */
namespace Synetors.Documents.RichText.Serialization
{
    internal static class RichTextSingleton<T> where T : RichTextObjectBase, new()
    {
        internal static readonly T Instance;

        static RichTextSingleton()
        {
            var instance = new T();
            instance.Seal();

            Instance = instance;
        }
    }

}
