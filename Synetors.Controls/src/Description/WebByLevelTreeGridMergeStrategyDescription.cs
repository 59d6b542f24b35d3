using System;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Object used to configure WebByLevelTreeGridMergeStrategy through Description infrastructure.
    /// </summary>
    [DontObfuscate]
    [DontHide]
    public class WebByLevelTreeGridMergeStrategyDescription :
        WebDefaultMergeStrategyDescription
    {
        /// <summary>
        /// Gets the type of this description.
        /// </summary>
        public override string Type { get { return "WebByLevelTreeGridMergeStrategy"; } }

    }
}
