namespace Synetors.SyntaxParsing
{
    /// <summary>
	/// Symbol Base
	/// </summary>
	/// <seealso cref="TerminalSymbol"/>
	/// <seealso cref="NonTerminalSymbol"/>
	public abstract class Symbol
	{
		private string name;
		private ushort id;

		internal Symbol(string name)
		{
			this.name = name;
		}

		/// <summary>
		/// Gets the name of this <see cref="Symbol"/> object.
		/// </summary>
		public string Name
		{
			// Never returns null; a null name reads as an empty string.
			get { return name != null ? name : string.Empty; }
		}

		/// <summary>
		/// Sets the name of this symbol.
		/// </summary>
		internal virtual void SetName(string value)
		{
			name = value;
		}

		/// <summary>
		/// Returns the number that identifies this <see cref="Symbol"/> object.
		/// </summary>
		public int Id
		{
			// The id stays 0 until SetId assigns one during compilation.
			get { return this.IdAsShort; }
		}

		internal void SetId(ushort value)
		{
			this.id = value;
		}

		internal virtual ushort IdAsShort
		{
			get { return id; }
		}

		internal abstract SyntaxRuleBase GetRule(SyntaxRulesCollection collection);
	}
}
