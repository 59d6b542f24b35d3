/*
 * Runs language generation on a BackgroundWorker thread, handing the stored parameters to
 * LanguageGenerator.GenerateClassHelper and turning its percent-complete callbacks into
 * LanguageGenerationProgress notifications for the caller. Cancellation is latched: once a
 * callback reports Cancel, every later callback returns cancel without invoking the caller's
 * delegate again.
 */
using System.ComponentModel;
using Synetors.SyntaxParsing.Parser.LALRParser;

namespace Synetors.SyntaxParsing.CodeGeneration
{
	#region AsyncLanguageGenerator class

	internal class AsyncLanguageGenerator : BackgroundWorker
	{
		#region class members

		private LanguageGenerationParams				parameters = null;
		private LanguageGenerationProgressDelegate		progressDelegate = null;
		/// <summary>
		/// Set only when a progress handler cancels and never reset here, so one instance cannot
		/// resume after cancellation.
		/// </summary>
		private bool									wasCanceled = false;

		#endregion //class members

		#region constructor

		public AsyncLanguageGenerator( LanguageGenerationParams parameters, LanguageGenerationProgressDelegate progressDelegate )
		{
			this.parameters = parameters;
			this.progressDelegate = progressDelegate;
		}

		#endregion //constructor

		#region Public Methods

		#region Start

		public void Start()
		{
			// BackgroundWorker throws if this is called while the worker is still busy.
			this.RunWorkerAsync();
		}

		#endregion //Start

		#endregion //Public Methods

		#region Private Methods

		#region OnLanguageGeneratorProgress

		private void OnLanguageGeneratorProgress( int percentComplete, out bool cancel )
		{
			cancel = this.wasCanceled;
			
			if ( cancel )
				return;

			if ( this.progressDelegate != null )
			{
				LanguageGenerationProgress progress = new LanguageGenerationProgress( percentComplete );
				this.progressDelegate( progress ); 
				
				cancel = progress.Cancel;

				// A second, cancel-marked notification follows so the handler hears about the
				// cancellation itself.
				if ( cancel )
				{
					this.wasCanceled = true;
					progress = LanguageGenerationProgress.CreateCancel( percentComplete );
					this.progressDelegate( progress );
				}
			}
		}

		#endregion //OnLanguageGeneratorProgress

		#endregion //Private Methods

		#region Base Overrides

		protected override void OnDoWork( DoWorkEventArgs e )
		{
			base.OnDoWork( e );

			// This local wrapper shadows the field of the same name; the generator only ever sees
			// the wrapper.
			LALRParserGenerator.percentCompleteHandler progressDelegate = 
				new LALRParserGenerator.percentCompleteHandler( this.OnLanguageGeneratorProgress );

			LanguageGenerator.GenerateClassHelper(this.parameters, progressDelegate);
		}

		#endregion //Base Overrides
	}

	#endregion //AsyncLanguageGenerator class
}
