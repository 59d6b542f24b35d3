/*
 * Adds nothing to AsyncCompletedEventArgsDescription except the Type override, which returns the
 * name its metadata class registers under.
 */
using System;
using System.ComponentModel;




namespace Synetors.Controls.Description
{
	using global::System.Runtime.CompilerServices;

	[DontObfuscate()]
	[DontHide()]
	public class UploadDataCompletedEventArgsDescription : AsyncCompletedEventArgsDescription
	{
		public override string Type
		{
			get { return "UploadDataCompletedEventArgs"; }
		}

		public UploadDataCompletedEventArgsDescription()
		{
		}
	}
}
