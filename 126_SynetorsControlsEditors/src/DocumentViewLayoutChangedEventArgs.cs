using System.Collections.Generic;

namespace Synetors.Controls.Editors{
        
    /// <summary>
    /// Contains information about the <see cref="DocumentViewLine"/>s that have changed.
    /// </summary>
    public class DocumentViewLayoutChangedEventArgs : System.EventArgs {

        #region Member Variables

        IEnumerable<DocumentViewLine> _newOrReformattedLines;
        IEnumerable<DocumentViewLine> _deletedLines;
        IEnumerable<DocumentViewLine> _translatedLines;

        #endregion Member Variables

        #region Constructors

        /// <summary>
        /// Initializes a new instance of <see cref="DocumentViewLayoutChangedEventArgs"/>
        /// </summary>
        /// <param name="newOrReformattedLines">Lines are either new or their text or appearance has changed resulting in a complete reformat..</param>
        /// <param name="deletedLines">Line elments that no longer exist.</param>
        /// <param name="translatedLines">Lines are pre-existing and exist unchanged but potentially at a different location due to other lines being added, removed or reformatted.</param>
        public DocumentViewLayoutChangedEventArgs(
            IEnumerable<DocumentViewLine> newOrReformattedLines,
            IEnumerable<DocumentViewLine> deletedLines,
            IEnumerable<DocumentViewLine> translatedLines) {

            // All three sequences must be non-null. An empty sequence is the way to say that no
            // line falls into a category.
            CoreUtilities.ValidateNotNull(newOrReformattedLines, "newOrReformattedLines");
            CoreUtilities.ValidateNotNull(deletedLines, "deletedLines");
            CoreUtilities.ValidateNotNull(translatedLines, "translatedLines");

            // The sequences are stored as given and are not copied. A lazily evaluated sequence is
            // therefore enumerated each time a handler reads the property.
            _newOrReformattedLines = newOrReformattedLines;
            _deletedLines = deletedLines;
            _translatedLines = translatedLines;
        }

        #endregion Constructors

        #region Properties

        #region Public Properties

        #region DeletedLines

        /// <summary>
        /// Gets the removed lines.
        /// </summary>

        public IEnumerable<DocumentViewLine> DeletedLines {
            get {
                return _deletedLines;
            }
        }

        #endregion DeletedLines

        #region NewOrReformattedLines

        /// <summary>
        /// Gets the new lines or reformatted due to text or appearance changes.
        /// </summary>
        public IEnumerable<DocumentViewLine> NewOrReformattedLines {
            // Lines here were rebuilt, so a handler should treat their visuals and bounds as new
            // rather than moved.
            get {
                return _newOrReformattedLines;
            }
        }

        #endregion NewOrReformattedLines

        #region TranslatedLines
        
        /// <summary>
        /// Gets the lines that existing before and the layout changed but because the lines are unchanged the new <see cref="DocumentViewLine"/> was just re-positioned.
        /// </summary>
        public IEnumerable<DocumentViewLine> TranslatedLines {
            // Lines here kept their content and only changed position, so a handler needs to
            // update positions only.
            get {
                return _translatedLines;
            }
        }

        #endregion TranslatedLines

        #endregion Public Properties 

        #endregion Properties
    }
}
