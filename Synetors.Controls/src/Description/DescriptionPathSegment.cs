namespace Synetors.Controls.Description
{
    /// <summary>
    /// Structure used to identify nodes within a description tree.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class DescriptionPathSegment
    {

        /// <summary>
        /// Null for a segment that only carries indexers, for example when a path starts with '['.
        /// </summary>
        public string ElementName
        {
            get;
            set;
        }

        /// <summary>
        /// Applies to the element named in the same segment. The parser leaves this null when no
        /// brackets follow the name.
        /// </summary>
        public DescriptionPathIndexer[] Indexers
        {
            get;
            set;
        }
    }
}
