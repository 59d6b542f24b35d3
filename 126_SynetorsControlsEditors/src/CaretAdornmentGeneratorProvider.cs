namespace Synetors.Controls.Editors
{
	#region Using Directives


	#endregion // Using Directives

    #region CaretAdornmentGeneratorProvider class

    /// <summary>
    /// Provides a mechanism to sort caret adorment generators.
	/// </summary>
    internal class CaretAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the CaretAdornmentGeneratorProvider class.
        /// </summary>
		internal CaretAdornmentGeneratorProvider()
			: base()
		{
		}
		#endregion // Constructor

		#region Methods

		#region CreateAdornmentGenerator

		/// <summary>
        /// Returns a new instance of a <see cref="CaretAdornmentGenerator"/> for a document view.
		/// </summary>
        public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator( DocumentViewBase documentView )
		{
            // Each call creates a new generator, so each document view gets its own caret
            // adornment.
            return new CaretAdornmentGenerator(documentView);
		}

		#endregion // CreateAdornmentGenerator

		#endregion // Methods
	}

    #endregion // CaretAdornmentGeneratorProvider class
}
