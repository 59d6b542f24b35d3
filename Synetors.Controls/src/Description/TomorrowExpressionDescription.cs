using System;
using System.Runtime.CompilerServices;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Class representing the type TomorrowExpressionDescription description.
	/// </summary>
	[DontObfuscate]
	[DontHide]
	public class TomorrowExpressionDescription : WrapperExpressionDescription
	{

		/// <summary>
		/// Gets the type of the current description."
		/// </summary>
		public override string Type { get { return "TomorrowExpression"; } }

		/// <summary>
		/// Creates a new TomorrowExpressionDescription
		/// </summary>
		public TomorrowExpressionDescription() : base() { }

		/// <summary>
		/// Read by name; the alias must stay equal to the Type string "TomorrowExpression".
		/// </summary>
		[DontObfuscate]
		private static bool __marshalByValue = true;
		[DontObfuscate]
		private static string __marshalByValueAlias = "TomorrowExpression";
	}
}
