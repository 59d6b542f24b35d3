namespace Synetors.Documents
{
    #region IIndentServiceProvider

    /// <summary>
    /// Provides the indentation of a line in a document.
    /// </summary>
    public interface IIndentServiceProvider
    {
        /// <summary>
        /// Returns the indentation of the line at the specified index.
        /// </summary>
        int CalculateLineIndent( TextDocument document, int lineIndex );
    }

    #endregion //IIndentServiceProvider

    #region LineScanType

    /// <summary>
    /// Defines the positions to move to when scanning by line.
    /// </summary>
    public enum LineScanType
    {
        /// <summary>
        /// LineScanType, TokenScanType and WordScanType use the same order for values 0 to 5:
        /// current end and start, next end and start, previous end and start.
        /// </summary>
        CurrentLineEnd = 0,
        CurrentLineStart = 1,
        NextLineEnd = 2,
        NextLineStart = 3,
        PreviousLineEnd = 4,
        PreviousLineStart = 5,
    }

    #endregion //LineScanType

    #region PointTrackingMode

    /// <summary>
    /// Defines how a point follows changes to the text.
    /// </summary>
    public enum PointTrackingMode
    {
        /// <summary>
        /// Positive is 0, so it is what an unset field holds.
        /// </summary>
        Positive = 0,
        Negative = 1,
    }

    #endregion //PointTrackingMode

    #region SpanTrackingMode

    /// <summary>
    /// Defines how a span follows changes to the text at its edges.
    /// </summary>
    public enum SpanTrackingMode
    {
        /// <summary>
        /// EdgeExclusive is 0, the default when no mode is set.
        /// </summary>
        EdgeExclusive = 0,
        EdgeInclusive = 1,
        EdgePositive = 2,
        EdgeNegative = 3,
    }

    #endregion //SpanTrackingMode

    #region TabEntryBehavior

    /// <summary>
    /// Defines what happens when a tab is entered.
    /// </summary>
    public enum TabEntryBehavior
    {
        /// <summary>
        /// KeepTabs is 0, so tabs are kept unless ReplaceTabsWithSpaces is chosen.
        /// </summary>
        KeepTabs = 0,
        InsertTabCharacter = KeepTabs,
        ReplaceTabsWithSpaces = 1,
    }

    #endregion //TabEntryBehavior

    #region TextChangeSource

    /// <summary>
    /// Defines the sources of a text change.
    /// </summary>
    public enum TextChangeSource
    {
        /// <summary>
        /// Change is 0, the default. Undo and Redo mark changes that come from the history.
        /// </summary>
        Change = 0,
        Undo = 1,
        Redo = 2,
    }

    #endregion //TextChangeSource

    #region TokenScanType

    /// <summary>
    /// Defines the positions to move to when scanning by token.
    /// </summary>
    public enum TokenScanType
    {
        CurrentTokenEnd = 0,
        CurrentTokenStart = 1,
        NextTokenEnd = 2,
        NextTokenStart = 3,
        PreviousTokenEnd = 4,
        PreviousTokenStart = 5,
    }

    #endregion //TokenScanType

    #region WordScanType

    /// <summary>
    /// Defines the positions to move to when scanning by word.
    /// </summary>
    public enum WordScanType
    {
        CurrentWordEnd = 0,
        CurrentWordStart = 1,
        NextWordEnd = 2,
        NextWordStart = 3,
        PreviousWordEnd = 4,
        PreviousWordStart = 5,
    }

    #endregion //WordScanType
}
