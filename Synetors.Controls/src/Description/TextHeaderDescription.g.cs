using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TextHeader"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TextHeaderDescription : HeaderDescription 
    {
        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TextHeader"; }
        }

        #endregion // Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TextHeaderDescription"/> instance.
        /// </summary>
        public TextHeaderDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __canMarshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TextHeader";
    }
}
