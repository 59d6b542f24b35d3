namespace Synetors.Controls.Editors
{
	#region Using Directives


	#endregion // Using Directives

    /// <summary>
    /// Provides a mechanism to sort SyntaxEditor adorment generators.
	/// </summary>
    public abstract class AdornmentGeneratorProvider
	{
		#region Constructor
        /// <summary>
        /// Initializes a new instance of the AdornmentGeneratorProvider class.
        /// </summary>
		public AdornmentGeneratorProvider()
		{
		}
		#endregion // Constructor

		#region Methods

		#region CreateAdornmentGenerator

		/// <summary>
        /// Returns a new instance of a <see cref="SyntaxEditorAdornmentGeneratorBase"/> for a document view.
		/// </summary>
        public abstract SyntaxEditorAdornmentGeneratorBase CreateAdornmentGenerator( DocumentViewBase documentView );

		#endregion // CreateAdornmentGenerator

		#endregion // Methods
	}
}
