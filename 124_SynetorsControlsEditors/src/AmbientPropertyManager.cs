/*
 * Exposes the syntax editor's font and brush settings to the rest of the editor and reports their
 * changes through one event. The constructor creates one PropertyValueTracker for each of
 * FontFamily, FontSize, FontStyle, FontWeight, Foreground and Background. Each tracker is bound to
 * the editor with OnAmbientPropertyChanged as its callback, so whichever tracker invokes it
 * produces the same AmbientPropertyChanged notification. The read-only properties read the
 * editor's current values on every access instead of caching them, and substitute fixed brushes
 * when the editor has none.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Synetors.SyntaxParsing;
using Synetors.Windows.Internal;

namespace Synetors.Controls.Editors
{
    #region AmbientPropertyManager

    internal class AmbientPropertyManager
    {
        #region Member Variables

        /// <summary>
        /// Source of every value returned below; it is set once in the constructor, after the null
        /// check.
        /// </summary>
        private XamSyntaxEditor _syntaxEditor;
        /// <summary>
        /// The trackers are only stored, never read, but holding them in fields keeps them
        /// referenced for as long as this manager is.
        /// </summary>
        private PropertyValueTracker _fontFamilyTracker;
        private PropertyValueTracker _fontSizeTracker;
        private PropertyValueTracker _fontStyleTracker;
        private PropertyValueTracker _fontWeightTracker;
        private PropertyValueTracker _foregroundTracker;
        private PropertyValueTracker _backgroundTracker;

        #endregion // Member Variables

        #region Constructor

        internal AmbientPropertyManager(XamSyntaxEditor syntaxEditor)
        {
            CoreUtilities.ValidateNotNull(syntaxEditor, "syntaxEditor");

            _syntaxEditor = syntaxEditor;

            _fontFamilyTracker = new PropertyValueTracker(
               syntaxEditor, "FontFamily", OnAmbientPropertyChanged);

            _fontSizeTracker = new PropertyValueTracker(
                syntaxEditor, "FontSize", OnAmbientPropertyChanged);

            _fontStyleTracker = new PropertyValueTracker(
                syntaxEditor, "FontStyle", OnAmbientPropertyChanged);

            _fontWeightTracker = new PropertyValueTracker(
                syntaxEditor, "FontWeight", OnAmbientPropertyChanged);

            _foregroundTracker = new PropertyValueTracker(
                syntaxEditor, "Foreground", OnAmbientPropertyChanged);

            _backgroundTracker = new PropertyValueTracker(
                syntaxEditor, "Background", OnAmbientPropertyChanged);
        }

        #endregion Constructor

        #region Properties

        #region Background

        internal Brush Background
        {
            // A null editor background yields Brushes.White, so callers that paint with this brush
            // never receive null.
            get { return _syntaxEditor.Background != null ? _syntaxEditor.Background : Brushes.White; }
        }

        #endregion // Background

        #region FontFamily

        internal FontFamily FontFamily
        {
            get { return _syntaxEditor.FontFamily; }
        }

        #endregion // FontFamily

        #region FontSize
        internal double FontSize
        {
            get { return _syntaxEditor.FontSize; }
        }

        #endregion // FontSize

        #region FontStyle
        internal FontStyle FontStyle
        {
            get { return _syntaxEditor.FontStyle; }
        }

        #endregion // FontStyle

        #region FontWeight
        internal FontWeight FontWeight
        {
            get { return _syntaxEditor.FontWeight; }
        }

        #endregion // FontWeight

        #region FontForeground
        internal Brush Foreground
        {
            // Same fallback rule as Background, using Brushes.Black when the editor has no
            // foreground.
            get { return _syntaxEditor.Foreground != null ? _syntaxEditor.Foreground : Brushes.Black; }
        }

        #endregion // FontForeground

        #endregion // Properties

        #region Events

        #region AmbientPropertyChanged

        /// <summary>
        /// Raised with this manager as sender and EventArgs.Empty no matter which tracked property
        /// triggered it, so handlers re-read whatever properties they need.
        /// </summary>
        internal event EventHandler AmbientPropertyChanged;

        #endregion // AmbientPropertyChanged

        #endregion // Events

        #region Methods

        #region Private Methods

        private void OnAmbientPropertyChanged()
        {
            // With no subscribers the callback does nothing.
            if (AmbientPropertyChanged != null)
            {
                AmbientPropertyChanged(this, EventArgs.Empty);
            }
        }

        #endregion // Private Methods

        #endregion Methods
    }

    #endregion // AmbientPropertyManager
}
