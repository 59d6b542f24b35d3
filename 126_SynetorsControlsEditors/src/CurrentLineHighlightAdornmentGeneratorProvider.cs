namespace Synetors.Controls.Editors
{
	#region Using Directives


	#endregion // Using Directives

    #region CurrentLineHighlightAdornmentGeneratorProvider class

    /// <summary>
    /// Provides a mechanism to sort current line highlight adorment generators.
	/// </summary>
    internal class CurrentLineHighlightAdornmentGeneratorProvider : AdornmentGeneratorProvider
	{
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the CurrentLineHighlightAdornmentGeneratorProvider class.
        /// </summary>
		internal CurrentLineHighlightAdornmentGeneratorProvider()
			: base()
		{
		}
		#endregion // Constructor

		#region Methods

		#region CreateAdornmentGenerator

		/// <summary>
        /// Returns a new instance of a <see cref="CurrentLineHighlightAdornmentGenerator"/> for a document view.
		/// </summary>
        public override SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator( DocumentViewBase documentView )
		{
            // Each call creates a new highlight generator, so each document view has its own
            // highlight and its own event subscriptions.
            return new CurrentLineHighlightAdornmentGenerator(documentView);
		}

		#endregion // CreateAdornmentGenerator

		#endregion // Methods
	}

    #endregion // CurrentLineHighlightAdornmentGeneratorProvide class
}
