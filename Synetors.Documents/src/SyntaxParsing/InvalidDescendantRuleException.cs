using System;

namespace Synetors.SyntaxParsing
{
	/// <summary>
	/// Specifies the exception that is thrown when a <see cref="SyntaxRule"/> contains a descendant rule that does not fufill its role.
	/// </summary>
	/// <seealso cref="SyntaxRule"/>
	public partial class InvalidDescendantRuleException : System.Exception
	{
		#region Member Variables

		private SyntaxRule parentRule;

		#endregion //Member Variables

		#region Constructor

		internal InvalidDescendantRuleException(SyntaxRule parentRule)
			:base()
		{
			this.parentRule = parentRule;
		}

		#endregion //Constructor

		#region Methods

		/// <summary>
		/// Gets the <see cref="SyntaxRule"/> that contains the invalid descendant.
		/// </summary>
		public SyntaxRule ParentRule { get { return this.parentRule; } }


		#endregion //Methods
	}

	/// <summary>
	/// A <see cref="InvalidDescendantRuleException"/> for when a <see cref="ConjunctionRule"/> has an unexpected element.
	/// </summary>
	internal partial class InvalidDescendantOfConjunctionRuleException : InvalidDescendantRuleException
	{
		#region Member Variables

		/// <summary>
		/// The descendant that made the conjunction invalid.
		/// </summary>
		private SyntaxRule descendant;

		#endregion //Member Variables

		#region Constructor

		internal InvalidDescendantOfConjunctionRuleException(ConjunctionRule conjunctionRule, SyntaxRule descendant)
			: base(conjunctionRule)
		{
			this.descendant = descendant;
		}

		#endregion //Constructor

		#region Methods

			#region Public

				#region ConjunctionRule

		/// <summary>
		/// Gets the <see cref="ConjunctionRule"/> that contains the invalid descendant.
		/// </summary>
		public ConjunctionRule ConjunctionRule { get { return this.ParentRule as ConjunctionRule; } }

				#endregion //ConjunctionRule

				#region Descendant

		/// <summary>
		/// Gets the invalid descendant of the conjunction rule.
		/// </summary>
		public SyntaxRule Descendant { get { return this.descendant; } }

				#endregion //Descendant

				#region Message

		public override string Message
		{
			get
			{
				// Without both the rule and the descendant there is nothing to format, so the
				// default exception message is used.
				if (this.ConjunctionRule == null || this.descendant == null)
					return base.Message;

				// The message names only the type of the descendant, not its contents.
				return Utilities.GetString("InvalidDescendantOfConjunctionRuleException_Message", this.descendant.GetType().Name);
			}
		}
				#endregion //Message

				#region ToString

		public override string ToString()
		{
			return this.Message;
		}

				#endregion // ToString

			#endregion //Public

		#endregion //Methods
	}

	internal partial class NegationRuleIsFirstDescendantException : InvalidDescendantRuleException
	{
		#region Member Variables

		private NegationRule negationRule;

		#endregion //Member Variables

		#region Constructor

		internal NegationRuleIsFirstDescendantException(SyntaxRule parentRule, NegationRule negationRule)
			: base(parentRule)
		{
			this.negationRule = negationRule;
		}

		#endregion //Constructor

		#region Methods

			#region Public

				#region NegationRule

		/// <summary>
		/// Gets the <see cref="NegationRule"/> that is improperly the first descendant.
		/// </summary>
		public NegationRule NegationRule { get { return this.negationRule; } }

				#endregion //NegationRule

				#region Message

		public override string Message
		{
			get
			{
				// Falls back to the default message when either rule is missing.
				if (this.ParentRule == null || this.negationRule == null)
					return base.Message;

				return Utilities.GetString("NegationRuleIsFirstDescendantException_Message", this.ParentRule.GetType().Name);
			}
		}
				#endregion //Message

				#region ToString

		public override string ToString()
		{
			return this.Message;
		}

				#endregion // ToString

			#endregion //Public

		#endregion //Methods
	}
}
