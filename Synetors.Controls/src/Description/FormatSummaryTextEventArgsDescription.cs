/*
 * Describes summary text formatting event arguments as five strings: the field, its display name,
 * a reference to the summary result, the formatted result and the formatted text. Each setter
 * stores the value and passes the property name to MarkDirty.
 */
using System;
using Synetors.Controls.Description;
using System.ComponentModel;
using System.Runtime.CompilerServices;


#region Synetors.Controls.Description.FormatSummaryTextEventArgsDescription 


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Synetors.Controls.Description.FormatSummaryTextEventArgsDescription 
	/// </summary>
	[DontHide]
	[DontObfuscate]
	public class FormatSummaryTextEventArgsDescription : Description
	{
		#region Fields
	
		private string _field;
		private string _displayName;
		/// <summary>
		/// SummaryResultRef holds a reference string rather than the result value. FormattedResult
		/// and FormattedText are plain text.
		/// </summary>
		private string _summaryResultRef;
		private string _formattedResult;
		private string _formattedText;
		#endregion
		#region Type
		/// <summary>
		/// The string is the class name without its Description suffix, the same pattern the other
		/// descriptions here follow.
		/// </summary>
		public virtual string Type
		{
			get { return "FormatSummaryTextEventArgs"; }
		}
		#endregion // Type

		// Constructors
		#region Constructors

		/// <summary>
		/// Constructor FormatSummaryTextEventArgsDescription
		/// </summary>
		public  FormatSummaryTextEventArgsDescription()
		{
		}
		#endregion

		//Property Declarations
		#region Properties
		[ClientName("field")]
		public String Field
		{
			get { return this._field; }
			set { this._field= value; MarkDirty("Field"); }
		}

		[ClientName("displayName")]
		public String DisplayName
		{
			get { return this._displayName; }
			set { this._displayName = value; MarkDirty("DisplayName"); }
		}

		[ClientName("summaryResultRef")]
		public String SummaryResultRef
		{
			get { return this._summaryResultRef; }
			set { this._summaryResultRef = value; MarkDirty("SummaryResultRef"); }
		}
		[ClientName("formattedResult")]
		public String FormattedResult
		{
			get { return this._formattedResult; }
			set { this._formattedResult = value; MarkDirty("FormattedResult"); }
		}

		[ClientName("formattedText")]
		public String FormattedText
		{
			get { return this._formattedText; }
			// The setter does not compare values, so assigning the same text again still calls
			// MarkDirty.
			set { this._formattedText= value; MarkDirty("FormattedText"); }
		}
		#endregion
	}
}

#endregion // Synetors.Controls.Description.FormatSummaryTextEventArgsDescription
