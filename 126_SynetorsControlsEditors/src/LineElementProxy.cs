/*
 * Wraps one DocumentViewLineVisual so layout code can feed it text runs, close its content and
 * read its size without handling the visual directly. The constructor stores the line, culture,
 * flow direction, tab extent and default appearance, then builds the visual from them. Text goes
 * through the visual's part manager, FinalizeContent is called after the last run, and the size is
 * read from the part manager's line width and the visual's height with margins.
 */
using System.Windows;
using System.Globalization;
namespace Synetors.Controls.Editors
{
    internal class LineElementProxy
    {
	    #region Fields 

	    private DocumentViewLineVisual _element;
	    private CultureInfo _cultureInfo;
	    private FlowDirection _flowDirection;
	    private double _tabExtent;
	    private TextDocumentAppearance _defaultAppearance;
	    private DocumentViewLine _viewLine;

	    #endregion //Fields  
    
	    #region Constructor

	    internal LineElementProxy( DocumentViewLine viewLine, CultureInfo cultureInfo, FlowDirection flowDirection, double tabExtent, TextDocumentAppearance defaultAppearance )
	    {
		    _viewLine = viewLine;
		    _cultureInfo = cultureInfo;
		    _flowDirection = flowDirection;
		    _tabExtent = tabExtent;
		    _defaultAppearance = defaultAppearance;

		    this.Init();
	    }
        #endregion //Constructor  
    
        #region Properties 

	    /// <summary>
	    /// Exposes the visual as a plain DependencyObject; the private LineVisual property gives
	    /// the typed access used inside this class.
	    /// </summary>
	    internal DependencyObject Element {  get { return _element; } }

	    private DocumentViewLineVisual LineVisual { get { return _element; } }

        #endregion //Properties   
    
        #region Methods 

	    #region Internal Methods

	    internal void AddText( string text, TextDocumentAppearance appearance )
	    {
		    this.LineVisual.PartManager.AddText( text, appearance );
	    }

	    internal void FinalizeContent()
	    {
		    this.LineVisual.PartManager.FinalizeContent();
	    }

	    internal Size GetElementSize( Size availableSize )
	    {
		    var partManager = this.LineVisual.PartManager;

		    // Width is the part manager's measured line width, and height comes from the visual's
		    // HeightWithMargins, next to the margin set in Init.
		    return new Size( partManager.LineWidth, this.LineVisual.HeightWithMargins );
	    }

	    #endregion //Internal Methods 
    
	    #region Private Methods

	    private void Init()
	    {
		    _element = new DocumentViewLineVisual( _viewLine, _cultureInfo, _flowDirection, _tabExtent, _defaultAppearance );

		    // Puts 1 unit of space above and 2 below each line visual, separating adjacent lines
		    // vertically.
		    _element.Margin = new Thickness( 0, 1, 0, 2 );
	    }

	    #endregion //Private Methods 

        #endregion //Methods
    }
}
