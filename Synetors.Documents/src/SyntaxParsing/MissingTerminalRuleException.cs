using System;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Specifies the exception that is thrown when a <see cref="NonTerminalRule"/> leads to another <see cref="NonTerminalRule"/>, which may be infinitely recursive.
	/// </summary>
	/// <seealso cref="NonTerminalRule"/>
	public partial class MissingTerminalRuleException : System.Exception
	{
		#region Member Variables

		private SyntaxRule rule;

		#endregion //Member Variables

		#region Constructor

		internal MissingTerminalRuleException(SyntaxRule rule)
		{
			this.rule = rule;
		}

		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the <see cref="SyntaxRule"/> that led to another <see cref="NonTerminalRule"/> without a <see cref="TerminalRule"/> or <see cref="RepetitionRuleBase"/>.
		/// </summary>
		public SyntaxRule Rule { get { return this.rule; } }

		#endregion //Properties

		#region Overrides

		/// <summary>
		/// Gets the message for the exception.
		/// </summary>
		public override string Message
		{
			get
			{
				// Falls back to "?" when the rule has no root symbol, so the message can still be
				// built.
				NonTerminalSymbol root = this.rule.Root;
				string ntsName = root != null ? root.Name : "?";

				return Utilities.GetString("MissingTerminalRuleException_Message", this.rule, ntsName);
			}
		}

		/// <summary>
		/// Gets a string representation of the current exception.
		/// </summary>
		/// <returns>A string representation of the current exception.</returns>
		public override string ToString()
		{
			return this.Message;
		}
		#endregion //Overrides
	}
}
