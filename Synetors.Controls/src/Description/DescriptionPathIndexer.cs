using System;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Structure used to identify nodes within a description tree.
    /// </summary>
    [System.Runtime.CompilerServices.DontObfuscate]
    [System.Runtime.CompilerServices.DontHide]
    public class DescriptionPathIndexer
    {

        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Set for "*" indexers, which match any item. In that case DescriptionType optionally
        /// narrows the match.
        /// </summary>
        public bool IsAny
        {
            get;
            set;
        }

        public string DescriptionType
        {
            get;
            set;
        }
    }
}
