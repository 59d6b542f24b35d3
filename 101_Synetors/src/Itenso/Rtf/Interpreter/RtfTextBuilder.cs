using Itenso.Rtf.Support;
using System.Collections.Generic;
using System.Text;

namespace Itenso.Rtf.Interpreter
{
    #region RtfTextBuilder
    /// <summary>
    /// Constructs a strings from rich text RTF elements.
    /// </summary>
    internal sealed class RtfTextBuilder : RtfElementVisitorBase
    {

        #region Members
        /// <summary>
        /// Text accumulates across visits until Reset is called. Reusing the builder without Reset
        /// appends to the earlier text.
        /// </summary>
        readonly StringBuilder buffer = new StringBuilder();
        #endregion //Members

        #region Constructor
        /// <summary>Initializes a new instance of the <see cref="RtfTextBuilder"/> type.</summary>
        public RtfTextBuilder() : base(RtfElementVisitorOrder.DepthFirst)
        {
            Reset( );
        }
        #endregion //Constructor

        #region Properties

        #region CombinedText
        /// <summary>Returns the combined text or string.Empty</summary>
        public string CombinedText
        {
            get { return buffer.ToString( ); }
        }
        #endregion //CombinedText
        #endregion //Properties

        #region Methods

        #region Reset
        /// <summary>Removes all text from the accumulation buffer.</summary>
        public void Reset()
        {
            // Clears the text while keeping the buffer's capacity for reuse.
            buffer.Remove(0, buffer.Length);
        }
        #endregion //Reset

        #region DoVisitText
        /// <summary>Method called for an RTF text.</summary>
        /// <param name="text">RTF text</param>
        protected override void DoVisitText(IRtfText text)
        {
            // Only text elements add to the buffer. The depth-first order keeps the text in
            // document order.
            buffer.Append(text.Text);
        }
        #endregion //DoVisitText

        #endregion //Methods

    }
    #endregion //RtfTextBuilder
}
