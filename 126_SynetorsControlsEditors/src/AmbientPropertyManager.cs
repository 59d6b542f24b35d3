/*
 * Exposes the editor's font, brush and text formatting mode settings through one object and raises
 * a single AmbientPropertyChanged event when any of them changes. Each of the seven
 * PropertyValueTracker instances is built over the editor with a property path and the shared
 * OnAmbientPropertyChanged callback. Subscribers therefore learn that something changed but not
 * which property, and must reread the values they need. The brush getters substitute black or
 * white when the editor's brush is null; the other getters return the editor's values as they are.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using Synetors.Windows.Internal;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;
using Synetors.Windows.Controls;

namespace Synetors.Controls.Editors {
    
    internal class AmbientPropertyManager {
        
        #region Member Variables
        XamSyntaxEditor _syntaxEditor;

        // Track the ambient property changes of the editor.
        private PropertyValueTracker _fontFamilyTracker;
        /// <summary>
        /// Held in fields so the trackers stay referenced for as long as this manager is.
        /// </summary>
        private PropertyValueTracker _fontSizeTracker;
        private PropertyValueTracker _fontStyleTracker;
        private PropertyValueTracker _fontWeightTracker;
        private PropertyValueTracker _foregroundTracker;
        private PropertyValueTracker _backgroundTracker;
        private PropertyValueTracker _textFormattingModeTracker; 
        #endregion Member Variables

        #region Constructors
        internal AmbientPropertyManager(XamSyntaxEditor syntaxEditor) {
            CoreUtilities.ValidateNotNull(syntaxEditor, "syntaxEditor");

            _syntaxEditor = syntaxEditor;
            _fontFamilyTracker = new PropertyValueTracker(syntaxEditor, "FontFamily", OnAmbientPropertyChanged);
            _fontSizeTracker = new PropertyValueTracker(syntaxEditor, "FontSize", OnAmbientPropertyChanged);
            _fontStyleTracker = new PropertyValueTracker(syntaxEditor, "FontStyle", OnAmbientPropertyChanged);
            _fontWeightTracker = new PropertyValueTracker(syntaxEditor, "FontWeight", OnAmbientPropertyChanged);
            _foregroundTracker = new PropertyValueTracker(syntaxEditor, "Foreground", OnAmbientPropertyChanged);
            _backgroundTracker = new PropertyValueTracker(syntaxEditor, "Background", OnAmbientPropertyChanged);
            // The parenthesized path names the attached TextOptions.TextFormattingMode property
            // rather than a property declared on the editor.
            _textFormattingModeTracker = new PropertyValueTracker(syntaxEditor, "(TextOptions.TextFormattingMode)", OnAmbientPropertyChanged);
        }
        #endregion Constructors        

        #region Properties

        #region Public Properties

        #region Background
        internal Brush Background {
            get {
                // A null Background falls back to white, so callers always receive a brush to
                // paint with.
                return _syntaxEditor.Background != null ? _syntaxEditor.Background : Brushes.White;
            }
        }
        #endregion Background

        #region FontFamily
        internal FontFamily FontFamily {
            get {
                return _syntaxEditor.FontFamily;
            }
        }
        #endregion FontFamily

        #region FontSize
        internal double FontSize {
            get {
                return _syntaxEditor.FontSize;
            }
        }
        #endregion FontSize

        #region FontStyle
        internal System.Windows.FontStyle FontStyle {
            get {
                return _syntaxEditor.FontStyle;
            }
        }
        #endregion FontStyle

        #region FontWeight
        internal FontWeight FontWeight {
            get {
                return _syntaxEditor.FontWeight;
            }
        }
        #endregion FontWeight

        #region Foreground
        internal Brush Foreground {
            get {
                // A null Foreground falls back to black, which pairs with the white background
                // default.
                return _syntaxEditor.Foreground != null ? _syntaxEditor.Foreground: Brushes.Black;
            }
        }
        #endregion Foreground

        #region TextFormattingMode
        internal TextFormattingMode TextFormattingMode {
            get {
                // Read as an attached property from the editor, matching the attached path given
                // to its tracker.
                return TextOptions.GetTextFormattingMode(_syntaxEditor);
            }
        }
        #endregion TextFormattingMode

        #endregion Public Properties

        #endregion Properties

        #region Methods

        #region Private Methods 

        #region OnAmbientPropertyChanged

        private void OnAmbientPropertyChanged() {
            // With no subscribers, a tracked change is dropped; the sender is this manager and the
            // args carry no detail.
            if (this.AmbientPropertyChanged!=null) {
                this.AmbientPropertyChanged(this, EventArgs.Empty);
            }
        }
        #endregion OnAmbientPropertyChanged

        #endregion Private Methods

        #endregion Methods        

        #region Events

        #region AmbientPropertyChanged
        /// <summary>
        /// Raised through OnAmbientPropertyChanged, the callback shared by all seven trackers.
        /// </summary>
        internal event EventHandler AmbientPropertyChanged; 
        #endregion AmbientPropertyChanged

        #endregion Events
    }
}
