using System;

namespace Synetors.Documents
{
    /// <summary>
    /// Provides static properties that return the <see cref="Type"/> of commonly-used services.
    /// </summary>
    public static class CoreServiceTypes
    {
        /// <summary>
        /// Gets the supported <see cref="Type"/>s for an <see cref="IIndentServiceProvider"/>.
        /// </summary>
        public static Type IndentServiceProviderType = typeof(IIndentServiceProvider);

        /// <summary>
        /// Gets the supported <see cref="Type"/>s for a <see cref="Tagging.SyntaxErrorTaggerProvider"/>.
        /// </summary>
        public static Type SyntaxErrorTaggerProviderType = typeof(Tagging.SyntaxErrorTaggerProvider);
    }
}
