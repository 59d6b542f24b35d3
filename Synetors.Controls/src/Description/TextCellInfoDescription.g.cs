using System;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Holds a serializable version of <see cref="TextCellInfo"/>.
    /// </summary>
    [DontHide]
    [DontObfuscate]
    public class TextCellInfoDescription : CellInfoDescription 
    {
        #region Members

        string _textValue;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Type name.
        /// </summary>
        public override string Type
        {
            get { return "TextCellInfo"; }
        }

        #endregion // Properties

        #region Public Properties

        #region TextValue

        /// <summary>
        /// Returns the TextValue String.
        /// </summary>
        [ClientName("textValue")]
        public string TextValue
        {
            get
            {
                return this._textValue;
            }
            set
            {
                this._textValue = value;
                this.MarkDirty("TextValue");
            }
            
        }
        #endregion // TextValue
        #endregion // Public Properties

        #region Constructor

        /// <summary>
        /// Creates and initializes a <see cref="TextCellInfoDescription"/> instance.
        /// </summary>
        public TextCellInfoDescription()
        {
        }

        #endregion // Constructor
        [DontObfuscate]
        private static bool __marshalByValue = true;
        [DontObfuscate]
        private static string __marshalByValueAlias = "TextCellModel";
    }
}
