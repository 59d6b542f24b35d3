/*
 * Wraps one DocumentViewLineVisual, created in the constructor from the line, culture, flow
 * direction, tab extent and default appearance, and forwards content building to that visual's
 * PartManager. Callers add text and whitespace, call FinalizeContent to draw, and then use
 * GetElementSize for layout.
 */
using System.Windows;
using System.Windows.Controls;
using SyntaxParsing = Synetors.SyntaxParsing;
using Synetors.Documents;
using System.Globalization;

namespace Synetors.Controls.Editors
{
    internal class LineElementProxy
    {
        #region Member Variables

        private DocumentViewLineVisual _element;
        private CultureInfo _cultureInfo;
        private FlowDirection _flowDirection;
        private double _tabExtent;
        private TextDocumentAppearance _defaultAppearance;

        private DocumentViewLine _viewLine;

        #endregion Member Variables

        #region Constructor

        internal LineElementProxy(DocumentViewLine viewLine, CultureInfo cultureInfo, FlowDirection flowDirection, double tabExtent, TextDocumentAppearance defaultAppearance)
        {
            _viewLine = viewLine;
            _cultureInfo = cultureInfo;
            _flowDirection = flowDirection;
            _tabExtent = tabExtent;
            _defaultAppearance = defaultAppearance;

            Init();
        }

        #endregion // Constructor

        #region Properties

        #region Element

        /// <summary>
        /// Exposes the visual only as a DependencyObject; LineVisual gives typed access to the same
        /// instance inside this class.
        /// </summary>
        internal DependencyObject Element
        {
            get { return _element; }
        }

        #endregion // Element

        #region Private Properties

        #region LineVisual
        
        private DocumentViewLineVisual LineVisual
        {
            get { return _element; }
        }

        #endregion  // LineVisual

        #endregion // Private Properties

        #endregion // Properties

        #region Methods

        #region Internal Methods

        internal void AddText(string text, TextDocumentAppearance appearance)
        {
            LineVisual.PartManager.AddText(text, appearance);
        }

        internal void AddWhitespace(string whitespace, TextDocumentAppearance appearance)
        {
            // The width of the last whitespace part, which the part manager returns, is discarded
            // here.
            LineVisual.PartManager.AddWhitespace(whitespace, appearance);
        }

        internal void FinalizeContent()
        {
            LineVisual.PartManager.FinalizeContent();
        }

        /// <summary>
        /// availableSize is not consulted. The width is the part manager's accumulated line width
        /// and the height is the visual's height with margins, so the result reflects only content
        /// added before the call.
        /// </summary>
        internal Size GetElementSize(Size availableSize)
        {
            var partManager = LineVisual.PartManager;
            return new Size(partManager.LineWidth, LineVisual.HeightWithMargins);
        }

        #endregion // Internal Methods

        #region Private Methods

        private void Init()
        {
            _element = new DocumentViewLineVisual(_viewLine, _cultureInfo, _flowDirection, _tabExtent, _defaultAppearance);
            // Adds 1 above and 2 below the line; only vertical spacing is affected.
            _element.Margin = new Thickness(0, 1, 0, 2);
        }

        #endregion // Private Methods

        #endregion // Methods
    }
}
