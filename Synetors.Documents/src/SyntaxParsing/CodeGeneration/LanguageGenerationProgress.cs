using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.CodeGeneration
{
	#region LanguageGenerationProgress class

	/// <summary>
	/// Gets passed to the <see cref="LanguageGenerationProgressDelegate"/> during the generation process.
	/// </summary>
	public class LanguageGenerationProgress
	{
		/// <summary>
		/// Percent complete, where 100 represents 100%; the value is taken as passed, with no range
		/// check.
		/// </summary>
		private int		percentComplete = 0;
		private bool	cancel = false;
		private bool	wasCanceled = false;

		#region constructor
		internal LanguageGenerationProgress( int percentComplete )
		{
			this.percentComplete = percentComplete;
		} 
		#endregion //constructor

		#region static methods

		/// <summary>
		/// Builds the progress sent after a cancel, with both flags set so the caller sees it as
		/// complete.
		/// </summary>
		internal static LanguageGenerationProgress CreateCancel( int percentComplete )
		{
			LanguageGenerationProgress progress = new LanguageGenerationProgress( percentComplete );

			progress.wasCanceled = true;
			progress.cancel = true;

			return progress;
		}

		#endregion //static methods

		#region public members

		#region PercentComplete

		/// <summary>
		/// Returns the percent complete (where 100 represents 100%).
		/// </summary>
		public int PercentComplete
		{
			get { return this.percentComplete; }
		}

		#endregion //PercentComplete

		#region IsComplete

		/// <summary>
		/// Returns a boolean indicating whether the operation has completed
		/// </summary>
		public bool IsComplete{ get { return PercentComplete >= 100 || wasCanceled; } }

		#endregion //IsComplete

		#region Cancel

		/// <summary>
		/// Returns/sets a boolean indicating whether the generation process should be canceled. If set to true
		/// the Language generation will stop and <see cref="Canceled"/> will return true.
		/// </summary>
		public bool Cancel{ get{ return cancel; } set { cancel = value; if ( value ) this.wasCanceled = true; } }

		#endregion //Cancel

		#endregion //public members

		#region internal members

		#region Canceled

		/// <summary>
		/// Returns a boolean indicating whether the generation process was canceled.
		/// </summary>
		internal bool Canceled{ get { return wasCanceled; }  }

		#endregion //Canceled

		#region Clone

		/// <summary>
		/// Copies both flags as well as the percentage, so a clone of a canceled progress still
		/// reports IsComplete.
		/// </summary>
		internal LanguageGenerationProgress Clone()
		{
			return new LanguageGenerationProgress( this.PercentComplete ) { cancel = this.cancel, wasCanceled = this.wasCanceled};
		}

		#endregion //Clone

		#endregion //internal members
	} 

	#endregion //LanguageGenerationProgress class
}
