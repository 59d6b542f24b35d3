/*
 * Renders the editor's caret as a templated control whose visual state follows the editor's text
 * update mode. The constructor binds the presenter to its caret and watches the editor's
 * TextUpdateMode, calling UpdateCaretModeStates on each change. OnApplyTemplate calls it once
 * more, so a freshly templated caret shows the current mode even if the mode never changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Synetors.Controls.Menus.Primitives;
using System.Windows.Shapes;
using Synetors.Windows.Internal;

namespace Synetors.Controls.Editors.Primitives
{
	/// <summary>
	/// An element that is used to render a Caret for a XamRichTextEditor.
	/// </summary>
	[TemplatePart(Name = BackgroundRectName, Type = typeof(Rectangle))]
	public class CaretPresenter : ContentControl
	{
		#region Constants

		private const string BackgroundRectName = "BackgroundRect";

		#endregion //Constants

		#region Fields

		private PropertyValueTracker _textUpdateModeTracker;

		#endregion //Fields

		#region Constructor

		static CaretPresenter()
		{
			// Keys the default style to this type so the theme's CaretPresenter template is picked
			// up.
			FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CaretPresenter), new System.Windows.FrameworkPropertyMetadata(typeof(CaretPresenter)));
		}

		/// <summary>
		/// Creates a new instance of the CaretPresenter class
		/// </summary>
        internal CaretPresenter(Caret caret)
		{
			CoreUtilities.ValidateNotNull( caret, "caret" );

			this.Caret = caret;

			// The property name comes from the dependency property itself; the tracker calls
			// UpdateCaretModeStates whenever the editor's TextUpdateMode value changes.
			this._textUpdateModeTracker = new PropertyValueTracker( this.Caret.RichTextEditor, DependencyPropertyUtilities.GetName( XamRichTextEditor.TextUpdateModeProperty ), this.UpdateCaretModeStates );
		}

        #endregion //Constructor

        #region Methods

        #region Public Methods

        #region OnApplyTemplate

        /// <summary>
        /// Invoked when the template for the element has been applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Visual states live in the template, so the current mode can only be shown once the
            // template has been applied.
            this.UpdateCaretModeStates();
        }

        #endregion

        #endregion // Public Methods

        #region Private Methods

        private void UpdateCaretModeStates()
        {
            // Any mode other than Insert or Overwrite leaves the visual state as it was; passing
            // false switches states at once without transitions.
            switch ( this.Caret.RichTextEditor.TextUpdateMode )
            {
                case RichDocumentViewTextUpdateMode.Insert:
                    {
                        VisualStateManager.GoToState( this, "InsertMode", false );
                    }
                    break;

                case RichDocumentViewTextUpdateMode.Overwrite:
                    {
                        VisualStateManager.GoToState( this, "OverwriteMode", false );
                    }
                    break;
            }
        }

    	#endregion // Private Methods

    	#endregion //Methods

		#region Properties
		#region Public Properties

		/// <summary>
		/// Returns the Caret associated with this presenter
		/// </summary>
		public Caret Caret { get; private set; }


		#endregion // Public Properties

		#endregion //Properties
	}
}
